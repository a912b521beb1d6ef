/*
 * Maps MIDP-style drawing calls onto a System.Drawing.Graphics, keeping a current colour and font
 * that later calls use. Each drawing call builds a brush, or a pen from it, out of the colour,
 * draws, and disposes it. Only drawImage moves the position for anchor flags; the other calls draw
 * straight at the given coordinates.
 */
using System;
using System.Drawing;
using javax.microedition.lcdui;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace javax.microedition.lcdui
{
	public class Graphics
	{
		public const int SOLID = 0;
		public const int DOTTED = 1;
		public const int HCENTER = 1;
		public const int VCENTER = 2;
		public const int LEFT = 4;
		public const int RIGHT = 8;
		public const int TOP = 16;
		public const int BOTTOM = 32;
		public const int BASELINE = 64;
		private System.Drawing.Graphics m_g;
		private javax.microedition.lcdui.Font m_font;
		private int m_color;
		public Graphics(System.Drawing.Graphics g)
		{
			// Colour is a packed ARGB int passed to Color.FromArgb. The default is opaque black,
			// and a value whose top byte is zero draws fully transparent.
			this.m_color = unchecked((int)0xFF000000);
			this.m_temp_points = new System.Drawing.Point[3];
			this.m_g = g;
			// Starts with the medium plain system font until setFont replaces it.
			this.m_font = javax.microedition.lcdui.Font.getFont(javax.microedition.lcdui.Font.FACE_SYSTEM, javax.microedition.lcdui.Font.STYLE_PLAIN, javax.microedition.lcdui.Font.SIZE_MEDIUM);
		}
		public virtual void setColor(int color)
		{
			this.m_color = color;
		}
		public virtual int getColor()
		{
			return this.m_color;
		}
		public virtual void setFont(javax.microedition.lcdui.Font f)
		{
			this.m_font = f;
		}
		public virtual javax.microedition.lcdui.Font getFont()
		{
			return this.m_font;
		}
		public virtual void fillRect(int x, int y, int w, int h)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(this.m_color));
			this.m_g.FillRectangle(brush, x, y, w, h);
			brush.Dispose();
		}
		/// <summary>
		/// One three-point array reused by every fillTriangle call, so no array is allocated per
		/// triangle.
		/// </summary>
		private System.Drawing.Point[] m_temp_points;
		public virtual void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(this.m_color));
			this.m_temp_points[0] = new System.Drawing.Point(x1, y1);
			this.m_temp_points[1] = new System.Drawing.Point(x2, y2);
			this.m_temp_points[2] = new System.Drawing.Point(x3, y3);
			this.m_g.FillPolygon(brush, this.m_temp_points);
			brush.Dispose();
		}
		public virtual void drawArc(int x, int y, int w, int h, int ang1, int ang2)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(this.m_color));
			System.Drawing.Pen pen = new System.Drawing.Pen(brush);
			this.m_g.DrawEllipse(pen, x, y, w, h);
			pen.Dispose();
			brush.Dispose();
		}
		public virtual void fillArc(int x, int y, int w, int h, int ang1, int ang2)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(this.m_color));
			this.m_g.FillEllipse(brush, x, y, w, h);
			brush.Dispose();
		}
		public virtual void drawLine(int x1, int y1, int x2, int y2)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(this.m_color));
			System.Drawing.Pen pen = new System.Drawing.Pen(brush);
			this.m_g.DrawLine(pen, x1, y1, x2, y2);
			pen.Dispose();
			brush.Dispose();
		}
		public virtual void drawImage(javax.microedition.lcdui.Image img, int x, int y, int handle)
		{
			// Anchor flags shift the top-left corner. A 20x10 image drawn at (50, 50) with
			// HCENTER|VCENTER lands at (40, 45); LEFT and TOP need no shift, and RIGHT or BOTTOM
			// subtract the full width or height.
			if ((handle & HCENTER) != 0)
			{
				x -= img.getWidth() / 2;
			}
			if ((handle & RIGHT) != 0)
			{
				x -= img.getWidth();
			}
			if ((handle & VCENTER) != 0)
			{
				y -= img.getHeight() / 2;
			}
			if ((handle & BOTTOM) != 0)
			{
				y -= img.getHeight();
			}
			this.m_g.DrawImage(img.m_bitmap, x, y);
		}
		/// <summary>
		/// Text is placed with its top-left corner at (x, y), matching the TOP|LEFT that Level.cs
		/// passes.
		/// </summary>
		public virtual void drawString(System.String str, int x, int y, int handle)
		{
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(this.m_color));
			// Draws with the font and colour current at the time of the call.
			this.m_g.DrawString(str, this.m_font.font, brush, x, y);
			brush.Dispose();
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
