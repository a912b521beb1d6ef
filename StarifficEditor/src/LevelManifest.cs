/*
 * Collects the levels for export with their resource names and writes them as one binary manifest
 * through JavaBinaryWriter: an id hashed from the joined names, the level count, then each level's
 * name, resource name and bronze, silver and gold times. AddLevel is called once per level, in
 * export order, before Export. It appends to both lists, so entry i of each list belongs to the
 * same level.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace StarifficEditor
{
    /// <summary>The list of exported levels, as the game's Manifest reads it.</summary>
    public class LevelManifest
    {
        private List<Level> m_levels = new List<Level>();
        private List<string> m_res_names = new List<string>();

        public void AddLevel(Level level, string res_name)
        {
            m_levels.Add(level);
            m_res_names.Add(res_name);
        }

        public bool Export(string path)
        {
            // Any failure while creating or writing the file gives false. FileMode.Create has
            // already emptied or created the file by then, so a failed export can leave a partial
            // file.
            try
            {
                using (FileStream output = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    JavaBinaryWriter fout = new JavaBinaryWriter(output);
                    // The id follows the list, so the game drops scores kept for another list.
                    string joined = "";
                    for (int i = 0; i < m_levels.Count; i++)
                        joined += m_levels[i].Name + "\n" + m_res_names[i] + "\n";
                    fout.Write(TextUtil.GetStringId(joined));
                    // The count is cast to 16 bits, so more than 32767 levels would wrap.
                    fout.Write((Int16)m_levels.Count);
                    for (int i = 0; i < m_levels.Count; i++)
                    {
                        fout.WriteUTF(m_levels[i].Name);
                        fout.WriteUTF(m_res_names[i]);
                        fout.WriteFixed(m_levels[i].TimeBronze);
                        fout.WriteFixed(m_levels[i].TimeSilver);
                        fout.WriteFixed(m_levels[i].TimeGold);
                    }
                    fout.Flush();
                }
            }
            catch (Exception) { return false; }
            return true;
        }
    }
}
