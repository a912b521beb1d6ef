namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    /// <summary>
    /// List menu: up and down wrap, fire picks the item, and the chosen screen is handed back on
    /// the next frame.
    /// </summary>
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
            // Called from the base constructor, so subclass overrides must not depend on their own
            // fields being set.
            m_items = this.getItems();
        }
        
        public override Screen updateFrame(int fp_secs) {
            if ((m_next != null)) {
                return m_next;
            }
            return null;
        }
        
        public override void render(Graphics g, int w, int h) {
            base.render(g, w, h);
            // Large bold proportional font; rows are 1.5 font heights apart starting a quarter
            // down the screen.
            g.setFont(Font.getFont(32, 1, 0));
            int margin;
            margin = g.getFont().getHeight();
            int y;
            y = (h / 4);
            int i;
            for (i = 0; (i < m_items.Length); i++) {
                if ((i == m_selected)) {
                    // -1 is opaque white for the selected row, -7829368 is grey for the rest.
                    g.setColor(-1);
                }
                else {
                    g.setColor(-7829368);
                }
                MiscUtils.writeCentered(g, m_items[i], y, w);
                y = (y + ((margin * 3) 
                            / 2));
            }
        }
        
        public override void keyPressed(int key, int game_key) {
            // Game actions as LCDUI constants: 8 FIRE, 1 UP, 6 DOWN.
            if ((game_key == 8)) {
                m_next = this.selectItem(m_selected);
            }
            else {
                if ((game_key == 1)) {
                    m_selected += -1;
                    if ((m_selected < 0)) {
                        m_selected = (m_items.Length - 1);
                    }
                }
                if ((game_key == 6)) {
                    m_selected++;
                    if ((m_selected >= m_items.Length)) {
                        m_selected = 0;
                    }
                }
            }
        }
    }
}
