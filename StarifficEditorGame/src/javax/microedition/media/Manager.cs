/*
 * Media player factory. Both createPlayer overloads return null for any stream, type or locator,
 * so a caller that uses the result without checking for null fails.
 */
using System;
using javax.microedition.media;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace javax.microedition.media
{
	public class Manager
	{
		public static javax.microedition.media.Player createPlayer(java.io.InputStream stream, System.String type)
		{
			return null;
		}
		public static javax.microedition.media.Player createPlayer(System.String locator)
		{
			return null;
		}
		public Manager()
		{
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
