using System.Collections.Generic;

namespace StarifficEditor
{
    /// <summary>What DoExportForm exports: the level files' folder and their names, in export order.</summary>
    public class ExportOptions
    {
        public string LevelPath;
        public List<string> levels = new List<string>();
    }
}
