namespace StarifficEditorGame {
    using java.io;
    
    /// <summary>
    /// Vector shape: point_data holds x,y pairs; face_data holds four ints per face; point_temp is
    /// scratch the size of point_data.
    /// </summary>
    public class Mesh {
        public int id;
        public string name;
        public int[] point_data;
        public int[] point_temp;
        public int[] face_data;
        
        public Mesh() {
        }
        
        /// <summary>
        /// Box around all points; with no points every bound stays at its default.
        /// </summary>
        public virtual BoundingBox getBounds() {
            BoundingBox bounds;
            bounds = new BoundingBox();
            int num_points;
            num_points = (point_data.Length / 2);
            int cur_idx;
            cur_idx = 0;
            while ((num_points > 0)) {
                num_points = (num_points - 1);
                int x;
                int y;
                x = point_data[cur_idx];
                y = point_data[(cur_idx + 1)];
                // The first point seeds both corners so later points only widen the box.
                if ((cur_idx == 0)) {
                    bounds.x1 = (bounds.x2 = x);
                    bounds.y1 = (bounds.y2 = y);
                }
                else {
                    if ((x < bounds.x1)) {
                        bounds.x1 = x;
                    }
                    if ((x > bounds.x2)) {
                        bounds.x2 = x;
                    }
                    if ((y < bounds.y1)) {
                        bounds.y1 = y;
                    }
                    if ((y > bounds.y2)) {
                        bounds.y2 = y;
                    }
                }
                cur_idx = (cur_idx + 2);
            }
            return bounds;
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
