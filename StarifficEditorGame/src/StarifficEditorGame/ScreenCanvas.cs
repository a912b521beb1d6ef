/*
 * A full-screen canvas that hosts the current Screen. A new screen returned by updateFrame is held
 * until the start of the next updateFrame, so the current frame still paints the old screen. paint
 * renders through a back buffer, remade when the size changes, and key presses reach the screen
 * along with their game action.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    public class ScreenCanvas : Canvas {
        private Image m_backbuffer;
        private Screen m_cur_screen;
        private Screen m_next_screen;
        
        public ScreenCanvas() : 
                base() {
            // In pc mode with editor level data set, the game opens straight into GameScreen on
            // "/1"; otherwise it starts at the sound menu.
            if ((Res.pc_mode && (Res.editor_level_data != null))) {
                m_cur_screen = new GameScreen("/1", 0);
            }
            else {
                m_cur_screen = new SoundMenuScreen();
            }
            this.setFullScreenMode(true);
        }
        
        public virtual void updateFrame(int fp_secs) {
            // The swap happens before updating, so the new screen's first update is in the next
            // frame after it was chosen.
            if ((m_next_screen != null)) {
                m_cur_screen = m_next_screen;
                m_next_screen = null;
            }
            Screen new_scr;
            new_scr = m_cur_screen.updateFrame(fp_secs);
            // A null result, or the current screen itself, means no change.
            if (((new_scr == null) 
                        || (new_scr == m_cur_screen))) {
                return;
            }
            m_next_screen = new_scr;
        }
        
        public override void paint(Graphics g) {
            int w;
            w = this.getWidth();
            int h;
            h = this.getHeight();
            if (((m_backbuffer == null) 
                        || ((m_backbuffer.getWidth() != w) 
                        || (m_backbuffer.getHeight() != h)))) {
                m_backbuffer = Image.createImage(w, h);
            }
            if ((m_cur_screen != null)) {
                m_cur_screen.render(m_backbuffer.getGraphics(), w, h);
            }
            g.drawImage(m_backbuffer, 0, 0, Graphics.TOP | Graphics.LEFT);
        }
        
        public override void keyPressed(int key) {
            if ((m_cur_screen != null)) {
                m_cur_screen.keyPressed(key, this.getGameAction(key));
            }
        }
    }
}
