/*
 * Reimplements the MIDP Canvas class on Windows Forms. repaint invalidates the global GameControl,
 * getGameAction turns Windows virtual key codes into game actions, and doKeyEvent sends press,
 * release and repeat events to overridable handlers that subclasses fill in.
 */
using System.Windows.Forms;
using System.Drawing;

namespace javax.microedition.lcdui
{
	public class Canvas : Displayable
	{
	    public const int UP = 1;
	    public const int LEFT = 2;
	    public const int RIGHT = 5;
	    public const int DOWN = 6;
	    public const int FIRE = 8;
	    public const int GAME_A = 9;
	    public const int GAME_B = 10;
	    public const int GAME_C = 11;
	    public const int GAME_D = 12;
	    
	    /// <summary>
	    /// The number-key codes equal the ASCII codes of '0' to '9', so comparing a key with a
	    /// character literal such as '4' matches KEY_NUM4.
	    /// </summary>
	    public const int KEY_NUM0 = 48;
	    public const int KEY_NUM1 = 49;
	    public const int KEY_NUM2 = 50;
	    public const int KEY_NUM3 = 51;
	    public const int KEY_NUM4 = 52;
	    public const int KEY_NUM5 = 53;
	    public const int KEY_NUM6 = 54;
	    public const int KEY_NUM7 = 55;
	    public const int KEY_NUM8 = 56;
	    public const int KEY_NUM9 = 57;
	    public const int KEY_POUND = '#';
	    public const int KEY_STAR = '*';
	

	    public Canvas()
	    {
	    }

	    /// <summary>
	    /// Does nothing; the window's size decides the drawing area.
	    /// </summary>
	    public virtual void setFullScreenMode(bool fs)
	    {
	    }

	    public virtual void repaint()
	    {
	    	StarifficEditorGame.j2me_layer.GameControl.g_control.Invalidate();
	    }

	    public virtual void serviceRepaints()
	    {
	    }

		/// <summary>
		/// Arrow keys and Enter map to the directions and Fire; every other key gives 0, which
		/// matches no game action.
		/// </summary>
		public virtual int getGameAction(int key)
	    {
	    	switch (key) {
	    		case 37 /*VK_LEFT*/: return LEFT;
	    		case 39 /*VK_RIGHT*/: return RIGHT;
	    		case 38 /*VK_UP*/: return UP;
	    		case 40 /*VK_DOWN*/: return DOWN;
	    		case 13 /*VK_ENTER*/: return FIRE;
	    	}
	        return 0;
	    }

        public virtual void paint(Graphics g)
        {
        }

        public virtual void keyPressed(int keyCode)
        {
        }

        public virtual void keyReleased(int keyCode)
        {
        }

        public virtual void keyRepeated(int keyCode)
        {
        }

        public virtual void doPaint(Graphics g)
        {
        	paint(g);
        }

		/// <summary>
		/// Event 0 is a press and 1 a release; any other value is handled as a key repeat.
		/// </summary>
		public virtual void doKeyEvent(int keyCode, int @event)
		{
			if (@event == 0 /*EVENT_PRESS*/)
				keyPressed(keyCode);
			else if (@event == 1 /*EVENT_RELEASE*/ )
				keyReleased(keyCode);
			else
				keyRepeated(keyCode);
		}
	}
}
