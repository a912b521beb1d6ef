/*
 * Static state shared by the whole game: the midlet and display, the subsystems built by init,
 * pc-mode flags and editor data. init must run after midlet and display are set, and it builds the
 * manifest before the high scores, which need its id and entry count. getResourceAsStream picks
 * where resources come from.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    using java.util;
    using java.io;
    using java.lang;
    
    public sealed class Res {
        public const bool debug_version = false;
        public const string version = "1.1";
        public static javax.microedition.midlet.MIDlet midlet;
        public static Display display;
        public static Audio audio;
        public static Meshes meshes;
        public static Manifest manifest;
        public static Hiscores hiscores;
        public static Random random;
        public static bool pc_mode;
        public static bool pc_can_exit;
        public static DataLoader pc_loader;
        public static sbyte[] editor_level_data;
        public static sbyte[] editor_mesh_data;
        
        public static void init() {
            Res.audio = new Audio();
            Res.meshes = new Meshes();
            Res.manifest = new Manifest();
            // If the manifest failed to load, Hiscores gets a count of 0.
            Res.hiscores = new Hiscores(Res.manifest.manifest_id, Res.manifest.entries.Length);
            Res.random = new Random();
        }
        
        public static InputStream getResourceAsStream(string name) {
            // While editor level data is set, every resource lookup returns null; Manifest then
            // ends with no entries.
            if ((Res.editor_level_data != null)) {
                return null;
            }
            if ((Res.pc_loader == null)) {
                // Without a pc loader, resources come through this class's own
                // getResourceAsStream.
                return Class.FromType(typeof(StarifficEditorGame.Res)).getResourceAsStream(name);
            }
            return Res.pc_loader.getResourceAsStream(name);
        }
        
        public Res() {
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
