/*
 * Builds the full shape table once, when the object is constructed. The constructor picks a
 * source: editor byte data if present, otherwise the packed resource. Each source-specific init
 * wraps its bytes in a DataInputStream and hands it to the shared stream reader, which fills the
 * meshes array in stream order. Any read failure there becomes a java.lang.Error. Afterwards,
 * callers look shapes up by id or name.
 */
namespace StarifficEditorGame {
    using java.io;
    
    /// <summary>
    /// All shapes, loaded from editor data when present, otherwise from the "/msh" resource.
    /// </summary>
    public class Meshes {
        /// <summary>
        /// Holds shapes in the order they appear in the stream; it stays null if loading throws.
        /// </summary>
        public Mesh[] meshes;
        
        public Meshes() {
            
            // Editor data wins over the packaged resource, so the editor's shapes replace the
            // built-in set completely.
            if ((Res.editor_mesh_data != null)) {
                this.init(Res.editor_mesh_data);
            }
            else {
                this.init("/msh");
            }
        }
        
        /// <summary>
        /// Linear search; returns null when no shape has that id or name.
        /// </summary>
        public virtual Mesh find(int id) {
            int i;
            // The first match in stream order is returned, so a later shape that repeats an id is
            // never found.
            for (i = 0; (i < meshes.Length); i++) {
                if ((meshes[i].id == id)) {
                    return meshes[i];
                }
            }
            return null;
        }
        
        public virtual Mesh find(string name) {
            int i;
            // As with ids, a duplicate name is shadowed by the earlier shape.
            for (i = 0; (i < meshes.Length); i++) {
                if ((com.ms.vjsharp.lang.StringImpl.equals(name, meshes[i].name) 
                            != false)) {
                    return meshes[i];
                }
            }
            return null;
        }
        
        private void init(sbyte[] data) {
            try {
                InputStream ins;
                ins = new ByteArrayInputStream(data);
                this.init(new DataInputStream(ins));
                ins.close();
            }
            catch (System.Exception ex) {
                // Shape loading failure is fatal, unlike the level list, since menus and levels
                // need the shapes.
                throw new java.lang.Error("Error loading the meshes: " + com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex));
            }
        }
        
        /// <summary>
        /// Shares the same fatal error path as the byte-array version.
        /// </summary>
        private void init(string fname) {
            try {
                InputStream ins;
                ins = Res.getResourceAsStream(fname);
                this.init(new DataInputStream(ins));
                ins.close();
            }
            catch (System.Exception ex) {
                throw new java.lang.Error("Error loading the meshes: " + com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex));
            }
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        private void init(DataInputStream @in) {
            int num_meshes;
            // The count is a signed short. A negative value makes the array creation throw, which
            // the callers turn into the loading Error.
            num_meshes = @in.readShort();
            meshes = new StarifficEditorGame.Mesh[num_meshes];
            int i;
            for (i = 0; (i < num_meshes); i++) {
                int num_points;
                int j;
                Mesh m;
                int num_faces;
                int k;
                m = new StarifficEditorGame.Mesh();
                meshes[i] = m;
                m.id = @in.readInt();
                m.name = @in.readUTF();
                num_points = @in.readShort();
                // Points are interleaved as x, y pairs: point j sits at [2j] and [2j+1], so 3
                // points take 6 ints. point_temp is allocated at the same size.
                m.point_data = new int[(num_points * 2)];
                m.point_temp = new int[(num_points * 2)];
                for (j = 0; (j < num_points); j++) {
                    m.point_data[((j * 2) 
                                + 0)] = @in.readInt();
                    m.point_data[((j * 2) 
                                + 1)] = @in.readInt();
                }
                
                num_faces = @in.readShort();
                // Each face is stored as four ints so the shorts are widened on read.
                m.face_data = new int[(num_faces * 4)];
                for (k = 0; (k < num_faces); k++) {
                    // Face k occupies face_data[4k] to [4k+3]; for example, face 2 uses indices 8
                    // to 11. The first value is read as a full int and the other three as shorts.
                    m.face_data[((k * 4) 
                                + 0)] = @in.readInt();
                    m.face_data[((k * 4) 
                                + 1)] = @in.readShort();
                    m.face_data[((k * 4) 
                                + 2)] = @in.readShort();
                    m.face_data[((k * 4) 
                                + 3)] = @in.readShort();
                }
            }
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
