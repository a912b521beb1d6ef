using System;
using System.Drawing;
using System.Windows.Forms;
using StarifficEditorGame.j2me_layer;

namespace StarifficEditor
{
    /// <summary>A phone-sized window that plays the game in a GameControl; closing it stops the game.</summary>
    public class PlayForm : Form
    {
        private GameControl gameControl;

        private PlayForm(string title)
        {
            gameControl = new GameControl();
            gameControl.Dock = DockStyle.Fill;
            gameControl.owner_form = this;
            ClientSize = new Size(240, 320);
            Controls.Add(gameControl);
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            FormClosed += delegate { gameControl.StopGame(); };
        }

        /// <summary>Plays one level straight away, with the given meshes.</summary>
        public static void PlayLevel(IWin32Window owner, byte[] level_data, byte[] mesh_data)
        {
            PlayForm form = new PlayForm("Play Level");
            form.Shown += delegate
            {
                form.gameControl.Focus();
                form.gameControl.StartGame((sbyte[])(Array)level_data, (sbyte[])(Array)mesh_data);
            };
            form.ShowDialog(owner);
        }

        /// <summary>Plays the exported game in a folder from its menus.</summary>
        public static void PlayExport(IWin32Window owner, string export_path)
        {
            PlayForm form = new PlayForm("Play Exported Game");
            form.Shown += delegate
            {
                form.gameControl.Focus();
                form.gameControl.StartGame(export_path);
            };
            form.ShowDialog(owner);
        }
    }
}
