/*
 * Reports the drawable size as the current width and height of the global GameControl.
 */
using System.Windows.Forms;
using StarifficEditorGame.j2me_layer;

namespace javax.microedition.lcdui
{
    public class Displayable
    {

        public Displayable()
        {
        }

        public virtual int getWidth() {
        	return GameControl.g_control.Width;
        }

        public virtual int getHeight() {
        	return GameControl.g_control.Height;
        }
    }
}
