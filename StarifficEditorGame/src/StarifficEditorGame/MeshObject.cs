/*
 * A level object that places a mesh at a position, scale and angle. load reads five ints and looks
 * the mesh up by id. render draws it relative to the view's top corner.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    using java.io;
    
    public class MeshObject : LevelObject {
        public int pos_x;
        public int pos_y;
        public int scale;
        public int angle_rad;
        public int mesh_id;
        public Mesh mesh;
        private int[] m_mesh_cache;
        
        /// <summary>
        /// Nothing changes over time for this object.
        /// </summary>
        public override void update(int time_secs) {
        }
        
        public override void render(Graphics g, int top_x, int top_y, int scale_x, int scale_y) {
            
            if ((mesh != null)) {
                // Position minus the view corner gives the level-space offset that Mesh.render
                // adds before scaling to pixels; with no mesh found nothing is drawn.
                m_mesh_cache = mesh.render(g, scale, angle_rad, (pos_x - top_x), (pos_y - 
                        top_y), scale_x, scale_y, m_mesh_cache);
            }
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        public override void load(DataInputStream @in) {
            pos_x = @in.readInt();
            pos_y = @in.readInt();
            scale = @in.readInt();
            angle_rad = @in.readInt();
            mesh_id = @in.readInt();
            mesh = Res.meshes.find(mesh_id);
        }
        
        public MeshObject() : 
                base() {
        }
    }
}
