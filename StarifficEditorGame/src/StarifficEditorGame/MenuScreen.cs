/*
 * A vertical text menu drawn over the menu background. A subclass gives the item list and maps a
 * chosen index to a next screen. FIRE stores that screen, and updateFrame keeps returning it so
 * ScreenCanvas can switch. UP and DOWN move the highlight with wrap-around.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    public abstract class MenuScreen : MenuBackgroundScreen {
        private string[] m_items;
        private int m_selected;
        private Screen m_next;
        
        [com.ms.vjsharp.cor.JavaFlags(1028)]
        public abstract string[] getItems();
        
        [com.ms.vjsharp.cor.JavaFlags(1028)]
        public abstract Screen selectItem(int idx);
        
        public MenuScreen() : 
                base() {
            // Called from the base constructor, before any subclass constructor body runs, so
            // getItems must not rely on subclass fields; the list is fixed from then on.
            m_items = this.getItems();
        }
        
        public override Screen updateFrame(int fp_secs) {
            // m_next stays set, but ScreenCanvas acts on it once, since the menu stops being
            // current after the switch.
            if ((m_next != null)) {
                return m_next;
            }
            return null;
        }
        
        public override void render(Graphics g, int w, int h) {
            base.render(g, w, h);
            // Medium bold monospace font; rows are 1.5 font heights apart starting a quarter down
            // the screen.
            g.setFont(Font.getFont(Font.FACE_MONOSPACE, Font.STYLE_BOLD, Font.SIZE_MEDIUM));
            int margin;
            margin = g.getFont().getHeight();
            int y;
            y = (h / 4);
            int i;
            for (i = 0; (i < m_items.Length); i++) {
                if ((i == m_selected)) {
                    g.setColor(unchecked((int)0xffffffff));
                }
                else {
                    g.setColor(unchecked((int)0xff888888));
                }
                MiscUtils.writeCentered(g, m_items[i], y, w);
                // Example: a 16 px font gives rows 24 px apart; on a 320 px screen the first row
                // is at y = 80.
                y = (y + ((margin * 3) 
                            / 2));
            }
        }
        
        public override void keyPressed(int key, int game_key) {
            if ((game_key == Canvas.FIRE)) {
                // A null result, as from Quit, leaves m_next null, so the menu stays.
                m_next = this.selectItem(m_selected);
            }
            else {
                if ((game_key == Canvas.UP)) {
                    // UP from the first item wraps to the last; DOWN from the last wraps to the
                    // first.
                    m_selected--;
                    if ((m_selected < 0)) {
                        m_selected = (m_items.Length - 1);
                    }
                }
                if ((game_key == Canvas.DOWN)) {
                    m_selected++;
                    if ((m_selected >= m_items.Length)) {
                        m_selected = 0;
                    }
                }
            }
        }
    }
}
