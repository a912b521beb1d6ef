/*
 * Reads a flat mesh from an OBJ file and its material library, keeping only x and y of each
 * vertex, splitting faces into triangles and giving each triangle the diffuse colour of the
 * material in use. Transform scales by the object's scale times ExportScale and turns about the
 * origin; GetBoundingBox and Draw both go through it, so the editor's box and its drawing match.
 * Export writes the untransformed points and triangles through JavaBinaryWriter, keyed by an id
 * hashed from the file name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace StarifficEditor
{
    /// <summary>A flat mesh read from a Wavefront OBJ file: its points (x, y; screen y grows down)
    /// and its triangles, each with the colour of its material.</summary>
    public class Mesh
    {
        /// <summary>The game gets OBJ units times this (Meshes.Export writes with this
        /// FixedNumberScale), so the editor draws at the same size.</summary>
        public const float ExportScale = 0.1f;

        /// <summary>
        /// The file name without folder or extension; Id hashes it again on every read.
        /// </summary>
        public string name;
        public List<PointF> points = new List<PointF>();
        /// <summary>Point indices from 0, three a face.</summary>
        public List<int[]> faces = new List<int[]>();
        /// <summary>
        /// Kept parallel to faces: entry i is the colour of triangle i.
        /// </summary>
        public List<Color> face_colors = new List<Color>();

        public int Id { get { return TextUtil.GetStringId(name); } }

        public Mesh(string path)
        {
            name = Path.GetFileNameWithoutExtension(path);
            Dictionary<string, Color> materials = new Dictionary<string, Color>();
            // Faces before any usemtl, or after one that names an unknown material, are white.
            Color color = Color.White;

            foreach (string raw in File.ReadAllLines(path))
            {
                string[] parts = Words(raw);
                // Lines with keywords the switch does not name, such as vt, vn or comments, fall
                // through and are ignored.
                if (parts.Length == 0) continue;
                switch (parts[0])
                {
                    case "v":
                        // OBJ's y points up; the screen's points down.
                        points.Add(new PointF(ParseFloat(parts[1]), -ParseFloat(parts[2])));
                        break;
                    case "f":
                        // OBJ indices start at 1 and may carry /texture/normal parts, so "7/2/3"
                        // becomes 6.
                        int[] idx = new int[parts.Length - 1];
                        for (int i = 1; i < parts.Length; i++)
                            idx[i - 1] = int.Parse(parts[i].Split('/')[0], CultureInfo.InvariantCulture) - 1;
                        // A polygon is split into a fan of triangles.
                        for (int i = 1; i + 1 < idx.Length; i++)
                        {
                            // A quad 1 2 3 4 gives triangles (0,1,2) and (0,2,3); a face with
                            // fewer than three indices adds nothing.
                            faces.Add(new int[] { idx[0], idx[i], idx[i + 1] });
                            face_colors.Add(color);
                        }
                        break;
                    case "mtllib":
                        // The file name is everything after the six-letter keyword, so a name with
                        // spaces stays whole, and it is looked for beside the OBJ file.
                        ReadMaterials(Path.Combine(Path.GetDirectoryName(path), raw.Trim().Substring(6).Trim()), materials);
                        break;
                    case "usemtl":
                        // TryGetValue sets color to its default on a miss, so it is put back to
                        // white here.
                        if (!materials.TryGetValue(parts.Length > 1 ? parts[1] : "", out color)) color = Color.White;
                        break;
                }
            }
        }

        /// <summary>The line's words, split at spaces and tabs.</summary>
        private static string[] Words(string line) { return line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries); }

        private static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        private static void ReadMaterials(string path, Dictionary<string, Color> materials)
        {
            // A missing material file is skipped, leaving every face white.
            if (!File.Exists(path)) return;
            string current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string[] parts = Words(raw);
                // A Kd line applies to the latest newmtl, and a later Kd for the same name
                // overwrites the earlier one.
                if (parts.Length >= 2 && parts[0] == "newmtl") current = parts[1];
                if (parts.Length >= 4 && parts[0] == "Kd" && current != null)
                    materials[current] = Color.FromArgb(255, ToByte(parts[1]), ToByte(parts[2]), ToByte(parts[3]));
            }
        }

        /// <summary>
        /// Components from 0 to 1 map to 0..255 with rounding and clamping, so 0.5 gives 128.
        /// </summary>
        private static int ToByte(string s) { return Math.Max(0, Math.Min(255, (int)Math.Round(ParseFloat(s) * 255))); }

        /// <summary>The points scaled and turned (angle in degrees) around the object's origin,
        /// the way LevelObjectRectangle turns its corners.</summary>
        private PointF[] Transform(float x, float y, float scale, float angle)
        {
            double rad_ang = Math.PI * angle / 180;
            float ca = (float)Math.Cos(rad_ang);
            float sa = (float)Math.Sin(rad_ang);
            // At scale 1, an OBJ point at (50, 0) ends 5 units from the origin.
            float s = scale * ExportScale;
            PointF[] ret = new PointF[points.Count];
            for (int i = 0; i < ret.Length; i++)
            {
                float px = points[i].X * s, py = points[i].Y * s;
                // With y growing downward, a positive angle turns the points clockwise on screen;
                // 90 degrees takes (1,0) to (0,1).
                ret[i] = new PointF(x + (px * ca - py * sa), y + (px * sa + py * ca));
            }
            return ret;
        }

        public RectangleF GetBoundingBox(float scale, float angle)
        {
            PointF[] pts = Transform(0, 0, scale, angle);
            // A mesh without points gets an empty box.
            if (pts.Length == 0) return RectangleF.Empty;
            // The box starts at the first point rather than at zero, so it fits the points even
            // when none lies at the origin.
            float x1 = pts[0].X, y1 = pts[0].Y, x2 = x1, y2 = y1;
            foreach (PointF pt in pts)
            {
                x1 = Math.Min(x1, pt.X); y1 = Math.Min(y1, pt.Y);
                x2 = Math.Max(x2, pt.X); y2 = Math.Max(y2, pt.Y);
            }
            return new RectangleF(x1, y1, x2 - x1, y2 - y1);
        }

        public void Draw(Graphics g, float x, float y, float scale, float angle, bool wireframe)
        {
            PointF[] pts = Transform(x, y, scale, angle);
            for (int i = 0; i < faces.Count; i++)
            {
                // Each triangle gets its own pen or brush in its colour, disposed as soon as it is
                // drawn.
                PointF[] tri = { pts[faces[i][0]], pts[faces[i][1]], pts[faces[i][2]] };
                if (wireframe) using (Pen pen = new Pen(face_colors[i])) g.DrawPolygon(pen, tri);
                else using (Brush brush = new SolidBrush(face_colors[i])) g.FillPolygon(brush, tri);
            }
        }

        /// <summary>The mesh record of the exported mesh file.</summary>
        public void Export(JavaBinaryWriter fout)
        {
            // Points go out as loaded, before Transform, so the object's scale and angle are not
            // baked in; only FixedNumberScale scales them.
            fout.Write(Id);
            fout.WriteUTF(name);
            fout.Write((Int16)points.Count);
            foreach (PointF pt in points)
            {
                fout.WriteFixedScaled(pt.X);
                fout.WriteFixedScaled(pt.Y);
            }
            fout.Write((Int16)faces.Count);
            for (int i = 0; i < faces.Count; i++)
            {
                // Every colour this class makes has alpha 255, so each face record starts with the
                // byte FF.
                fout.Write(face_colors[i].ToArgb());
                foreach (int idx in faces[i]) fout.Write((Int16)idx);
            }
        }

        /// <summary>
        /// Lists and pickers that show a Mesh show its name.
        /// </summary>
        public override string ToString() { return name; }
    }
}
