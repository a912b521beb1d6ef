/*
 * Runs the editor window: a view that draws the current Level's objects, a property grid, and
 * File, Edit, View and Play menus. Every change of level goes through SetLevel and every change of
 * selection through Select, so the grid and the repaint stay in step with m_level and m_selected.
 * The view is not scaled, so a level point is the screen point plus m_view_origin. Painting, hit
 * testing, Add and the drag handlers all rely on that mapping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace StarifficEditor
{
    /// <summary>The editor's main window: the level view, the property grid and the menus.</summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The folder that LevelsPath and ExportPath are built from.
        /// </summary>
        private string m_data_path;
        private Level m_level = new Level();
        /// <summary>
        /// Null until the level is saved or opened; Save then asks for a name, and the title shows
        /// "(new level)".
        /// </summary>
        private string m_level_file;
        /// <summary>
        /// Null when nothing is selected, and the property grid then shows the level itself.
        /// </summary>
        private LevelObject m_selected;

        private ViewPanel view;
        private PropertyGrid propertyGrid;
        private ToolStripMenuItem menuWireframe;

        // The level point at the view's top left corner.
        private PointF m_view_origin = new PointF(-50, -50);
        /// <summary>
        /// Updated on every move, so each MouseMove handles only the delta since the previous
        /// event.
        /// </summary>
        private Point m_last_mouse;
        /// <summary>
        /// Set on MouseDown to the button pressed and cleared on any MouseUp; None means no drag is
        /// under way.
        /// </summary>
        private MouseButtons m_drag_button = MouseButtons.None;

        private string LevelsPath { get { return Path.Combine(m_data_path, "levels"); } }

        public MainForm(string data_path)
        {
            m_data_path = data_path;

            view = new ViewPanel();
            view.Dock = DockStyle.Fill;
            view.BackColor = Color.FromArgb(24, 24, 40);
            view.Paint += view_Paint;
            view.MouseDown += view_MouseDown;
            view.MouseMove += view_MouseMove;
            view.MouseUp += delegate { m_drag_button = MouseButtons.None; };

            propertyGrid = new PropertyGrid();
            propertyGrid.Dock = DockStyle.Right;
            propertyGrid.Width = 260;
            // Objects draw from their properties, so any edit in the grid repaints the view.
            propertyGrid.PropertyValueChanged += delegate { view.Invalidate(); };

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add(Item("&New", Keys.Control | Keys.N, delegate { SetLevel(new Level(), null); }));
            file.DropDownItems.Add(Item("&Open...", Keys.Control | Keys.O, delegate { Open(); }));
            file.DropDownItems.Add(Item("&Save", Keys.Control | Keys.S, delegate { Save(false); }));
            file.DropDownItems.Add(Item("Save &As...", Keys.None, delegate { Save(true); }));
            file.DropDownItems.Add(Item("&Export", Keys.Control | Keys.E, delegate { Export(); }));
            file.DropDownItems.Add(Item("E&xit", Keys.None, delegate { Close(); }));
            ToolStripMenuItem edit = new ToolStripMenuItem("&Edit");
            edit.DropDownItems.Add(Item("Add &Rectangle", Keys.None, delegate { Add(new LevelObjectRectangle()); }));
            edit.DropDownItems.Add(Item("Add &Sphere", Keys.None, delegate { Add(new LevelObjectSphere()); }));
            edit.DropDownItems.Add(Item("Add &Mesh", Keys.None, delegate { Add(new LevelObjectMesh()); }));
            edit.DropDownItems.Add(Item("Add &Item", Keys.None, delegate { Add(new LevelObjectItem()); }));
            edit.DropDownItems.Add(Item("&Duplicate", Keys.Control | Keys.D, delegate { Duplicate(); }));
            edit.DropDownItems.Add(Item("De&lete", Keys.None, delegate { Delete(); }));
            ToolStripMenuItem viewMenu = new ToolStripMenuItem("&View");
            // The toggle itself only repaints; view_Paint reads Checked on every paint.
            menuWireframe = Item("&Wireframe", Keys.Control | Keys.W, delegate { view.Invalidate(); });
            menuWireframe.CheckOnClick = true;
            viewMenu.DropDownItems.Add(menuWireframe);
            ToolStripMenuItem play = new ToolStripMenuItem("&Play");
            // The level and meshes are exported to bytes on the spot, so unsaved edits are what
            // gets played.
            play.DropDownItems.Add(Item("Play &Level", Keys.F5, delegate { PlayForm.PlayLevel(this, m_level.Export(), Meshes.global_meshes.Export()); }));
            play.DropDownItems.Add(Item("Play &Exported Game", Keys.None, delegate { PlayForm.PlayExport(this, ExportPath); }));
            menu.Items.AddRange(new ToolStripItem[] { file, edit, viewMenu, play });

            ClientSize = new Size(900, 600);
            Controls.Add(view);
            Controls.Add(propertyGrid);
            Controls.Add(menu);
            MainMenuStrip = menu;
            SetLevel(m_level, null);
        }

        private static ToolStripMenuItem Item(string text, Keys keys, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
            item.ShortcutKeys = keys;
            return item;
        }

        /// <summary>
        /// Clears the selection, because the previously selected object need not belong to the new
        /// level.
        /// </summary>
        private void SetLevel(Level level, string file)
        {
            m_level = level;
            m_level_file = file;
            Text = "Level Editor - " + (file == null ? "(new level)" : Path.GetFileName(file));
            Select(null);
        }

        private void Select(LevelObject o)
        {
            m_selected = o;
            // The cast is needed because the two branches have unrelated types (Level and
            // LevelObject).
            propertyGrid.SelectedObject = (o == null) ? (object)m_level : o;
            view.Invalidate();
        }

        private void Open()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = LevelsPath;
            dlg.Filter = "Level files (*.xml)|*.xml";
            if (dlg.ShowDialog(this) != DialogResult.OK) return;

            // Loading into a fresh Level leaves the open level untouched when the load fails.
            Level level = new Level();
            if (!level.Load(dlg.FileName))
            {
                MessageBox.Show(this, "Could not open " + dlg.FileName, Text);
                return;
            }
            SetLevel(level, dlg.FileName);
        }

        private void Save(bool ask)
        {
            string file = m_level_file;
            // A dialog appears for Save As, or when the level has never had a file.
            if (ask || file == null)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = LevelsPath;
                dlg.Filter = "Level files (*.xml)|*.xml";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                file = dlg.FileName;
            }
            if (!m_level.Save(file))
            {
                MessageBox.Show(this, "Could not save " + file, Text);
                return;
            }
            // Records the chosen file and title; it also clears the selection through
            // Select(null).
            SetLevel(m_level, file);
        }

        private string ExportPath { get { return Path.Combine(m_data_path, "export"); } }

        private void Export()
        {
            ExportOptions options = new ExportOptions();
            options.LevelPath = LevelsPath;
            List<string> names = new List<string>();
            // A missing levels folder gives an empty list.
            if (Directory.Exists(LevelsPath))
                foreach (string f in Directory.GetFiles(LevelsPath, "*.xml")) names.Add(Path.GetFileName(f));
            // Ordinal order compares character codes, so "B.xml" comes before "a.xml" whatever the
            // culture.
            names.Sort(StringComparer.Ordinal);
            options.levels = names;

            Directory.CreateDirectory(ExportPath);
            using (DoExportForm form = new DoExportForm(options, ExportPath, Meshes.global_meshes))
                form.ShowDialog(this);
        }

        private void Add(LevelObject o)
        {
            // Places the object at the level point under the view's centre. For example, a
            // 640-pixel-wide view with origin X of -50 gives X = -50 + 320 = 270.
            o.X = m_view_origin.X + view.ClientSize.Width / 2;
            o.Y = m_view_origin.Y + view.ClientSize.Height / 2;
            m_level.objects.Add(o);
            Select(o);
        }

        private void Duplicate()
        {
            if (m_selected == null) return;
            // The copy keeps the original's position, and since it is appended it is drawn on top.
            LevelObject o = (LevelObject)m_selected.Clone();
            m_level.objects.Add(o);
            Select(o);
        }

        private void Delete()
        {
            // Objects whose Deletable is false stay in the level.
            if (m_selected == null || !m_selected.Deletable) return;
            m_level.objects.Remove(m_selected);
            Select(null);
        }

        private void view_Paint(object sender, PaintEventArgs e)
        {
            // Shifting by minus the origin turns level coordinates into view pixels for every
            // object drawn after it.
            e.Graphics.TranslateTransform(-m_view_origin.X, -m_view_origin.Y);
            foreach (LevelObject o in m_level.objects)
                o.Draw(e.Graphics, o == m_selected, menuWireframe.Checked);
        }

        private void view_MouseDown(object sender, MouseEventArgs e)
        {
            m_last_mouse = e.Location;
            m_drag_button = e.Button;
            // Only the left button changes the selection; the right button just records the drag
            // state for panning.
            if (e.Button != MouseButtons.Left) return;

            // The topmost object is the last one drawn.
            PointF pt = new PointF(e.X + m_view_origin.X, e.Y + m_view_origin.Y);
            LevelObject hit = null;
            // The loop stops at the first hit; clicking empty space leaves hit null and clears the
            // selection.
            for (int i = m_level.objects.Count - 1; i >= 0 && hit == null; i--)
                if (m_level.objects[i].IsPointOnObject(pt)) hit = m_level.objects[i];
            Select(hit);
        }

        private void view_MouseMove(object sender, MouseEventArgs e)
        {
            int dx = e.X - m_last_mouse.X, dy = e.Y - m_last_mouse.Y;
            m_last_mouse = e.Location;
            // Pixels and level units are the same size, so the mouse delta moves the object
            // directly. A left drag with nothing selected returns without a repaint.
            if (m_drag_button == MouseButtons.Left && m_selected != null)
            {
                m_selected.X += dx;
                m_selected.Y += dy;
                // Refresh makes the grid show the new X and Y.
                propertyGrid.Refresh();
            }
            else if (m_drag_button == MouseButtons.Right)
                m_view_origin = new PointF(m_view_origin.X - dx, m_view_origin.Y - dy);
            else
                return;
            view.Invalidate();
        }

        /// <summary>A panel drawn double-buffered, so dragging does not flicker.</summary>
        private class ViewPanel : Panel
        {
            /// <summary>
            /// ResizeRedraw repaints the whole view when it is resized, not just the newly exposed
            /// strip.
            /// </summary>
            public ViewPanel() { DoubleBuffered = true; ResizeRedraw = true; }
        }
    }
}
