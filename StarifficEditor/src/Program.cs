using System;
using System.IO;
using System.Windows.Forms;

namespace StarifficEditor
{
    static class Program
    {
        /// <summary>Starts the editor on a data folder (the current folder when none is given),
        /// which holds levels/ and meshes/.</summary>
        [STAThread]
        static void Main(string[] args)
        {
            string data_path = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            Meshes.global_meshes = new Meshes(Path.Combine(data_path, "meshes"));

            Application.EnableVisualStyles();
            Application.Run(new MainForm(data_path));
        }
    }
}
