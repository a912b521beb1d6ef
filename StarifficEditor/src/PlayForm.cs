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
            Play(owner, "Play Level", delegate(GameControl game) { game.StartGame((sbyte[])(Array)level_data, (sbyte[])(Array)mesh_data); });
        }

        /// <summary>Plays the exported game in a folder from its menus.</summary>
        public static void PlayExport(IWin32Window owner, string export_path)
        {
            Play(owner, "Play Exported Game", delegate(GameControl game) { game.StartGame(export_path); });
        }

        /// <summary>Shows the window until it is closed, starting the game once it is shown.</summary>
        private static void Play(IWin32Window owner, string title, Action<GameControl> start)
        {
            using (PlayForm form = new PlayForm(title))
            {
                form.Shown += delegate
                {
                    form.gameControl.Focus();
                    start(form.gameControl);
                };
                form.ShowDialog(owner);
            }
        }
    }
}
