namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    public class MainMenuScreen : MenuScreen {
        
        public MainMenuScreen() : 
                base() {
            Res.audio.playMusic(Res.audio.music_menu);
        }
        
        /// <summary>
        /// Quit is left out only when running on PC without permission to exit; selectItem index 2
        /// then cannot be reached.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override string[] getItems() {
            string[] a;
            if ((Res.pc_mode && !Res.pc_can_exit)) {
                a = new string[2];
                a[0] = "Play";
                a[1] = "Credits";
                return a;
            }
            else {
                a = new string[3];
                a[0] = "Play";
                a[1] = "Credits";
                a[2] = "Quit";
                return a;
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override Screen selectItem(int idx) {
            switch (idx) {
                case 0:
                    // 999 is passed as is to LevelSelectScreen.
                    return new LevelSelectScreen(999);
                case 1:
                    return new CreditsScreen();
                case 2:
                    Res.midlet.notifyDestroyed();
                    break;
            }
            
            // Null keeps the menu on screen.
            return null;
        }
    }
}
