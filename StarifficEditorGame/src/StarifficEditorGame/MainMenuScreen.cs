/*
 * Holds the main menu's items and what each one opens. It starts the menu music when it is built.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    public class MainMenuScreen : MenuScreen {
        
        public MainMenuScreen() : 
                base() {
            Res.audio.playMusic(Res.audio.music_menu);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override string[] getItems() {
            string[] items;
            // In pc mode without pc_can_exit, Quit is left out, so index 2 can never be selected.
            if ((Res.pc_mode && !Res.pc_can_exit)) {
                items = new string[2];
                items[0] = "Play";
                items[1] = "Credits";
                return items;
            }
            else {
                items = new string[3];
                items[0] = "Play";
                items[1] = "Credits";
                items[2] = "Quit";
                return items;
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override Screen selectItem(int idx) {
            switch (idx) {
                case 0:
                    return new LevelSelectScreen(999);
                case 1:
                    return new CreditsScreen();
                case 2:
                    // Quit returns null after notifying, so the menu stays current.
                    Res.midlet.notifyDestroyed();
                    break;
            }
            
            return null;
        }
    }
}
