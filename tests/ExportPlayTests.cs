/*
 * Exports a saved level and the mesh folder through the editor's export window, then points the
 * game's static resources at the export folder and plays from it. Export writes the files and
 * calls Res.init, so each check begins with it. The checks then read the manifest and meshes, run
 * the level's physics, and drive the menu screens by key presses. They render to a 240 by 320
 * bitmap to sample pixels.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using StarifficEditor;
using StarifficEditorGame;
using StarifficEditorGame.j2me_layer;
using javax.microedition.lcdui;
using Xunit;
using static StarifficTests.Fixtures;

namespace StarifficTests
{
    /// <summary>The editor's export read by the game through EditorLoader, as Play Exported Game does.</summary>
    public class ExportPlayTests
    {
        /// <summary>Runs the export window as File → Export does; gives its last message.</summary>
        static string ExportForm(string level_dir, string export_dir, StarifficEditor.Meshes meshes)
        {
            ExportOptions options = new ExportOptions();
            options.LevelPath = level_dir;
            options.levels.Add("floor.xml");
            return OnUiThread(() =>
            {
                // The form and its controls are made and used on the one UI thread, the thread
                // that pumps their messages.
                using (DoExportForm form = new DoExportForm(options, export_dir, meshes))
                {
                    System.Windows.Forms.ListBox messages = (System.Windows.Forms.ListBox)form.Controls.Find("listBoxMessages", true)[0];
                    System.Windows.Forms.Control ok = form.Controls.Find("buttonOk", true)[0];
                    form.Show();
                    while (!ok.Enabled) System.Windows.Forms.Application.DoEvents();
                    return (string)messages.Items[messages.Items.Count - 1];
                }
            });
        }

        static string Export()
        {
            string dir = TempDir();
            StarifficEditor.Meshes meshes = new StarifficEditor.Meshes(WriteMeshes(dir));
            StarifficEditor.Level level = MakeLevel(300, 20, Floor(ObjectSpecialMode.Normal));
            level.Name = "Floor"; level.TimeBronze = 30;
            Assert.True(level.Save(Path.Combine(dir, "floor.xml")));
            string export = Path.Combine(dir, "export");
            Directory.CreateDirectory(export);
            // "Done!" as the last message means the export finished without error.
            Assert.Equal("Done!", ExportForm(dir, export, meshes));

            // The game reads its data from the export folder through EditorLoader. The editor byte
            // arrays are cleared so that no level data set by an earlier check stays in the static
            // Res.
            Res.pc_mode = true;
            Res.pc_loader = new EditorLoader(export);
            Res.editor_level_data = null;
            Res.editor_mesh_data = null;
            Res.init();
            return dir;
        }

        static Screen Press(Screen screen, int key, int game_key)
        {
            // One frame after the key gives the screen that follows. The same screen comes back
            // when the key leads nowhere new, as Continue shows.
            screen.keyPressed(key, game_key);
            Screen next = screen.updateFrame(Frame);
            Assert.NotNull(next);
            return next;
        }

        static Color Draw(Screen screen, int x, int y)
        {
            Bitmap bitmap = new Bitmap(240, 320);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                screen.render(new javax.microedition.lcdui.Graphics(g), 240, 320);
            return bitmap.GetPixel(x, y);
        }

        [Fact]
        public void ExportedLevelPlaysInTheGame()
        {
            string dir = Export();
            Assert.Single(Res.manifest.entries);
            Assert.Equal("Floor", Res.manifest.entries[0].name);
            Assert.Equal(FP.toFP(30), Res.manifest.entries[0].time_bronze);
            Assert.NotNull(Res.meshes.find("star"));
            // Looking a mesh up by name or by its string id gives the same object.
            Assert.Same(Res.meshes.find("star"), Res.meshes.find(TextUtil.GetStringId("star")));

            StarifficEditorGame.Level level = new StarifficEditorGame.Level(Res.manifest.entries[0].res_name, -1);
            Run(level, 2);
            // This is the same landing band as the floor check on the editor's own bytes, so the
            // exported files play the same way.
            Assert.InRange(ToFloat(level.star.getY()), 40f, 43.5f);
            Assert.False(level.star.is_dead);

            // An export folder that is gone by the time its files are listed gives the error.
            Assert.StartsWith("ERROR EXPORTING", ExportForm(dir, Path.Combine(dir, "gone"), new StarifficEditor.Meshes("")));
        }

        [Fact]
        public void MenusMoveFromScreenToScreenOnKeys()
        {
            Export();
            Screen screen = new SoundMenuScreen();
            // The menu01 mesh fills the background: dark blue, as its material says.
            Assert.Equal(Color.FromArgb(255, 0, 0, 128), Draw(screen, 5, 5));

            screen = Press(screen, 13, Canvas.FIRE);
            Assert.IsType<MainMenuScreen>(screen);
            screen = Press(screen, 13, Canvas.FIRE);
            Assert.IsType<LevelSelectScreen>(screen);
            Draw(screen, 0, 0);
            GameScreen game = (GameScreen)Press(screen, 13, Canvas.FIRE);
            Assert.Equal(0, game.GetLevelIndex());
            // The floor lies 50 units below the star, so 50 pixels below the centre.
            game.updateFrame(Frame);
            // The floor spans y 50 to 70 below the star at the screen centre. A pixel 55 below is
            // on the floor, and one 80 below is past it on the black background.
            Assert.Equal(Color.White.ToArgb(), Draw(game, 120, 160 + 55).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), Draw(game, 120, 160 + 80).ToArgb());

            screen = Press(game, '*', 0);
            Assert.IsType<GameMenuScreen>(screen);
            Assert.Same(game, Press(screen, 13, Canvas.FIRE));                 // Continue

            screen = Press(game, 27, 0);                                       // Escape on PC
            // The two DOWN presses reach Level Select in the menu that Escape opens. They are sent
            // without frames between them.
            screen.keyPressed(0, Canvas.DOWN);
            screen.keyPressed(0, Canvas.DOWN);
            Assert.IsType<LevelSelectScreen>(Press(screen, 13, Canvas.FIRE));  // Level Select
        }
    }
}
