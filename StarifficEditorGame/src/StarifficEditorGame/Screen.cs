/*
 * The contract for one game screen. updateFrame gets the frame time in 16.16 seconds and returns
 * the next screen, or null to stay. render draws into a w by h area, and keyPressed ignores keys
 * unless overridden.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    public abstract class Screen {
        public abstract Screen updateFrame(int fp_secs);
        
        public abstract void render(Graphics g, int w, int h);
        
        public Screen() {
        }
        
        public virtual void keyPressed(int key, int game_key) {
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
