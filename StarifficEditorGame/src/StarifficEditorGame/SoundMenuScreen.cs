/*
 * The first menu: sounds on or off. Only ON calls Res.audio.init; both choices go on to the main
 * menu.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    public class SoundMenuScreen : MenuScreen {

        public SoundMenuScreen() : 
                base() {
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override string[] getItems() {
            string[] items = new string[2];
            items[0] = "Sounds: ON";
            items[1] = "Sounds: OFF";
            return items;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override Screen selectItem(int idx) {
            if ((idx == 0)) {
                Res.audio.init();
            }
            return new MainMenuScreen();
        }
    }
}
