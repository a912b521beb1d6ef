using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using StarifficEditor;
using Xunit;

// The game keeps its state in static fields (Res), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StarifficTests
{
    static class Fixtures
    {
        public const int Frame = StarifficEditorGame.Main.FIXED_PER_FRAME;

        static readonly BlockingCollection<Action> ui_work = new BlockingCollection<Action>();

        static Fixtures()
        {
            Thread ui = new Thread(() => { foreach (Action work in ui_work.GetConsumingEnumerable()) work(); });
            ui.IsBackground = true;
            ui.Start();
        }

        /// <summary>
        /// Runs WinForms work on the one thread kept for it: Mono posts every form's callbacks to
        /// the thread that made the first control.
        /// </summary>
        public static T OnUiThread<T>(Func<T> work)
        {
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                ui_work.Add(() =>
                {
                    try { result = work(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null) error.Throw();
            return result;
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "stariffic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A level with the start at (0, 0), the goal at (x, y) and the given objects.</summary>
        public static Level MakeLevel(float goal_x, float goal_y, params LevelObject[] objects)
        {
            Level level = new Level();
            level.objects[0].X = 0; level.objects[0].Y = 0;
            level.objects[1].X = goal_x; level.objects[1].Y = goal_y;
            level.objects.AddRange(objects);
            return level;
        }

        /// <summary>A 200 by 20 rectangle whose top is at y = 50, under the start.</summary>
        public static LevelObjectRectangle Floor(ObjectSpecialMode mode)
        {
            LevelObjectRectangle r = new LevelObjectRectangle();
            r.X = 0; r.Y = 60; r.Size = new SizeF(200, 20); r.Mode = mode;
            return r;
        }

        public static LevelObjectItem Item(LevelObjectItem.ItemTypeEnum type, float x, float y, LevelObjectItem.DirEnum dir)
        {
            LevelObjectItem i = new LevelObjectItem();
            i.ItemType = type; i.X = x; i.Y = y; i.GravityDir = dir;
            return i;
        }

        /// <summary>Writes meshes/star.obj (a yellow square) and meshes/menu01.obj (a dark one).</summary>
        public static string WriteMeshes(string dir)
        {
            string meshes = Path.Combine(dir, "meshes");
            Directory.CreateDirectory(meshes);
            File.WriteAllText(Path.Combine(meshes, "colors.mtl"), "newmtl yellow\nKd 1 1 0\nnewmtl dark\nKd 0 0 0.5\n");
            string square = "v -10 -10 0\nv 10 -10 0\nv 10 10 0\nv -10 10 0\n";
            File.WriteAllText(Path.Combine(meshes, "star.obj"), "mtllib colors.mtl\n" + square + "usemtl yellow\nf 1/1 2/2 3/3 4/4\n");
            File.WriteAllText(Path.Combine(meshes, "menu01.obj"), "mtllib colors.mtl\n" + square + "usemtl dark\nf 1 2 3 4\n");
            return meshes;
        }

        /// <summary>Sets the game up to play one level from the editor's bytes, as GameControl does.</summary>
        public static StarifficEditorGame.Level PlayEditorLevel(Level level)
        {
            sbyte[] data = (sbyte[])(Array)level.Export();
            StarifficEditorGame.Res.pc_mode = true;
            StarifficEditorGame.Res.pc_loader = null;
            StarifficEditorGame.Res.editor_level_data = data;
            StarifficEditorGame.Res.editor_mesh_data = (sbyte[])(Array)new Meshes("").Export();
            StarifficEditorGame.Res.init();
            return new StarifficEditorGame.Level(data);
        }

        public static void Run(StarifficEditorGame.Level level, float seconds)
        {
            for (int i = 0; i < seconds * StarifficEditorGame.Main.FPS; i++)
                level.update(Frame);
        }

        public static float ToFloat(int fp) { return fp / 65536f; }
    }
}
