/*
 * Lists the names in Meshes.global_meshes, preselects the one matching the name it was opened on,
 * and reports the pick through Mesh after ShowDialog. OK, Enter, or a double-click on an item
 * closes with OK; Cancel or Escape closes with Cancel. Mesh does not look at the dialog result, so
 * the caller has to check it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StarifficEditor
{
    /// <summary>Picks a mesh by name from Meshes.global_meshes.</summary>
    public class MeshSelectForm : Form
    {
        private ListBox listBoxMeshes;
        private Button buttonOk;
        private Button buttonCancel;
        /// <summary>
        /// Returned by Mesh when the list has no selection, for example when the form is opened on
        /// a name that no mesh has.
        /// </summary>
        private string current;

        /// <summary>The chosen mesh's name, or the one the picker was opened on when none is chosen.</summary>
        public string Mesh { get { return listBoxMeshes.SelectedItem == null ? current : listBoxMeshes.SelectedItem.ToString(); } }

        public MeshSelectForm(string current)
        {
            this.current = current;
            listBoxMeshes = new ListBox();
            buttonOk = new Button();
            buttonCancel = new Button();

            listBoxMeshes.Dock = DockStyle.Fill;
            // A double-click when no item is selected leaves the dialog open.
            listBoxMeshes.DoubleClick += delegate { if (listBoxMeshes.SelectedItem != null) DialogResult = DialogResult.OK; };
            foreach (Mesh m in Meshes.global_meshes.MeshList)
            {
                listBoxMeshes.Items.Add(m.name);
                // When several meshes share the name, the last one stays selected.
                if (m.name == current) listBoxMeshes.SelectedIndex = listBoxMeshes.Items.Count - 1;
            }

            Panel panelBottom = new Panel();
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 30;
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(56, 3);
            // Anchored to the right, so both buttons keep their distance from the right edge when
            // the window is resized.
            buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(137, 3);
            buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panelBottom.Controls.Add(buttonOk);
            panelBottom.Controls.Add(buttonCancel);

            ClientSize = new Size(216, 240);
            // The filling list is added before the bottom panel, so it takes only the space the
            // panel leaves.
            Controls.Add(listBoxMeshes);
            Controls.Add(panelBottom);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select mesh";
        }
    }
}
