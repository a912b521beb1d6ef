/*
 * Record iterator that is always empty. hasNextElement returns false, so a loop guarded by it ends
 * at once; nextRecordId throws an Error if called anyway, and destroy does nothing.
 */
using System;
using javax.microedition.rms;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace javax.microedition.rms
{
	public class RecordEnumeration
	{
		public RecordEnumeration()
		{
		}

		public virtual void destroy()
		{
		}

		public virtual bool hasNextElement()
		{
			return false;
		}

		public virtual int nextRecordId()
		{
			throw new java.lang.Error();
		}

		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
