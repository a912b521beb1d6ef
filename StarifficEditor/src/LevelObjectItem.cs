/*
 * Defines a small pickup item placed in a level: either a gravity-direction changer or a
 * collectible. It uses a fixed 20x20 bounding box around its position. Draw shows an arrow for
 * gravity items and a "C" disc for collectibles. Load and Save keep both enums as their names in
 * XML, while Export appends them as bytes after the base record, so their numeric values must stay
 * stable.
 */
using System;
using System.Drawing.Drawing2D;

namespace StarifficEditor
{
    public class LevelObjectItem : LevelObject
    {
        // WARNING: FOLLOW C++'S ItemType, Item::ITEM_TYPE
        public enum ItemTypeEnum
        {
            /// <summary>
            /// Exported with a byte cast, so these numeric values are what the binary record
            /// carries.
            /// </summary>
            GravityDir = 0,
            Collectible = 1,
        }

        public ItemTypeEnum ItemType
        {
            get { return item_type; }
            set { item_type = value; }
        }
        public ItemTypeEnum item_type = ItemTypeEnum.GravityDir;

        // WARNING: FOLLOW C++'S ItemType, Item::DIR
        public enum DirEnum
        {
            /// <summary>
            /// The order matters beyond export: Draw multiplies the value by 90 degrees, so Right,
            /// Down, Left and Up map to 0, 90, 180 and 270 degrees in screen coordinates, where
            /// positive y points down.
            /// </summary>
            Right = 0,
            Down = 1,
            Left = 2,
            Up = 3,
        }
        [System.ComponentModel.Category("Gravity direction")]
        public DirEnum GravityDir
        {
            get { return gravity_dir; }
            set { gravity_dir = value; }
        }
        public DirEnum gravity_dir = DirEnum.Down;

        static readonly float Radius = 10;
        public LevelObjectItem()
        {
        }

        public override System.Drawing.RectangleF BoundingBox
        {
            get { return new System.Drawing.RectangleF(x - Radius, y - Radius, 2 * Radius, 2 * Radius); }
        }

        public override void Draw(System.Drawing.Graphics g, bool selected, bool wireframe)
        {
            System.Drawing.RectangleF bounds = BoundingBox;
            if (item_type == ItemTypeEnum.GravityDir)
            {
                // Worked example: Down (1) gives cos(pi/2)=0 and sin(pi/2)=1, so the arrow points
                // toward increasing y, which is down on screen.
                float dx = (float)Math.Cos((double)gravity_dir * Math.PI / 2.0);
                float dy = (float)Math.Sin((double)gravity_dir * Math.PI / 2.0);
                // (dxp, dyp) is the direction rotated 90 degrees, used to spread the triangle's
                // base.
                float dxp = -dy;
                float dyp = dx;
                System.Drawing.PointF[] tri = new System.Drawing.PointF[3];
                // The tip sits 6 units ahead of the centre, and the base corners sit 6 units
                // behind and 4 units to either side.
                tri[0] = new System.Drawing.PointF(X + dx * 6, Y + dy * 6);
                tri[1] = new System.Drawing.PointF(X - dx * 6 + dxp * 4, Y - dy * 6 + dyp * 4);
                tri[2] = new System.Drawing.PointF(X - dx * 6 - dxp * 4, Y - dy * 6 - dyp * 4);
                System.Drawing.Pen pen = GetPen(System.Drawing.Color.LightBlue, selected);
                g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
                if (wireframe)
                    g.DrawPolygon(pen, tri);
                else
                    using (System.Drawing.Brush brush = GetBrush(System.Drawing.Color.LightBlue, selected)) g.FillPolygon(brush, tri);
                pen.Dispose();
            }
            // Gravity and collectible branches are separate checks, so an item type with neither
            // value draws nothing.
            if (item_type == ItemTypeEnum.Collectible)
            {
                // The font is disposed by hand after drawing; the letter is placed at the top-left
                // of the bounds rather than centred.
                System.Drawing.Font f = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10);
                using (System.Drawing.Brush brush = GetBrush(System.Drawing.Color.LightGoldenrodYellow, selected)) g.FillEllipse(brush, bounds);
                g.DrawString("C", f, System.Drawing.Brushes.Black, new System.Drawing.PointF(bounds.X, bounds.Y));
                f.Dispose();
            }
        }
       
        #region import-export

        public override void Load(System.Xml.XmlElement elem)
        {
            base.Load(elem);
            // The generic enum type is inferred from the fallback argument, so the current value
            // is both the type and the fallback.
            item_type = TextUtil.GetEnum(elem["item_type"], "value", item_type);
            gravity_dir = TextUtil.GetEnum(elem["gravity_dir"], "value", gravity_dir);
        }
        public override void Save(System.Xml.XmlElement elem)
        {
            base.Save(elem);
            TextUtil.AddStringElement(elem, "item_type", "value", "" + item_type);
            TextUtil.AddStringElement(elem, "gravity_dir", "value", "" + gravity_dir);
        }
        public override void Export(JavaBinaryWriter fout)
        {
            base.Export(fout);
            // Type comes before direction, and the direction byte is written even for
            // collectibles.
            fout.Write((byte)item_type);
            fout.Write((byte)gravity_dir);
        }

        #endregion
    }
}
