/*
 * Maps MIDP font requests onto System.Drawing fonts and measures text with a Graphics taken from a
 * shared 1x1 bitmap, so no visible control is needed for measuring. Only face and size affect the
 * result; style is accepted but unused.
 */
using javax.microedition.lcdui;
using System.Drawing;

namespace javax.microedition.lcdui
{
    public class Font
    {
        /// <summary>
        /// A static off-screen bitmap exists just to provide a Graphics object for MeasureString.
        /// </summary>
        static System.Drawing.Image g_temp_img = new System.Drawing.Bitmap(1, 1);
        static System.Drawing.Graphics g_temp_graphics = System.Drawing.Graphics.FromImage(g_temp_img);

        public System.Drawing.Font font = null;

        public static Font getFont(int face, int style, int size)
        {
            return new Font(face, style, size);
        }

        public virtual int charWidth(char c)
        {
            // The measured width is truncated to whole pixels.
            return (int)g_temp_graphics.MeasureString(""+c, font).Width;
        }
        public virtual int stringWidth(string s)
        {
            return (int)g_temp_graphics.MeasureString(s, font).Width;
        }
		public virtual int getHeight()
		{
			// Line height comes from the System.Drawing font's Height and is used for line
			// spacing, as in the credits scroll.
			return font.Height;
		}

        public const int FACE_SYSTEM = 0;
        public const int FACE_MONOSPACE = 32;
        public const int FACE_PROPORTIONAL = 64;

        public const int FONT_INPUT_TEXT = 1;
        public const int FONT_STATIC_TEXT = 0;

        public const int SIZE_MEDIUM = 0;
        public const int SIZE_SMALL = 8;
        public const int SIZE_LARGE = 16;

        public const int STYLE_PLAIN = 0;
        public const int STYLE_BOLD = 1;
        public const int STYLE_ITALIC = 2;
        public const int STYLE_UNDERLINED = 4;

        /// <summary>
        /// Any face other than monospace becomes sans serif; SIZE_MEDIUM gives 16, SIZE_LARGE gives
        /// 20 and everything else 12, e.g. monospace small gives monospace at 12.
        /// </summary>
        private Font(int face, int style, int size)
        {
        	System.Drawing.FontFamily family = System.Drawing.FontFamily.GenericSansSerif;
        	if (face==FACE_MONOSPACE) family = System.Drawing.FontFamily.GenericMonospace;
        	
        	float fsize = 12; /* SMALL */
        	if (size == SIZE_MEDIUM) fsize = 16;
        	if (size == SIZE_LARGE) fsize = 20;
        	
        	font = new System.Drawing.Font(family, fsize);
        }
    }
}
