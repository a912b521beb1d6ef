/*
 * Base for menu screens: it draws the "menu01" mesh centred and scaled to cover the screen, over
 * black. The picture is drawn once into a static image shared by every menu screen. It is redrawn
 * only when the screen size changes, so switching menus costs one blit. Without the mesh, only
 * black is drawn.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    public abstract class MenuBackgroundScreen : Screen {
        private Mesh m_mesh;
        private int[] m_mesh_cache;
        private int m_aspect;
        private int m_width;
        private int m_height;
        private int m_center_x;
        private int m_center_y;
        private static Image g_cached_background;
        
        public MenuBackgroundScreen() : 
                base() {
            m_aspect = FP.ONE;
            m_width = FP.ONE;
            m_height = FP.ONE;
            m_mesh = Res.meshes.find("menu01");
            if ((m_mesh == null)) {
                return;
            }
            BoundingBox bounds;
            bounds = m_mesh.getBounds();
            m_width = (bounds.x2 - bounds.x1);
            m_height = (bounds.y2 - bounds.y1);
            // Width over height in 16.16; render compares it with the screen's own ratio.
            m_aspect = FP.div(m_width, m_height);
            m_center_x = ((bounds.x1 + bounds.x2) / 2);
            m_center_y = ((bounds.y1 + bounds.y2) / 2);
        }
        
        /// <summary>
        /// Clears the screen and draws the background shape centred, scaled at its aspect so that
        /// it covers the whole screen; the picture is kept until the screen size changes.
        /// </summary>
        public override void render(Graphics g, int w, int h) {
            g.setColor(unchecked((int)0xff000000));
            g.fillRect(0, 0, w, h);
            if ((m_mesh == null)) {
                return;
            }
            // The cache is static, so a new menu screen of the same size reuses the picture drawn
            // by an earlier one.
            if (((g_cached_background == null) 
                        || ((g_cached_background.getWidth() != w) 
                        || (g_cached_background.getHeight() != h)))) {
                g_cached_background = Image.createImage(w, h);
                Graphics bg;
                bg = g_cached_background.getGraphics();
                int scale;
                // Pixels per shape unit: the larger of the two fits, so no edge shows.
                if ((FP.div(FP.toFP(w), FP.toFP(h)) > m_aspect)) {
                    scale = FP.div(FP.toFP(w), m_width);
                }
                else {
                    scale = FP.div(FP.toFP(h), m_height);
                }
                int x;
                // Half the screen in shape units minus the centre: render adds x and multiplies by
                // scale, so the centre lands on (centre + w/2/scale - centre) * scale = w/2.
                x = (FP.div((FP.toFP(w) / 2), scale) - m_center_x);
                int y;
                y = (FP.div((FP.toFP(h) / 2), scale) - m_center_y);
                bg.setColor(unchecked((int)0xff000000));
                bg.fillRect(0, 0, w, h);
                // The returned buffer is kept so later redraws reuse it.
                m_mesh_cache = m_mesh.render(bg, FP.ONE, 0, x, y, scale, scale, m_mesh_cache);
            }
            g.drawImage(g_cached_background, 0, 0, Graphics.TOP | Graphics.LEFT);
        }
    }
}
