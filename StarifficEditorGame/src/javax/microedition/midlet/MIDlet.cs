/*
 * Base class for a game application. Subclasses supply startApp, pauseApp and destroyApp, and the
 * host drives them through the public doStartApp, doPauseApp and doDestroyApp, which forward the
 * calls unchanged. GameControl calls doStartApp when a game starts and doDestroyApp(true) when it
 * stops.
 */
using System;
using javax.microedition.midlet;

namespace javax.microedition.midlet
{
	using System;

	public abstract class MIDlet
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;javax/microedition/midlet/MIDletStateChangeException;")]
		[com.ms.vjsharp.cor.JavaFlags(1028)]
		public abstract void startApp();
		
		[com.ms.vjsharp.cor.JavaFlags(1028)]
		public abstract void pauseApp();
		
		[com.ms.vjsharp.cor.JavaFlags(1028)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;javax/microedition/midlet/MIDletStateChangeException;")]
		public abstract void destroyApp(bool unconditional);
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public MIDlet()
		{
		}
		
		/// <summary>
		/// Does nothing, so a game that asks to end keeps running until the host calls
		/// doDestroyApp.
		/// </summary>
		public virtual void notifyDestroyed()
		{
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;javax/microedition/midlet/MIDletStateChangeException;")]
		public virtual void doStartApp()
		{
			this.startApp();
		}
		
		public virtual void doPauseApp()
		{
			this.pauseApp();
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;javax/microedition/midlet/MIDletStateChangeException;")]
		public virtual void doDestroyApp(bool unconditional)
		{
			this.destroyApp(unconditional);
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
