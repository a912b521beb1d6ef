/*
 * Holds a level's trophy times and object list and moves them between two forms: XML that the
 * editor saves and loads, and binary bytes for the game built with JavaBinaryWriter. Load reads
 * the name and times before the objects, so a file whose objects fail to parse may still have
 * changed them, though the old object list stays. Save and Load print errors to the console and
 * return false rather than throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace StarifficEditor
{
    /// <summary>The level being edited: its name, trophy times (seconds) and objects.</summary>
    public class Level
    {
        public string Name { get { return name; } set { name = value; } }
        [Category("Trophy times")] public float TimeBronze { get { return time_bronze; } set { time_bronze = value; } }
        [Category("Trophy times")] public float TimeSilver { get { return time_silver; } set { time_silver = value; } }
        [Category("Trophy times")] public float TimeGold { get { return time_gold; } set { time_gold = value; } }

        public string name = "New level";
        public float time_bronze = 60;
        public float time_silver = 40;
        public float time_gold = 20;

        /// <summary>In drawing order; the start and the end are always there.</summary>
        public List<LevelObject> objects = new List<LevelObject>();

        public Level()
        {
            // A fresh level holds a start and then an end whose X is set to 100.
            LevelObjectEnd end = new LevelObjectEnd();
            end.X = 100;
            objects.Add(new LevelObjectStart());
            objects.Add(end);
        }

        /// <summary>Saves the level as XML: each object an element naming its Type.</summary>
        public bool Save(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("level");
                doc.AppendChild(root);
                // Numbers become text by string concatenation in the current culture, which is
                // also the culture float.TryParse uses when Load reads them back.
                TextUtil.AddStringElement(root, "name", "value", name);
                TextUtil.AddStringElement(root, "time_bronze", "value", "" + time_bronze);
                TextUtil.AddStringElement(root, "time_silver", "value", "" + time_silver);
                TextUtil.AddStringElement(root, "time_gold", "value", "" + time_gold);
                foreach (LevelObject o in objects)
                {
                    XmlElement elem = doc.CreateElement("object");
                    // The type attribute is the enum member name, such as "Item", which Load
                    // parses back case-insensitively.
                    elem.SetAttribute("type", "" + o.Type);
                    root.AppendChild(elem);
                    // The object writes its own fields as child elements under its element.
                    o.Save(elem);
                }
                doc.Save(path);
            }
            catch (Exception excp)
            {
                Console.WriteLine("Error saving level '" + path + "': " + excp);
                return false;
            }
            return true;
        }

        public bool Load(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement root = doc.DocumentElement;
                // A missing element or attribute keeps the current value, so a file with no
                // time_gold leaves gold at 20 on a fresh Level.
                name = TextUtil.GetString(root["name"], "value", name);
                time_bronze = TextUtil.GetFloat(root["time_bronze"], "value", time_bronze);
                time_silver = TextUtil.GetFloat(root["time_silver"], "value", time_silver);
                time_gold = TextUtil.GetFloat(root["time_gold"], "value", time_gold);

                List<LevelObject> loaded = new List<LevelObject>();
                // GetElementsByTagName searches every depth, so object elements nested anywhere
                // under the root are read too.
                foreach (XmlElement elem in root.GetElementsByTagName("object"))
                {
                    // The class is the type's name after "LevelObject", as LevelObject.Type reads it.
                    LevelObjectType type = (LevelObjectType)Enum.Parse(typeof(LevelObjectType), elem.GetAttribute("type"), true);
                    // Type "Item" gives the type name StarifficEditor.LevelObjectItem; GetType
                    // with true throws when no such class exists, and the catch turns that into
                    // false.
                    LevelObject o = (LevelObject)Activator.CreateInstance(Type.GetType(typeof(LevelObject).FullName + type, true));
                    o.Load(elem);
                    loaded.Add(o);
                }
                // Assigned only after every object has loaded, so a failing file never leaves a
                // half-filled list.
                objects = loaded;
            }
            catch (Exception excp)
            {
                Console.WriteLine("Error loading level '" + path + "': " + excp);
                return false;
            }
            return true;
        }

        /// <summary>The level file's bytes: trophy times, then each object's type byte and record.</summary>
        public byte[] Export()
        {
            using (MemoryStream mem = new MemoryStream())
            {
                JavaBinaryWriter fout = new JavaBinaryWriter(mem);
                // Times are plain 16.16 without FixedNumberScale, so 60 seconds becomes 3932160.
                fout.WriteFixed(time_bronze);
                fout.WriteFixed(time_silver);
                fout.WriteFixed(time_gold);
                // The count comes first so a reader knows how many type-byte-and-record entries
                // follow.
                fout.Write((Int16)objects.Count);
                foreach (LevelObject o in objects)
                {
                    // The type byte is the LevelObjectType number, such as 5 for an item, and the
                    // object's own fields follow it.
                    fout.Write((byte)o.Type);
                    o.Export(fout);
                }
                fout.Flush();
                // ToArray copies the bytes out before the using block disposes the stream.
                return mem.ToArray();
            }
        }

        public bool Export(string path)
        {
            // The bytes are built outside the try, so an exception there reaches the caller; only
            // a failed file write returns false.
            byte[] bytes = Export();
            try { File.WriteAllBytes(path, bytes); }
            catch (Exception) { return false; }
            return true;
        }
    }
}
