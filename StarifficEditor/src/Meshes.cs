/*
 * Holds the meshes loaded from the .obj files of one folder, keyed by mesh name, and turns them
 * into one binary block for export. The constructor and Refresh fill the dictionary. MeshList
 * gives a name-sorted copy, and Export writes that copy re-sorted by Id behind a count prefix.
 * global_meshes is a shared instance built with an empty path, so it starts with no meshes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace StarifficEditor
{
    public class Meshes
    {
        private string m_path;
        public Dictionary<string, Mesh> meshes;
        public static Meshes global_meshes = new Meshes("");

        public Mesh[] MeshList
        {
            get
            {
                // Builds a new array on each call, so callers may re-sort it without touching the
                // dictionary.
                Mesh[] list = new List<Mesh>(meshes.Values).ToArray();
                Array.Sort(list, delegate(Mesh m1, Mesh m2) { return string.Compare(m1.name, m2.name); });
                return list;
            }
        }

        public Meshes(string path)
        {
            m_path = path;
            meshes = new Dictionary<string, Mesh>();
            Refresh();
        }

        public void Refresh()
        {
            meshes.Clear();
            // An empty path means no folder to read: the set stays empty, as it does for
            // global_meshes.
            if (m_path == "")
                return;

            // Errors listing the folder are swallowed, leaving the set empty.
            try
            {
                string[] files = Directory.GetFiles(m_path, "*.obj");
                foreach (string filename in files)
                {
                    try
                    {
                        Mesh m = new Mesh(filename);
                        // Meshes are keyed by name, so a later file giving the same name replaces
                        // the earlier mesh.
                        meshes[m.name] = m;
                    }
                    catch (Exception excp)
                    {
                        // One unreadable mesh is logged and skipped, and the remaining files still
                        // load.
                        Console.WriteLine("Error reading mesh '" + filename + "': " + excp);
                    }
                }
            }
            catch (Exception) { }
        }

        public byte[] Export()
        {
            byte[] bytes;

            using (MemoryStream mem = new MemoryStream())
            {
                JavaBinaryWriter fout = new JavaBinaryWriter(mem);
                fout.FixedNumberScale = 0.1;

                Mesh[] ms = MeshList;
                // Output order is by Id ascending, not by the name order MeshList returns.
                Array.Sort(ms, delegate(Mesh m1, Mesh m2)
                    {
                        int i1 = m1.Id;
                        int i2 = m2.Id;
                        return (i1 < i2) ? (-1) : ((i1 > i2) ? 1 : 0);
                    }
                );

                // The layout is an Int16 mesh count, then each mesh in turn as written by
                // Mesh.Export.
                fout.Write((Int16)ms.Length);
                foreach (Mesh m in ms)
                    m.Export(fout);

                fout.Flush();
                bytes = mem.ToArray();
            }

            return bytes;
        }

        public bool Export(string filename)
        {
            // Serialising happens outside the try, so false means only that opening or writing the
            // file failed. Errors from Export() propagate to the caller.
            byte[] bytes = Export();

            try { using (FileStream output = new FileStream(filename, FileMode.Create, FileAccess.Write)) { output.Write(bytes, 0, bytes.Length); } }
            catch (Exception) { return false; }

            return true;
        }
    }
}
