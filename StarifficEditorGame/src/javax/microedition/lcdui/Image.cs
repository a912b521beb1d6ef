using System;
using javax.microedition.lcdui;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace javax.microedition.lcdui
{
	/// <summary>
	/// Wraps a Bitmap. Graphics.drawImage reads m_bitmap directly.
	/// </summary>
	public class Image
	{
		public System.Drawing.Bitmap m_bitmap;
		public static javax.microedition.lcdui.Image createImage(int w, int h)
		{
			return new javax.microedition.lcdui.Image(new System.Drawing.Bitmap(w, h));
		}
		public virtual int getWidth()
		{
			return this.m_bitmap.Width;
		}
		public virtual int getHeight()
		{
			return this.m_bitmap.Height;
		}
		public virtual javax.microedition.lcdui.Graphics getGraphics()
		{
			// One drawing context on the bitmap, made on the first call, so drawing through it
			// changes this image; each call wraps it in a new Graphics with the default colour
			// and font.
			if (this.m_graphics == null)
			{
				this.m_graphics = System.Drawing.Graphics.FromImage(this.m_bitmap);
			}
			return new javax.microedition.lcdui.Graphics(this.m_graphics);
		}
		private System.Drawing.Graphics m_graphics;
		/// <summary>
		/// Private, so instances come only from createImage.
		/// </summary>
		private Image(System.Drawing.Bitmap bmap)
		{
			this.m_bitmap = bmap;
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
