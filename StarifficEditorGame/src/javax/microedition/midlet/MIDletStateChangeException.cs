/*
 * Throwable declared by the MIDlet start and destroy methods. It has only a constructor with no
 * arguments, so it carries no message of its own.
 */
using System;
using javax.microedition.midlet;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace javax.microedition.midlet
{
	public class MIDletStateChangeException : java.lang.Throwable
	{
		public MIDletStateChangeException()
		{
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public override System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
