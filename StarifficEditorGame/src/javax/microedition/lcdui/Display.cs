/*
 * A single shared Display whose current screen is stored on GameControl.g_control; setting it also
 * invalidates the control so the new screen is painted.
 */
using System.Windows.Forms;

using javax.microedition.midlet;
using StarifficEditorGame.j2me_layer;

namespace javax.microedition.lcdui
{
	public class Display
	{
		private static Display g_display = new Display();

	    /// <summary>
	    /// The MIDlet argument is ignored; every caller gets the same instance.
	    /// </summary>
	    public static Display getDisplay(MIDlet midlet)
	    {
	    	return g_display;
	    }

		public virtual Displayable getCurrent()
    	{
    		return GameControl.g_control.displayable;
    	}

    	public virtual void setCurrent(Displayable disp)
    	{
    		GameControl.g_control.displayable = disp;
    		GameControl.g_control.Invalidate();
    	}

    	private Display()
    	{
    	}
	}
}
