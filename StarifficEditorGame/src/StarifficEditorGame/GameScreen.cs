/*
 * Plays one level. keyPressed only records requests (a rotation direction or opening the menu),
 * and updateFrame applies them once to the star before stepping the level. render centres the view
 * on the star. When the star is home or dead, or a restart was requested, an end pause builds up;
 * once it passes END_PAUSE a finished level records its time and goes to level select, and every
 * other case reloads the level. loadLevel builds the level from editor data when present,
 * otherwise by name with its stored best time, and restarts the music chosen by the parity of the
 * level index.
 */
using java.lang;
using javax.microedition.lcdui;

namespace StarifficEditorGame
{
    public class GameScreen : Screen
    {
        static readonly int END_PAUSE = FP.toFP(1); /* seconds */

        string m_level_name;
        int m_level_idx;

        Level m_level;
        /// <summary>
        /// -1 means no impulse is pending; a pending one is applied once and cleared in
        /// updateFrame.
        /// </summary>
        int m_impulse;
        /// <summary>
        /// -1 means no rotation is pending; keyPressed stores a Level direction here and
        /// updateFrame consumes it.
        /// </summary>
        int m_rotate;
        bool m_show_menu;
        int /*fp*/ m_end_pause;
        bool m_restart;

        public GameScreen(string level_name, int level_idx)
        {
        	m_impulse = -1;
        	m_rotate = 0;
            m_level_name = level_name;
            m_level_idx = level_idx;
            loadLevel();
        }

        public virtual int GetLevelIndex()
        {
            return m_level_idx;
        }

        public override Screen updateFrame(int /*fp*/ fp_secs)
        {
            // The menu request is handled before anything else; the menu screen is handed this
            // screen.
            if (m_show_menu)
            {
                m_show_menu = false;
                return new GameMenuScreen(this);
            }

            bool at_end = false;

            if (m_level.star.is_at_home == true
                || m_level.star.is_dead == true
                || m_restart)
            {
                at_end = true;
            }

            if (at_end)
            {
                m_end_pause += fp_secs;

                // A restart pushes the pause to 10, well past END_PAUSE, so the reload happens in
                // this same frame.
                if (m_restart)
                    m_end_pause = FP.toFP(10);

                if (m_end_pause > END_PAUSE)
                {
                    // Only a real finish outside editor mode saves a score and leaves; a death, a
                    // restart or an editor level reloads instead.
                    if (m_level.star.is_at_home && !m_restart && Res.editor_level_data == null)
                    {
                        // update hi-score
                        Res.hiscores.updateScore(m_level_idx, m_level.play_time);

                        return new LevelSelectScreen(m_level_idx);
                    }

                    // loadLevel clears m_end_pause and m_restart, but at_end stays true for the
                    // rest of this frame, so no input is applied to the fresh level until the next
                    // one.
                    loadLevel();
                }
            }

            if (!at_end)
            {
                if (m_impulse != -1)
                {
                    m_level.star.addImpulse(m_impulse);
    
                    // only add once
                    m_impulse = -1;
                }
    			// Reset to -1 after use so one key press rotates once, however many frames pass.
    			if (m_rotate!=-1)
	    		{
            		m_level.star.addRotation(m_rotate);
            		m_rotate = -1;
	    		}
            }

            // The level keeps updating during the end pause as well.
            m_level.update(fp_secs);

            return null;
        }

        /// <summary>
        /// Clears the screen and draws the level around the star, one level unit per pixel.
        /// </summary>
        public override void render(Graphics g, int w, int h)
        {
            g.setColor(unchecked((int)0xff000000));
            g.fillRect(0, 0, w, h);

            // The visible area in level units is the pixel size passed through FP.toFP;
            // subtracting half of it from the star's position puts the star in the middle.
            int vis_w = FP.toFP(w);
            int vis_h = FP.toFP(h);
            int top_x = m_level.star.getX() - vis_w / 2;
            int top_y = m_level.star.getY() - vis_h / 2;
            m_level.render(g, top_x, top_y, FP.ONE, FP.ONE, vis_w, vis_h, w, h);
        }

        public virtual void restart()
        {
            m_restart = true;
        }

        public override void keyPressed(int /*java_keycode*/ key, int /*game_keycode*/ game_key)
        {
            // Number keys are matched by character code first, then Escape in PC mode, then the
            // device's game action for arrow keys.
            switch (key)
            {
                case '4':
                    m_rotate = Level.DIR_LEFT;
                    break;
                case '6':
                    m_rotate = Level.DIR_RIGHT;
                    break;
                case '2':
                    m_rotate = Level.DIR_UP;
                    break;
                case '8':
                    m_rotate = Level.DIR_DOWN;
                    break;
                case '*':
                case '#':
                    m_show_menu = true;
                    break;
                default:
                    if (Res.pc_mode && key == 27 /* escape */)
                        m_show_menu = true;
                    else

                    switch (game_key)
                    {
                        case Canvas.LEFT:
                            m_rotate = Level.DIR_LEFT;
                            break;
                        case Canvas.RIGHT:
                            m_rotate = Level.DIR_RIGHT;
                            break;
                        case Canvas.UP:
                            m_rotate = Level.DIR_UP;
                            break;
                        case Canvas.DOWN:
                            m_rotate = Level.DIR_DOWN;
                            break;
                    }
                    break;
            }
        }

        void loadLevel()
        {
            m_end_pause = 0;
            m_restart = false;

            if (Res.editor_level_data!=null)
            {
                // construct level from data
                m_level = new Level(Res.editor_level_data);
            }
            else
            {
                int /*fp*/ hi_score = Res.hiscores.getScore(m_level_idx);

                m_level = new Level(m_level_name, hi_score);
            }

            // Stopping the music first makes the following playMusic restart the track from the
            // beginning even when it is the same player, because playMusic ignores a repeat of the
            // current track.
            Res.audio.playMusic(null);
			// Even level indices use music_game and odd ones music_game2, e.g. index 3 plays
			// music_game2.
			if ((m_level_idx&1)==0)
				Res.audio.playMusic(Res.audio.music_game);
			else
				Res.audio.playMusic(Res.audio.music_game2);
        }
    }
}
