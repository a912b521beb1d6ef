/*
 * Checks the level editor's file handling: a level saved as XML and loaded back, the binary level,
 * mesh and manifest exports read field by field with a Java-style DataInputStream, point picking
 * on turned shapes, object types, and the fallbacks of the XML read helpers. Each export check
 * reads the expected byte layout in order, so a changed field order or width in an exporter shows
 * up as a wrong value or a misaligned read. Fixed-point ints are checked through AssertFixed,
 * which treats 65536 as one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using StarifficEditor;
using Xunit;
using static StarifficTests.Fixtures;

namespace StarifficTests
{
    public class EditorTests
    {
        static java.io.DataInputStream Reader(byte[] bytes)
        {
            // The runtime accepts the cast through Array, so the editor's byte[] can be read as
            // the sbyte[] the stream takes.
            return new java.io.DataInputStream(new java.io.ByteArrayInputStream((sbyte[])(Array)bytes));
        }

        /// <summary>
        /// Compares a 16.16 fixed-point int with a float to within 0.001; for example, 30 is
        /// written as 1966080.
        /// </summary>
        static void AssertFixed(float expected, int actual)
        {
            Assert.InRange(actual / 65536f, expected - 0.001f, expected + 0.001f);
        }

        /// <summary>
        /// Colors are compared by ARGB value because System.Drawing.Color equality also weighs how
        /// a color was made: Color.Red does not equal FromArgb of its own ARGB.
        /// </summary>
        static object Shown(object value) { return value is Color ? (object)((Color)value).ToArgb() : value; }

        [Fact]
        public void LevelSavedAndLoadedKeepsEveryShownProperty()
        {
            string dir = TempDir();
            // Meshes.global_meshes is static and is set here from the written folder, which holds
            // the "star" mesh that the mesh object names.
            Meshes.global_meshes = new Meshes(WriteMeshes(dir));
            LevelObjectRectangle rect = Floor(ObjectSpecialMode.Bumper);
            rect.Angle = 30; rect.Color1 = Color.FromArgb(255, 10, 20, 30); rect.BumpPower = 2.5f;
            LevelObjectSphere sphere = new LevelObjectSphere();
            sphere.Radius = 12.5f; sphere.Mode = ObjectSpecialMode.Death; sphere.Name = "ball";
            LevelObjectMesh mesh = new LevelObjectMesh();
            mesh.Mesh = "star"; mesh.Scale = 2; mesh.Angle = 45;
            // The goal sits at (300, 20). The rectangle, sphere, mesh and gravity item follow the
            // start and goal, so the level holds six objects.
            Level level = MakeLevel(300, 20, rect, sphere, mesh,
                Item(LevelObjectItem.ItemTypeEnum.GravityDir, 5, 6, LevelObjectItem.DirEnum.Up));
            level.Name = "Test level"; level.TimeGold = 12.5f;

            string path = Path.Combine(dir, "level.xml");
            Assert.True(level.Save(path));
            Level loaded = new Level();
            Assert.True(loaded.Load(path));

            Assert.Equal("Test level", loaded.Name);
            Assert.Equal(12.5f, loaded.TimeGold);
            // Objects must come back in the same order and with the same types. Every browsable
            // property, the set the property grid shows, must then match, with colors compared by
            // ARGB.
            Assert.Equal(level.objects.Count, loaded.objects.Count);
            for (int i = 0; i < level.objects.Count; i++)
            {
                Assert.Equal(level.objects[i].GetType(), loaded.objects[i].GetType());
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(level.objects[i]))
                    if (p.IsBrowsable)
                        Assert.Equal(Shown(p.GetValue(level.objects[i])), Shown(p.GetValue(loaded.objects[i])));
            }
            // Loading a file that does not exist returns false rather than throwing.
            Assert.False(new Level().Load(Path.Combine(dir, "missing.xml")));
        }

        [Fact]
        public void LevelExportIsTheLevelFileWithATurnedRectangle()
        {
            LevelObjectRectangle rect = new LevelObjectRectangle();
            rect.X = 100; rect.Y = 50; rect.Size = new SizeF(40, 20); rect.Angle = 90;
            rect.Mode = ObjectSpecialMode.Bumper; rect.BumpPower = 3; rect.Color1 = Color.Red;
            Level level = MakeLevel(300, 20, rect);
            level.TimeBronze = 30; level.TimeSilver = 20; level.TimeGold = 10;

            // The layout is three medal times, the object count, then a type byte and fields for
            // each object. The start, the end and the rectangle make the count 3.
            java.io.DataInputStream r = Reader(level.Export());
            AssertFixed(30, r.readInt()); AssertFixed(20, r.readInt()); AssertFixed(10, r.readInt());
            Assert.Equal(3, r.readShort());
            Assert.Equal(0, r.readByte());                                         // start: box, x, y
            // The start at (0, 0) writes a 20 by 20 box from (-10, -10), then its position.
            AssertFixed(-10, r.readInt()); AssertFixed(-10, r.readInt()); AssertFixed(20, r.readInt()); AssertFixed(20, r.readInt());
            AssertFixed(0, r.readInt()); AssertFixed(0, r.readInt());
            Assert.Equal(1, r.readByte());                                         // end
            // The end's six ints, its box and position for a goal at (300, 20), are skipped.
            for (int i = 0; i < 6; i++) r.readInt();
            Assert.Equal(2, r.readByte());                                         // rectangle
            // The 40 by 20 size turned 90 degrees about (100, 50) gives a box from (90, 30) that
            // is 20 wide and 40 high; the centre follows.
            AssertFixed(90, r.readInt()); AssertFixed(30, r.readInt()); AssertFixed(20, r.readInt()); AssertFixed(40, r.readInt());
            AssertFixed(100, r.readInt()); AssertFixed(50, r.readInt());
            Assert.Equal(2, r.readByte());                                         // mode: bumper
            AssertFixed(3, r.readInt());
            Assert.Equal(Color.Red.ToArgb(), r.readInt());
            Assert.True(r.readBoolean());                                          // rotated
            // Each corner is the centre plus or minus the half sizes along the turned axes. With x
            // axis (0, 1) and y axis (-1, 0), the centre (100, 50) minus 20 along x and minus 10
            // along y gives (110, 30), and the others follow round the rectangle.
            float[] corners = { 110, 30, 110, 70, 90, 70, 90, 30 };
            foreach (float c in corners) AssertFixed(c, r.readInt());
            AssertFixed(0, r.readInt()); AssertFixed(1, r.readInt());              // axis x
            AssertFixed(-1, r.readInt()); AssertFixed(0, r.readInt());             // axis y
            AssertFixed(20, r.readInt()); AssertFixed(10, r.readInt());            // half sizes
            // Reading past the last field throws, so nothing trails the rectangle.
            Assert.Throws<java.io.IOException>(() => r.readByte());
        }

        [Fact]
        public void ObjFileBecomesTheMeshRecord()
        {
            // Two OBJ files are written, so the record count is 2.
            Meshes meshes = new Meshes(WriteMeshes(TempDir()));
            java.io.DataInputStream r = Reader(meshes.Export());
            Assert.Equal(2, r.readShort());
            // Sorted by id; read until the star's record.
            for (int m = 0; m < 2; m++)
            {
                int id = r.readInt();
                string name = r.readUTF();
                // Each record's id is the name's string id, which the last line checks against
                // Java's hashCode for "star".
                Assert.Equal(TextUtil.GetStringId(name), id);
                // There are four vertices. The first, OBJ (-10, -10), comes out as (-1, 1) after
                // the 0.1 scale and the y turn.
                Assert.Equal(4, r.readShort());
                // OBJ units times 0.1, y turned to point down.
                AssertFixed(-1, r.readInt()); AssertFixed(1, r.readInt());
                for (int i = 0; i < 6; i++) r.readInt();
                Assert.Equal(2, r.readShort());                                    // the quad, as two triangles
                // Each triangle carries its material's Kd color: 1 1 0 gives yellow, and 0 0 0.5
                // gives blue 128 on the 0 to 255 scale.
                Assert.Equal(name == "star" ? Color.FromArgb(255, 255, 255, 0).ToArgb() : Color.FromArgb(255, 0, 0, 128).ToArgb(), r.readInt());
                // The quad 1 2 3 4 splits into a fan around its first vertex with 0-based indices,
                // (0, 1, 2) and (0, 2, 3). The star's texture indices after the slashes leave the
                // vertex indices unchanged.
                Assert.Equal(new short[] { 0, 1, 2 }, new[] { r.readShort(), r.readShort(), r.readShort() });
                // The second triangle's color is skipped.
                r.readInt();
                Assert.Equal(new short[] { 0, 2, 3 }, new[] { r.readShort(), r.readShort(), r.readShort() });
            }
            Assert.Equal(3540562, TextUtil.GetStringId("star"));   // Java's "star".hashCode()
        }

        [Fact]
        public void ManifestListsTheLevelsAndItsIdFollowsTheList()
        {
            string dir = TempDir();
            Level a = new Level(); a.Name = "One"; a.TimeBronze = 9;
            Level b = new Level(); b.Name = "Two";
            LevelManifest manifest = new LevelManifest();
            manifest.AddLevel(a, "/1");
            manifest.AddLevel(b, "/2");
            Assert.True(manifest.Export(Path.Combine(dir, "mft")));

            java.io.DataInputStream r = Reader(File.ReadAllBytes(Path.Combine(dir, "mft")));
            // The id comes first and is later compared with the id of a manifest holding one level
            // fewer.
            int id = r.readInt();
            Assert.Equal(2, r.readShort());
            Assert.Equal("One", r.readUTF()); Assert.Equal("/1", r.readUTF());
            // Level One's bronze is 9. Its silver and gold were never set, so 40 and 20 are a new
            // Level's values.
            AssertFixed(9, r.readInt()); AssertFixed(40, r.readInt()); AssertFixed(20, r.readInt());
            Assert.Equal("Two", r.readUTF()); Assert.Equal("/2", r.readUTF());

            LevelManifest shorter = new LevelManifest();
            shorter.AddLevel(a, "/1");
            Assert.True(shorter.Export(Path.Combine(dir, "mft")));
            // Exporting one level fewer to the same path must change the id, so the id depends on
            // the list it heads.
            Assert.NotEqual(id, Reader(File.ReadAllBytes(Path.Combine(dir, "mft"))).readInt());
        }

        [Fact]
        public void PickingAPointFollowsTheObjectsShape()
        {
            LevelObjectRectangle rect = new LevelObjectRectangle();
            rect.X = 0; rect.Y = 0; rect.Size = new SizeF(40, 10); rect.Angle = 45;
            // At 45 degrees the long axis runs along (1, 1). The point (10, 10) lies about 14.1
            // along it, inside the half length of 20.
            Assert.True(rect.IsPointOnObject(new PointF(10, 10)));     // along the turned long side
            // The point (10, -10) lies about 14.1 across the long axis, past the half width of 5.
            // It is still within the turned box's half extent of about 17.7, which is 20 cos 45
            // plus 5 sin 45.
            Assert.False(rect.IsPointOnObject(new PointF(10, -10)));   // inside the box, off the shape

            LevelObjectSphere sphere = new LevelObjectSphere();
            sphere.X = 0; sphere.Y = 0; sphere.Radius = 10;
            // The point (0, 9.5) is 9.5 from the centre, inside radius 10, while (8, 8) is about
            // 11.3 away.
            Assert.True(sphere.IsPointOnObject(new PointF(0, 9.5f)));
            Assert.False(sphere.IsPointOnObject(new PointF(8, 8)));    // the box's corner
        }

        [Fact]
        public void TypeComesFromTheClassName()
        {
            Assert.Equal(LevelObjectType.Start, new LevelObjectStart().Type);
            Assert.Equal(LevelObjectType.End, new LevelObjectEnd().Type);
            Assert.Equal(LevelObjectType.Mesh, new LevelObjectMesh().Type);
            Assert.Equal(LevelObjectType.Item, new LevelObjectItem().Type);
            Assert.False(new LevelObjectStart().Deletable);
        }

        [Fact]
        public void TextUtilFallsBackOnMissingOrBadValues()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("object");
            doc.AppendChild(root);
            // Both calls name the element "size", and the Single check shows the second call adds
            // its attribute to the same element.
            TextUtil.AddStringElement(root, "size", "x", "1.5");
            TextUtil.AddStringElement(root, "size", "y", "oops");
            TextUtil.AddStringElement(root, "mode", "value", "bumper");
            Assert.Single(root.GetElementsByTagName("size"));
            Assert.Equal(1.5f, TextUtil.GetFloat(root["size"], "x", 7));
            // A value that does not parse, like "oops", gives the default, and so does a missing
            // attribute.
            Assert.Equal(7, TextUtil.GetFloat(root["size"], "y", 7));
            Assert.Equal(7, TextUtil.GetInt(root["size"], "z", 7));
            // root["missing"] is null, so the getters must accept a null element.
            Assert.Equal("none", TextUtil.GetString(root["missing"], "value", "none"));
            // Enum parsing ignores case, so "bumper" yields Bumper, while an unparsable value
            // falls back to the default.
            Assert.Equal(ObjectSpecialMode.Bumper, TextUtil.GetEnum(root["mode"], "value", ObjectSpecialMode.Normal));
            Assert.Equal(ObjectSpecialMode.Death, TextUtil.GetEnum(root["size"], "y", ObjectSpecialMode.Death));
        }
    }
}
