/*
 * Text helpers. Strings are drawn with a black drop shadow, optionally centred across the screen
 * width. A 16.16 seconds value is formatted as seconds and hundredths, built in one shared static
 * buffer.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    using java.lang;
    
    public sealed class MiscUtils {
        /// <summary>
        /// Reset at the start of each timeToString call; each call returns its own string.
        /// </summary>
        private static StringBuffer g_sb = new StringBuffer();
        
        /// <summary>
        /// Draws a black copy 2 pixels down and right, then the text in the caller's colour.
        /// </summary>
        public static void writeShadowed(Graphics g, string txt, int x, int y) {
            int old_col;
            old_col = g.getColor();
            g.setColor(unchecked((int)0xff000000));
            g.drawString(txt, (x + 2), (y + 2), Graphics.TOP | Graphics.LEFT);
            g.setColor(old_col);
            g.drawString(txt, x, y, Graphics.TOP | Graphics.LEFT);
        }
        
        public static void writeCentered(Graphics g, string txt, int y, int scr_w) {
            int w;
            w = g.getFont().stringWidth(txt);
            // Text wider than the screen gets a negative x and is clipped on both sides.
            MiscUtils.writeShadowed(g, txt, ((scr_w - w) 
                            / 2), y);
        }
        
        /// <summary>
        /// Example: 5.5 s is 360448 in 16.16. The whole part 5 gives "05". The fraction 32768 * 100
        /// = 3276800 gives 50, so the result is "05:50". Seconds of 100 or more get three digits.
        /// </summary>
        public static string timeToString(int time_secs) {
            g_sb.setLength(0);
            int secs;
            secs = FP.toInt(time_secs);
            if ((secs <= 9)) {
                g_sb.append('0');
            }
            g_sb.append(secs);
            g_sb.append(':');
            int cents;
            cents = FP.toInt(((time_secs & 65535) 
                        * 100));
            if ((cents <= 9)) {
                g_sb.append('0');
            }
            g_sb.append(cents);
            return g_sb.ToString();
        }
        
        private MiscUtils() {
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
