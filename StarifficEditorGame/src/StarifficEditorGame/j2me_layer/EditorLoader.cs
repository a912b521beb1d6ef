/*
 * Opens resources from one fixed folder on disk, using only the file-name part of the requested
 * name and returning null if the file cannot be opened.
 */
using System;

using java.io;

namespace StarifficEditorGame.j2me_layer
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;StarifficEditorGame/DataLoader;")]
    public class EditorLoader : DataLoader
    {
        string m_path;

        public EditorLoader(string path)
        {
            m_path = path;
        }

        public virtual java.io.InputStream getResourceAsStream(string name)
        {
            // Any directory part of the name is dropped, e.g. "/m.mid" opens m.mid inside m_path.
            string s = System.IO.Path.Combine(m_path, System.IO.Path.GetFileName(name));

            try
            {
                return new java.io.FileInputStream(s);
            }
            catch (System.Exception e)
            {
                return null;
            }
        }
    }
}
