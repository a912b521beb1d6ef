namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    /// <summary>
    /// Base for menus drawn over the "menu01" shape; fields describe that shape's bounds.
    /// </summary>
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
            // 1.0 in 16.16 fixed point, the fallback when the shape is missing.
            m_aspect = 65536;
            m_width = 65536;
            m_height = 65536;
            m_mesh = Res.meshes.find("menu01");
            if ((m_mesh == null)) {
                return;
            }
            BoundingBox bounds;
            bounds = m_mesh.getBounds();
            m_width = (bounds.x2 - bounds.x1);
            m_height = (bounds.y2 - bounds.y1);
            // Width over height in fixed point; a zero-height shape would divide by zero here.
            m_aspect = FP.div(m_width, m_height);
            m_center_x = ((bounds.x1 + bounds.x2) / 2);
            m_center_y = ((bounds.y1 + bounds.y2) / 2);
        }
    }
}
