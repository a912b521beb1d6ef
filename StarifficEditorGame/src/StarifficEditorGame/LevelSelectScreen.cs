/*
 * Shows a level-selection menu. The constructor works out the highest unlocked level from the
 * manifest and hiscores, clamps the starting level to it, and starts the menu music. render draws
 * the chosen level's name, its medal times, the stored score and a two-item menu. keyPressed moves
 * the menu cursor or the level index, and on FIRE it stores the next screen in m_next. updateFrame
 * then returns that screen on a later frame.
 */
using System;
using javax.microedition.lcdui;

namespace StarifficEditorGame
{
	
	public class LevelSelectScreen : MenuBackgroundScreen
	{
		// ------------------------------------------------------------------
		#region Private fields

		Screen m_next;
		
		string[] m_items = new string[] { "Play", "Back" };
		int m_sel_level;
		int m_menu_sel;
		/// <summary>
		/// Highest level index the player may pick; LEFT and RIGHT wrap within 0 to this value.
		/// </summary>
		int m_last_open_level;
		
		#endregion
		// ------------------------------------------------------------------
		#region Constructors and startup code
		
		public LevelSelectScreen(int start_level)
		{
			m_sel_level = start_level;
			m_last_open_level = getLastOpenLevel();
			Res.audio.playMusic(Res.audio.music_menu);
			
			if (m_sel_level > m_last_open_level)
				m_sel_level = m_last_open_level;
			
			// Moves the cursor onto a level that has just been unlocked. Example: last open is 3,
			// the start is 2 and level 3 has no score, so level 3 is selected.
			if ((m_sel_level == m_last_open_level-1) && (Res.hiscores.getScore(m_last_open_level) < 0))
				m_sel_level = m_last_open_level;
		}
		
		#endregion
		// ------------------------------------------------------------------
		#region Game loop
		
		public override Screen updateFrame(int fp_secs)
		{
			// If the manifest has no entries, this goes straight back to the main menu.
			if (Res.manifest.entries.Length==0)
				return new MainMenuScreen();
			
			if (m_next != null)
				return m_next;
			
			return null;
		}
		
		public override void render(Graphics g, int w, int h)
		{
			base.render(g, w, h);
			Font font = Font.getFont(Font.FACE_MONOSPACE, Font.STYLE_BOLD, Font.SIZE_MEDIUM);
			g.setFont(font);
			int fh = font.getHeight();
			int nlevels = Res.manifest.entries.Length;
			
			// Guards the entries lookup below when the manifest is shorter than the selected
			// index.
			if (m_sel_level >= nlevels)
				return;
			
			Manifest.Entry mentry = Res.manifest.entries[m_sel_level];
			
			int yy = 5;
			
			g.setColor(unchecked((int)0xffafafaf));
			// Level numbers are shown one-based. For example, level 0 with last open 2 and 5
			// levels prints "#1 / 3  (total: 5)".
			MiscUtils.writeShadowed(g, "#"+(m_sel_level+1)+" / " + (m_last_open_level+1) + "  (total: "+nlevels+")", 5, yy);
			yy += fh;
			
			int score = Res.hiscores.getScore(m_sel_level);
			String score_s = score >= 0 ? MiscUtils.timeToString(score) : "none";
			
			// A missing score (negative) is replaced by the fixed-point value of 9999 so the medal
			// comparisons below use a large value instead of the negative marker.
			if (score < 0)
				score = FP.toFP(9999);
			
			g.setColor(unchecked((int)0xffafefaf));
			MiscUtils.writeCentered(g, mentry.name, yy, w);
			yy += fh*2;
			
			int color_fail = unchecked((int)0xffffffa0);
			int color_pass = unchecked((int)0xffafaf70);
			
			// Each medal line gets color_pass when the score is above that medal's time, and
			// color_fail otherwise.
			g.setColor(score > mentry.time_bronze ? color_pass : color_fail);
			MiscUtils.writeCentered(g, "Bronze: " + MiscUtils.timeToString(mentry.time_bronze), yy, w);
			yy += fh;
			
			g.setColor(score > mentry.time_silver ? color_pass : color_fail);
			MiscUtils.writeCentered(g, "Silver: " + MiscUtils.timeToString(mentry.time_silver), yy, w);
			yy += fh;
			
			g.setColor(score > mentry.time_gold ? color_pass : color_fail);
			MiscUtils.writeCentered(g, "Gold: " + MiscUtils.timeToString(mentry.time_gold), yy, w);
			yy += fh*2;
			
			g.setColor(unchecked((int)0xffa0a0ff));
			MiscUtils.writeCentered(g, "Current: " + score_s, yy, w);
			yy += fh;
			
			yy += fh;
			
			// The arrows are drawn only when more than one level is open.
			if (m_last_open_level > 0)
			{
				int yy2 = yy + fh/2;
				
				g.setColor(unchecked((int)0xffffffff));
				MiscUtils.writeCentered(g, "<<             >>", yy2, w);
			}
			
			for (int i=0; i < m_items.Length; i++)
			{
				if (i == m_menu_sel)
					g.setColor(unchecked((int)0xffffffff));
				else
					g.setColor(unchecked((int)0xff888888));
				
				MiscUtils.writeCentered(g, m_items[i], yy, w);
				yy += fh;
			}
		}
		
		#endregion
		// ------------------------------------------------------------------
		#region Input handling
		
		public override void keyPressed(int key, int game_key)
		{
			if (game_key == Canvas.FIRE)
			{
				switch(m_menu_sel)
				{
					case 0: m_next = new GameScreen(Res.manifest.entries[m_sel_level].res_name, m_sel_level); break;
					case 1: m_next = new MainMenuScreen(); break;
				}
			}
			else
			{
				if (game_key == Canvas.UP)
				{
					m_menu_sel--;
					
					if (m_menu_sel < 0)
						m_menu_sel = m_items.Length - 1;
				}
				
				if (game_key == Canvas.DOWN)
				{
					m_menu_sel++;
					
					if (m_menu_sel >= m_items.Length)
						m_menu_sel = 0;
				}
				
				// Stepping below 0 wraps to the last open level, so locked levels are never
				// selected.
				if (game_key == Canvas.LEFT)
				{
					m_sel_level--;
					
					if (m_sel_level < 0)
						m_sel_level = m_last_open_level;
				}
				
				if (game_key == Canvas.RIGHT)
				{
					m_sel_level++;
					
					if (m_sel_level > m_last_open_level)
						m_sel_level = 0;
				}
			}
		}
	
		#endregion
		// ------------------------------------------------------------------
		#region Private methods
		
		int getLastOpenLevel()
		{
			if (Res.manifest.entries.Length <= 0)
				return 0;
			
			if (Res.hiscores.all_levels_unlocked)
				return Res.manifest.entries.Length-1;
			
			// Returns the first level that has no score or whose score is above its bronze time.
			// That level is open and every later one is locked. For example, if scores beat bronze
			// on levels 0 and 1 and level 2 has none, the result is 2.
			for (int i=0; i < Res.manifest.entries.Length; i++)
			{
				int score_goal = Res.manifest.entries[i].time_bronze;
				int score_cur = Res.hiscores.getScore(i);
				
				if (score_cur < 0 || score_cur > score_goal)
					return i;
			}
			
			// Every level has a score at or under bronze, so all levels are open.
			return Res.manifest.entries.Length-1;
		}
		
		#endregion
		// ------------------------------------------------------------------
	}
}
