/*
 * Scrolls a column of credit lines upward over the menu background and returns to the main menu
 * once the last line has left the top or Fire is pressed. render decides that the text is finished
 * by setting m_ended, and the next updateFrame acts on it. keyPressed also follows a digit
 * sequence that unlocks every level and shows a notice in the corner.
 */
using javax.microedition.lcdui;

namespace StarifficEditorGame
{
    public class CreditsScreen : MenuBackgroundScreen
    {
        static string[] STRINGS = new string[] { 
            "",
			"Starfic By",
			"Sam Rivers",
			"",
			"Game Design",
			"Kim Lowell",
			"Sam",
			"Alex",
			"",
			"Faboulous Technical Support",
			"Chris Harbor",
			"",
			"and",
			"",
			"Our Beta Testers",
			"",
			"Robin",
			"Casey",
			"Jordan & Taylor",
			"Morgan",
			"Jamie",
			"Lee-Ann",
			"Riley",
			"Jordan-S.",
			"Quinn",
			"Avery",
			"Drew",
			"", 
			"",
			"",
            "",
            "", 
            "",
			"Special thanks to K. for her great patience",
			"and support!",
			"WE LOVE WOMEN!"
			};
		/// <summary>
		/// Pressing 1, 3, 1, 7 in order sets all_levels_unlocked; a non-matching key leaves the
		/// progress where it was.
		/// </summary>
		static readonly int[] CHEAT_KEYS = { Canvas.KEY_NUM1, Canvas.KEY_NUM3, Canvas.KEY_NUM1, Canvas.KEY_NUM7 };

        /// <summary>
        /// m_scroll counts lines scrolled; render multiplies it by the line height to get the pixel
        /// offset.
        /// </summary>
        static readonly int SCROLL_SPEED = FP.toFP(1)/8;

        bool m_ended;
        int m_scroll;
		int m_cheat_idx;
		string m_cheat_txt;

        public override Screen updateFrame(int fp_secs)
        {
            if (m_ended)
                return new MainMenuScreen();

            m_scroll += FP.mul(fp_secs, SCROLL_SPEED);
            return null;
        }

        public override void render(Graphics g, int w, int h)
        {
            base.render(g, w, h);

            Font font = Font.getFont(Font.FACE_MONOSPACE, Font.STYLE_PLAIN, Font.SIZE_SMALL);
            g.setFont(font);

			int dy = font.getHeight();
			// The first line starts at the bottom edge (y = h) and moves up as m_scroll grows;
			// each later line sits one font height lower.
			int dw = h - FP.toInt(m_scroll * dy);
					
			for (int idx=0; idx < STRINGS.Length; idx++) {
				g.setColor(unchecked((int)0xffffffff));
				MiscUtils.writeCentered(g, STRINGS[idx], dw, w);
				dw += dy;
			}
			
			if (m_cheat_txt != null) {
				 g.setColor(unchecked((int)0xffffffff));
				 MiscUtils.writeShadowed(g, m_cheat_txt, 2,2);
			}

            // After the loop dw is the y just below the last line, so a negative value means every
            // line is above the top.
            if (dw < 0)
                m_ended = true;
        }

        public override void keyPressed(int key, int game_key)
        {
            // allow skipping credits to back to main menu
			if (key == CHEAT_KEYS[m_cheat_idx]) {
				m_cheat_idx++;
				if (m_cheat_idx>=CHEAT_KEYS.Length) {
					Res.hiscores.all_levels_unlocked = true;
					m_cheat_txt = "All levels open!";
					m_cheat_idx = 0;
				}
			} else
			// other alternative for emergencies
	        if (game_key == Canvas.FIRE)
	            m_ended = true;
        }

    }
}
