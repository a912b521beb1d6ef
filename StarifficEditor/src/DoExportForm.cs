/*
 * Shows a progress log while an export runs on a background worker, and keeps the window open
 * until the work ends. Loading the form starts the worker. DoWork clears the export folder,
 * converts each listed level, then writes the level manifest and the meshes, sending each step as
 * a text message through ReportProgress. The progress handler appends those messages to the list
 * box. Completion adds a final line and enables Ok. Closing is refused while Ok is disabled, which
 * lasts until the work ends or fails to start.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace StarifficEditor
{
    public partial class DoExportForm : Form
    {
        public DoExportForm() { InitializeComponent(); }
        /// <summary>
        /// Stores the three inputs DoWork reads. The parameterless constructor leaves them null, so
        /// an export needs this overload.
        /// </summary>
        public DoExportForm(ExportOptions options, string export_path, Meshes meshes) : this()
        {
            m_options = options;
            m_export_path = export_path;
            m_meshes = meshes;
        }

        private ExportOptions m_options;
        private string m_export_path;
        private Meshes m_meshes;

        /// <summary>
        /// Runs off the UI thread, so it touches no controls. Every message goes through
        /// ReportProgress with a percentage of 0, and only the UserState string is used.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.ReportProgress(0, " * Clearing export folder..");

            // Only files directly in the export folder are removed, not subfolders. A missing
            // folder throws here and ends the whole export.
            string[] files = Directory.GetFiles(m_export_path);
            foreach (string file in files)
            {
                // A file that cannot be deleted is logged and skipped, so the rest of the export
                // still runs.
                try { worker.ReportProgress(0, "Deleting: " + file); File.Delete(file); }
                catch (Exception) { worker.ReportProgress(0, "(error removing file!)"); }
            }

            worker.ReportProgress(0, " * Exporting meshes..");
            LevelManifest manifest = new LevelManifest();

            worker.ReportProgress(0, " * Exporting levels..");
            for (int idx = 0; idx < m_options.levels.Count; idx++)
            {
                string file = m_options.levels[idx];
                // Levels are named by their 1-based position in the list: the third entry (idx 2)
                // is written as file "3" and registered as "/3".
                string id = "" + (idx+1);
                string in_path = Path.Combine(m_options.LevelPath, file);
                string out_path = Path.Combine(m_export_path, id);
                Level level = null;
                try
                {
                    worker.ReportProgress(0, "Converting level: " + file);

                    level = new Level();
                    if (!level.Load(in_path))
                    {
                        worker.ReportProgress(0, "(error loading!)");
                        // A failed level is left out of the manifest, but its number is not
                        // reused. If level 2 fails, the manifest holds /1 and /3.
                        continue;
                    }

                    if (!level.Export(out_path))
                    {
                        worker.ReportProgress(0, "(error exporting)");
                        continue;
                    }
                }
                catch(Exception)
                {
                    worker.ReportProgress(0, "(error exporting; exception thrown!)");
                    continue;
                }

                // Reached only when both Load and Export returned true for this level.
                manifest.AddLevel(level, "/" + id);
            }

            worker.ReportProgress(0, " * Exporting the level manifest");
            // The manifest and meshes are written even if some levels failed, and a failure here
            // is only logged.
            if (!manifest.Export(Path.Combine(m_export_path, "mft")))
                worker.ReportProgress(0, "(export failed!)");

            worker.ReportProgress(0, " * Exporting the meshes");
            if (!m_meshes.Export(Path.Combine(m_export_path, "msh")))
                worker.ReportProgress(0, "(export failed!)");
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress reports whose UserState is not a string are ignored.
            string line = e.UserState as string;
            if (line == null)
                return;

            listBoxMessages.Items.Add(line);
            // Selecting the last item keeps the newest message scrolled into view.
            listBoxMessages.SelectedIndex = listBoxMessages.Items.Count - 1;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker that threw stopped the export part way; its error is shown in place of Done!.
            listBoxMessages.Items.Add(e.Error != null ? "ERROR EXPORTING: " + e.Error.Message : "Done!");
            listBoxMessages.SelectedIndex = listBoxMessages.Items.Count - 1;

            buttonOk.Enabled = true;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DoExportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Ok is enabled only once the worker completes or fails to start, so the form cannot
            // be closed while DoWork is still running.
            if (!buttonOk.Enabled)
            {
                e.Cancel = true;
            }
        }

        private void DoExportForm_Load(object sender, EventArgs e)
        {
            try
            { backgroundWorker.RunWorkerAsync(); }
            catch (Exception excp)
            {
                // RunWorkerCompleted will never run if the worker did not start, so Ok is enabled
                // here to let the user close the form.
                listBoxMessages.Items.Add("ERROR STARTING WORK: " + excp);
                buttonOk.Enabled = true;
            }
        }
    }
}
