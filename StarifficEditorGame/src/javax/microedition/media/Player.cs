/*
 * Media player in which every control method, from realize and prefetch through start, stop,
 * looping and seeking, returns without doing anything. Code can make all its playback calls and no
 * sound is played.
 */
using System;
using javax.microedition.media;

namespace javax.microedition.media
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;

	public class Player
	{
		public Player()
		{
		}
		
		public virtual void stop()
		{
		}

		public virtual void start()
		{
		}

		public virtual void setLoopCount(int cnt)
		{
		}

		public virtual void setMediaTime(long time)
		{
		}

		public virtual void realize()
		{
		}

		public virtual void prefetch()
		{
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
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
