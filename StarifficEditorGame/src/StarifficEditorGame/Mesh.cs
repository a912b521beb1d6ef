/*
 * A triangle mesh held in flat int arrays. point_data holds x,y pairs in 16.16 units. face_data
 * holds groups of four ints: a colour, then three point indices. getBounds scans the points for an
 * axis-aligned box. render turns, scales and shifts every point into a caller-owned cache, then
 * fills each face from it.
 */
namespace StarifficEditorGame {
    using java.io;
    
    public class Mesh {
        public int id;
        public string name;
        public int[] point_data;
        public int[] point_temp;
        public int[] face_data;
        
        public Mesh() {
        }
        
        public virtual BoundingBox getBounds() {
            BoundingBox bounds;
            bounds = new BoundingBox();
            int num_points;
            // Points are pairs, so an odd trailing value is ignored.
            num_points = (point_data.Length / 2);
            int cur_idx;
            cur_idx = 0;
            while ((num_points > 0)) {
                num_points = (num_points - 1);
                int x;
                int y;
                x = point_data[cur_idx];
                y = point_data[(cur_idx + 1)];
                // The first point seeds all four edges; later points only widen the box.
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
        
        /// <summary>
        /// Fills each face as a triangle: points turned by angle (16.16 radians), times scale,
        /// moved to x, y (level units from the view's corner), then scaled to pixels. The screen
        /// points are kept in cache, which is returned and reused when big enough.
        /// </summary>
        public virtual int[] render(javax.microedition.lcdui.Graphics g, int scale, int angle, int x, int y, int scale_x, int scale_y, int[] cache) {
            if (((cache == null) 
                        || (cache.Length < point_data.Length))) {
                // A new cache is made only when the old one is missing or too short, so callers
                // must keep the returned array.
                cache = new int[point_data.Length];
            }
            int cos_a;
            cos_a = FP.cos(angle);
            int sin_a;
            sin_a = FP.sin(angle);
            int i;
            for (i = 0; (i < point_data.Length); i = (i + 2)) {
                int px;
                px = point_data[i];
                int py;
                py = point_data[(i + 1)];
                int rx;
                // Standard 2D rotation, x' = x cos - y sin and y' = x sin + y cos, then times
                // scale.
                rx = FP.mul((FP.mul(px, cos_a) - FP.mul(py, sin_a)), scale);
                int ry;
                ry = FP.mul((FP.mul(px, sin_a) + FP.mul(py, cos_a)), scale);
                // Example: point (1, 0), angle 0, scale ONE, x = 2 and scale_x = 10 give (1 + 2) *
                // 10 = 30 pixels.
                cache[i] = FP.toInt(FP.mul((rx + x), scale_x));
                cache[(i + 1)] = FP.toInt(FP.mul((ry + y), scale_y));
            }
            for (i = 0; (i < face_data.Length); i = (i + 4)) {
                int a;
                // Face entries are point indices, doubled because each point takes two slots in
                // the cache.
                a = (face_data[(i + 1)] * 2);
                int b;
                b = (face_data[(i + 2)] * 2);
                int c;
                c = (face_data[(i + 3)] * 2);
                g.setColor(face_data[i]);
                g.fillTriangle(cache[a], cache[(a + 1)], cache[b], cache[(b + 1)], cache[c], cache[(c + 1)]);
            }
            return cache;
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
