/*
 * Defines the objects a level editor places in a level: an abstract base that holds a name and a
 * position, and start, goal, rectangle, sphere and mesh subclasses. Each object draws itself onto
 * a Graphics surface and reports a bounding box used for hit testing. Each object also reads and
 * writes its fields as child elements of an XML element, and writes a binary record through
 * JavaBinaryWriter. Every subclass here calls the base Load, Save and Export first, so the shared
 * name, position and bounding-box data come before its own. Type derives its enum value from the
 * class name, so a subclass's name must contain "LevelObject" exactly once.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

namespace StarifficEditor
{
    /// <summary>Represents an in-game level object; this is an abstract class.</summary>
    public abstract class LevelObject : ICloneable
    {
        public string Name { get { return name; } set { name = value; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }

        /// <summary>Creates a new level object, which is initially at 10, 10.</summary>
        public LevelObject()
        {
            // DateTime ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole
            // seconds. Objects created within the same second therefore get the same name.
            Name = "Obj" + (DateTime.Now.Ticks / 10000000);
        }

        /// <summary>Draws the object.</summary>
        public abstract void Draw(Graphics g, bool selected, bool wireframe);

        /// <summary>Returns the rectangle that bounds the object.</summary>
        [Browsable(false)] public virtual RectangleF BoundingBox { get { return new RectangleF(x, y, 0f, 0.0f); } }

        /// <summary>Returns true if the object is not dynamic, IE, will never move.</summary>
        [Browsable(false)] public virtual bool IsStatic { get { return true; } }

        /// <summary>Returns if this object can be deleted.</summary>
        [Browsable(false)] public virtual bool Deletable { get { return true; } }

        /// <summary>Returns the type of this object.</summary>
        [Browsable(false)] public virtual LevelObjectType Type
        {
            get
            {
                // Worked example: "StarifficEditor.LevelObjectSphere" splits into
                // "StarifficEditor." and "Sphere", and "Sphere" is parsed case-insensitively into
                // LevelObjectType.
                string type_name = GetType().ToString();
                string[] split = type_name.Split(new string[] { "LevelObject" }, StringSplitOptions.None);
                // A name without the token, or with it more than once, gives a split length other
                // than two and throws. A suffix with no matching enum member makes Enum.Parse
                // throw instead.
                if (split.Length != 2) throw new Exception("Invalid object type name!");
                
                type_name = split[1];
                return (LevelObjectType)Enum.Parse(typeof(LevelObjectType), type_name, true);
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this value is replaced by the
        /// time-based name at construction, and the start and goal constructors then replace it
        /// again.
        /// </summary>
        public string name = "Default";
        public float x = 10;
        public float y = 10;

        /// <summary>Is a point contained inside this object?</summary>
        public virtual bool IsPointOnObject(PointF pt) { return BoundingBox.Contains(pt); }

        /// <summary>Returns the text representation of this object.</summary>
        public override String ToString() { return Type + ": " + name; }

        /// <summary>Loads the object from an element, ie, XmlNode, of the level file.</summary>
        public virtual void Load(XmlElement elem)
        {
            // The current field value is passed as the fallback argument, so each element is read
            // the same way whether or not the file carries it.
            name = TextUtil.GetString(elem["name"], "value", name);
            x = TextUtil.GetFloat(elem["x"], "value", x);
            y = TextUtil.GetFloat(elem["y"], "value", y);
        }

        /// <summary>Saves the node into the given element of the XML file.</summary>
        public virtual void Save(XmlElement elem)
        {
            TextUtil.AddStringElement(elem, "name", "value", name);
            TextUtil.AddStringElement(elem, "x", "value", "" + x);
            TextUtil.AddStringElement(elem, "y", "value", "" + y);
        }


        public virtual void Export(JavaBinaryWriter fout)
        {
            // The record starts with the bounding box (left, top, width, height) and then the
            // position. Subclasses append their own fields after this, so the order here fixes the
            // layout of every exported object.
            RectangleF bb = BoundingBox;
            fout.WriteFixedScaled(bb.X); fout.WriteFixedScaled(bb.Y);
            fout.WriteFixedScaled(bb.Width); fout.WriteFixedScaled(bb.Height);

            fout.WriteFixedScaled(x); fout.WriteFixedScaled(y);
        }

        /// <summary>
        /// Leaves the colour unchanged for a selected object. Otherwise it keeps the RGB bits and
        /// scales only alpha by 0.6, so an opaque 255 becomes (int)153.0 = 153 and unselected
        /// objects draw semi-transparent.
        /// </summary>
        protected Color GetColor(Color c, bool selected)
        {
            if (selected) return c;
            int val = c.ToArgb();
            int a = (int)(0.6f * ((val >> 24) & 0xFF));
            val = (a << 24) | (val & 0x00FFFFFF);
            return Color.FromArgb(val);
        }
        protected Brush GetBrush(Color c, bool selected) { return new SolidBrush(GetColor(c, selected)); }
        protected Pen GetPen(Color c, bool selected) { return new Pen(GetColor(c, selected)); }

        /// <summary>
        /// Makes a shallow copy; the base fields are floats and a string, and subclasses add
        /// colours, sizes, enums and a mesh name string.
        /// </summary>
        public object Clone() { return MemberwiseClone(); }
    }

    /// <summary>Defines the player's start position.</summary>
    public class LevelObjectStart : LevelObject
    {
        /// <summary>
        /// The start position is named "Player", and it reports Deletable false, so the editor
        /// keeps it in the level.
        /// </summary>
        public LevelObjectStart() { name = "Player"; }

        private static readonly float Radius = 10;
        /// <summary>
        /// A square of side 2 * Radius centred on the position; it is used both for drawing and for
        /// the base hit test.
        /// </summary>
        public override RectangleF BoundingBox { get { return new RectangleF(x - Radius, y - Radius, 2 * Radius, 2 * Radius); } }
        public override bool Deletable { get { return false; } }
        public override bool IsStatic { get { return false; } }

        public override void Draw(Graphics g, bool selected, bool wireframe)
        {
            // Draws five spokes 72 degrees apart. The angle is measured from straight up because y
            // is subtracted by the cosine term: index 0 gives (x, y - Radius).
            Pen p = GetPen(Color.YellowGreen, selected);
            for (int idx = 0; idx < 5; idx++)
            {
                float angle = (float)(idx * 2.0f * Math.PI / 5);
                g.DrawLine(p, x, y, x + Radius * (float)Math.Sin(angle), y - Radius * (float)Math.Cos(angle));
            }
            // The pen is disposed by hand, so an exception from DrawLine would leave it undisposed
            // until collected.
            p.Dispose();
            using (Brush b = GetBrush(Color.Yellow, selected)) g.FillRectangle(b, x - 1, y - 2, 3, 3);
        }

        public override void Load(XmlElement elem)
        {
            base.Load(elem);
        }
        public override void Save(XmlElement elem)
        {
            base.Save(elem);
        }
        public override void Export(JavaBinaryWriter fout)
        {
            base.Export(fout);
        }
    }

    /// <summary>Defines the player's goal.</summary>
    public class LevelObjectEnd : LevelObject
    {
        /// <summary>
        /// The goal is named "Goal"; unlike the start, it keeps the base IsStatic of true.
        /// </summary>
        public LevelObjectEnd() { name = "Goal"; }

        private static readonly float Radius = 10;
        public override RectangleF BoundingBox { get { return new RectangleF(x - Radius, y - Radius, 2 * Radius, 2 * Radius); } }
        public override bool Deletable { get { return false; } }

        public override void Draw(Graphics g, bool selected, bool wireframe)
        {
            Pen p = GetPen(Color.YellowGreen, selected);
            // The thick pen draws the cross. The outline or fill uses separate Yellow objects that
            // are disposed by their using blocks.
            p.Width = 3;

            RectangleF bb = BoundingBox;
            if (wireframe) using (Pen edge = GetPen(Color.Yellow, selected)) g.DrawRectangle(edge, bb.Left, bb.Top, bb.Width, bb.Height);
            else using (Brush fill = GetBrush(Color.Yellow, selected)) g.FillRectangle(fill, bb.Left, bb.Top, bb.Width, bb.Height);
            // A vertical and a horizontal line through the centre of the bounding box form a plus
            // sign over the square.
            g.DrawLine(p, bb.X + bb.Width / 2, bb.Y, bb.X + bb.Width / 2, bb.Y + bb.Height);
            g.DrawLine(p, bb.X, bb.Y + bb.Height / 2, bb.X + bb.Width, bb.Y + bb.Height / 2);
            p.Dispose();
        }

        public override void Load(XmlElement elem)
        {
            base.Load(elem);
        }
        public override void Save(XmlElement elem)
        {
            base.Save(elem);
        }
        public override void Export(JavaBinaryWriter fout)
        {
            base.Export(fout);
        }
    }

    /// <summary>Defines a rectangular object, which may be rotated.</summary>
    public class LevelObjectRectangle : LevelObject
    {
        public Color Color1 { get { return color1; } set { color1 = value; } }
        public SizeF Size { get { return size; } set { size = value; } }
        public float Angle { get { return angle; } set { angle = value; } }
        public ObjectSpecialMode Mode { get { return mode; } set { mode = value; } }

        [Category("Bumper")]
        public float BumpPower { get { return bump_power; } set { bump_power = value; } }

        public Color color1 = Color.White;

        public SizeF size = new SizeF(50, 50);
        public float angle = 0.0f;

        public ObjectSpecialMode mode = ObjectSpecialMode.Normal;
        public float bump_power = 10.0f;

        /// <summary>
        /// Takes the min and max of the four rotated corners, giving an axis-aligned box. For
        /// example, a 50x50 square at 45 degrees has corners 25*sqrt(2), about 35.36, from the
        /// centre, so the box is about 70.7 wide.
        /// </summary>
        [Browsable(false)] public override RectangleF BoundingBox
        {
            get
            {
                float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
                // The first corner seeds both min and max; without it, the zero starting values
                // would wrongly pull the box toward the origin.
                bool first = true;
                foreach (PointF pt in Points)
                {
                    if (first)
                    {
                        x1 = x2 = pt.X;
                        y1 = y2 = pt.Y;
                        first = false;
                    }
                    else
                    {
                        x1 = Math.Min(x1, pt.X);
                        y1 = Math.Min(y1, pt.Y);
                        x2 = Math.Max(x2, pt.X);
                        y2 = Math.Max(y2, pt.Y);
                    }
                }

                return new RectangleF(x1, y1, x2 - x1, y2 - y1);
            }
        }

        /// <summary>Gets the corner points of this object as seen on screen, in drawing order.</summary>
        private PointF[] Points
        {
            get
            {
                PointF[] ret = new PointF[4];
                // The corners are in GetPoint's index order, so consecutive entries are adjacent
                // edges and entries 0/2 and 1/3 are opposite.
                for(int i = 0; i < 4; i++) ret[i] = GetPoint(i);
                return ret;
            }
        }

        public override void Draw(Graphics g, bool selected, bool wireframe)
        {
            PointF[] p = Points;
			if (wireframe)
            {
                Pen pen = GetPen(color1, selected);
                g.DrawPolygon(pen, p);
                // When selected in wireframe, both diagonals are drawn across the polygon, joining
                // opposite corners.
                if (selected)
                {
                    g.DrawLine(pen, p[0], p[2]);
                    g.DrawLine(pen, p[1], p[3]);
                }
                pen.Dispose();
            }
			else using (Brush brush = GetBrush(color1, selected)) g.FillPolygon(brush, p);
        }

        public override bool IsPointOnObject(PointF pt)
        {
            // The axis-aligned box is a cheap early reject before the exact test in the
            // rectangle's own rotated frame.
            if (!base.IsPointOnObject(pt)) return false;

            float hx = size.Width/2;
            float hy = size.Height/2;

            // The offset from the centre is projected onto each rotated local axis and compared
            // with that axis's half extent. For example, a 50x50 rectangle at angle 0 and a point
            // 30 to the right projects to 30 on x, which exceeds 25, so the point misses.
            PointF pt2 = PointF.Subtract(pt, new SizeF(X, Y));
            for (int i = 0; i < 2; i++ )
            {
                //i==0 -> project on x axis, i == 1 -> project on y axis
                PointF ax = GetAxis(i == 0);

                //ax is a unit vector, therefore a simple dot product does our projection
                float proj = pt2.X * ax.X + pt2.Y * ax.Y;
                float limit = (i == 0) ? hx : hy;
                // The comparisons are strict, so points exactly on an edge count as inside.
                if (proj > limit) return false;
                if (proj < -limit) return false;
            }

            return true;
        }

        public override void Load(XmlElement elem)
        {
            base.Load(elem);
            // The colour is stored as the signed ARGB integer from Color.ToArgb and rebuilt with
            // Color.FromArgb.
            color1 = Color.FromArgb(TextUtil.GetInt(elem["color1"], "value", color1.ToArgb()));
            size.Width = TextUtil.GetFloat(elem["size"], "x", size.Width);
            size.Height = TextUtil.GetFloat(elem["size"], "y", size.Height);
            angle = TextUtil.GetFloat(elem["angle"], "value", angle);
            mode = TextUtil.GetEnum<ObjectSpecialMode>(elem["mode"], "value", mode);
            bump_power = TextUtil.GetFloat(elem["bump_power"], "value", bump_power);
        }
        public override void Save(XmlElement elem)
        {
            base.Save(elem);
            TextUtil.AddStringElement(elem, "color1", "value", "" + color1.ToArgb());
            TextUtil.AddStringElement(elem, "size", "x", "" + size.Width);
            TextUtil.AddStringElement(elem, "size", "y", "" + size.Height);
            TextUtil.AddStringElement(elem, "angle", "value", "" + angle);
            TextUtil.AddStringElement(elem, "mode", "value", "" + mode);
            TextUtil.AddStringElement(elem, "bump_power", "value", "" + bump_power);
        }

        public override void Export(JavaBinaryWriter fout)
        {
            base.Export(fout);

            // After the base record come: mode as a byte, bump power, ARGB colour, a rotation flag
            // byte, the four corners, the two unit axes and the half width and height.
            fout.Write((byte)mode);

            fout.WriteFixedScaled(bump_power);
            fout.Write(color1.ToArgb());

            // C#'s % keeps the sign, so 720 and -360 both give 0 and mark the rectangle unrotated,
            // while 370 gives 10 and sets the flag.
            bool transform = Math.Abs(angle % 360.0f) > 0.0001f; //make sure angle isn't just a multiple of 360!

            fout.Write((byte)((transform) ? 1 : 0));

            // Corners are written already rotated into level coordinates, so the reader needs no
            // trigonometry for them.
            foreach (PointF pt in Points)
            {
                fout.WriteFixedScaled(pt.X);
                fout.WriteFixedScaled(pt.Y);
            }

            PointF axis_x = GetAxis(true);
            // Axis components are unit-length directions and use WriteFixed, while positions and
            // lengths use WriteFixedScaled.
            fout.WriteFixed(axis_x.X);
            fout.WriteFixed(axis_x.Y);

            PointF axis_y = GetAxis(false);
            fout.WriteFixed(axis_y.X);
            fout.WriteFixed(axis_y.Y);

            fout.WriteFixedScaled(size.Width / 2);
            fout.WriteFixedScaled(size.Height / 2);
        }

        /// <summary>Gets one of the four points of our rectangle; idx selects the point (0-3, clockwise from the top left).</summary>
        //http://en.wikipedia.org/wiki/Rotation_matrix
        private PointF GetPoint(int idx)
        {
            // Each corner starts as a half-extent offset from the centre. It is rotated by the
            // standard 2D rotation matrix after converting degrees to radians, then moved to the
            // position. For example, hx=25, hy=10 at 90 degrees maps corner 0 from (-25,-10) to
            // (10,-25) relative to the centre.
            float hx = size.Width / 2;
            float hy = size.Height / 2;

            float pt_x;
            float pt_y;

            switch (idx)
            {
                case 0: pt_x = -hx; pt_y = -hy; break;
                case 1: pt_x = +hx; pt_y = -hy; break;
                case 2: pt_x = +hx; pt_y = +hy; break;
                case 3: pt_x = -hx; pt_y = +hy; break;
                // Only indices 0 to 3 are valid; Points is the only caller and passes exactly
                // those.
                default: throw new Exception("Invalid index!");
            }

            double rad_ang = Math.PI * angle / 180;
            float ca = (float)Math.Cos(rad_ang);
            float sa = (float)Math.Sin(rad_ang);

            return new PointF(X + (pt_x * ca - pt_y * sa), 
                              Y + (pt_x * sa + pt_y * ca));
        }

        /// <summary>Returns an axis by rotating the identity vector on the x-axis (true) or y-axis (false).</summary>
        private PointF GetAxis(bool is_x_axis)
        {
            // Rotates (1,0) or (0,1) by the object's angle, giving (cos, sin) for x or (-sin, cos)
            // for y. These are the matrix columns that GetPoint applies.
            double rad_ang = Math.PI * angle / 180;
            float ca = (float)Math.Cos(rad_ang);
            float sa = (float)Math.Sin(rad_ang);

            float pt_x = 0;
            float pt_y = 0;

            if (is_x_axis) pt_x = 1;
            else pt_y = 1;

            return new PointF(pt_x * ca - pt_y * sa,
                              pt_x * sa + pt_y * ca);
        }
    }

    /// <summary>Defines an circular object.</summary>
    public class LevelObjectSphere : LevelObject
    {
        public Color Color1 { get { return color1; } set { color1 = value; } }
        public float Radius { get { return radius; } set { radius = value; } }
        public ObjectSpecialMode Mode { get { return mode; } set { mode = value; } }

        [Category("Bumper")]
        public float BumpPower { get { return bump_power; } set { bump_power = value; } }

        public Color color1 = Color.White;

        public float radius = 50;
        public ObjectSpecialMode mode = ObjectSpecialMode.Normal;
        public float bump_power = 10.0f;

        /// <summary>
        /// A square of side twice the radius around the centre; it is the quick reject for
        /// IsPointOnObject.
        /// </summary>
        [Browsable(false)] public override RectangleF BoundingBox { get { return new RectangleF(x - radius, y - radius, radius * 2, radius * 2); } }

        public override void Draw(Graphics g, bool selected, bool wireframe)
        {
            if (wireframe) 
            {
                Pen pen = GetPen(color1, selected);

                g.DrawEllipse(pen, x - radius, y - radius, radius * 2, radius * 2);
                if (selected)
                {
                    g.DrawLine(pen, x - radius, y, x + radius, y);
                    g.DrawLine(pen, x, y - radius, x, y + radius);
                }
                pen.Dispose();
            }
            else using (Brush brush = GetBrush(color1, selected)) g.FillEllipse(brush, x - radius, y - radius, radius * 2, radius * 2);
        }

        public override bool IsPointOnObject(PointF pt)
        {
            if (!base.IsPointOnObject(pt)) return false;

            float dx = pt.X - X;
            float dy = pt.Y - Y;
            float l = (float)Math.Sqrt(dx * dx + dy * dy);

            // The test uses Euclidean distance from the centre and includes the boundary, so a
            // point exactly radius away counts as on the sphere.
            return l <= radius;
        }

        public override void Load(XmlElement elem)
        {
            base.Load(elem);
            color1 = Color.FromArgb(TextUtil.GetInt(elem["color1"], "value", color1.ToArgb()));
            radius = TextUtil.GetFloat(elem["radius"], "value", radius);
            mode = TextUtil.GetEnum<ObjectSpecialMode>(elem["mode"], "value", mode);
            bump_power = TextUtil.GetFloat(elem["bump_power"], "value", bump_power);
        }
        public override void Save(XmlElement elem)
        {
            base.Save(elem);
            TextUtil.AddStringElement(elem, "color1", "value", "" + color1.ToArgb());
            TextUtil.AddStringElement(elem, "radius", "value", "" + radius);
            TextUtil.AddStringElement(elem, "mode", "value", "" + mode);
            TextUtil.AddStringElement(elem, "bump_power", "value", "" + bump_power);
        }
        public override void Export(JavaBinaryWriter fout)
        {
            base.Export(fout);

            // After the base record come: mode byte, bump power, ARGB colour and radius; unlike
            // the rectangle, there is no rotation data.
            fout.Write((byte)mode);

            fout.WriteFixedScaled(bump_power);
            fout.Write(color1.ToArgb());

            fout.WriteFixedScaled(radius);
        }
    }

    /// <summary>Defines an mesh-based object.</summary>
    public class LevelObjectMesh : LevelObject
    {
        public float Scale { get { return scale; } set { scale = value; } }
        public float Angle { get { return angle; } set { angle = value; } }
        
        [Editor(typeof(MeshDesignEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Mesh { get { return mesh; } set { mesh = value; } }

        public float scale = 1;
        public float angle = 0;
        public string mesh = "";

        [Browsable(false)] public Mesh MeshObj
        {
            get
            {
                Mesh m;
                // Looks the name up in the shared global mesh table; an unknown name yields null
                // rather than throwing, and callers fall back to a placeholder.
                if (!Meshes.global_meshes.meshes.TryGetValue(mesh, out m))
                    return null;

                return m;
            }
        }

        [Browsable(false)] public override RectangleF BoundingBox 
        {
            get
            {
                Mesh m = MeshObj;
                // Without a mesh, a 10x10 box around the position matches the red placeholder that
                // Draw paints.
                if (m == null) return new RectangleF(X-5, Y-5, 10, 10);

                // The mesh returns its box relative to its own origin at the given scale and
                // angle, and Offset moves it to the object's position.
                RectangleF bb = m.GetBoundingBox(scale, angle);
                bb.Offset(X, Y);
                return bb;
            }
        }

        public override void Draw(Graphics g, bool selected, bool wireframe)
        {
            Mesh m = MeshObj;
            if (m == null)
            {
                g.FillRectangle(Brushes.Red, X-5, Y-5, 10, 10);
                return;
            }

            m.Draw(g, X, Y, scale, angle, wireframe);
        }

        public override void Load(XmlElement elem)
        {
            base.Load(elem);
            scale = TextUtil.GetFloat(elem["scale"], "value", scale);
            angle = TextUtil.GetFloat(elem["angle"], "value", angle);
            mesh = TextUtil.GetString(elem["mesh"], "value", mesh);
        }
        public override void Save(XmlElement elem)
        {
            base.Save(elem);
            TextUtil.AddStringElement(elem, "scale", "value", "" + scale);
            TextUtil.AddStringElement(elem, "angle", "value", "" + angle);
            TextUtil.AddStringElement(elem, "mesh", "value", mesh);
        }
        public override void Export(JavaBinaryWriter fout)
        {
            base.Export(fout);
            fout.WriteFixed(scale);

            //convert from degress to radians
            double angle_rad = Math.PI * angle / 180;

            fout.WriteFixed((float)angle_rad);
            fout.Write(TextUtil.GetStringId(mesh));
        }
    }
}
