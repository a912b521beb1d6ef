namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    
    /// <summary>
    /// Menu over a running game: continue it, restart the level, or leave for the level select.
    /// </summary>
    public class GameMenuScreen : MenuScreen {
        private GameScreen m_game;
        
        public GameMenuScreen(GameScreen game) : 
                base() {
            m_game = game;
        }
        
        /// <summary>
        /// Called from the base constructor, before m_game is set.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override string[] getItems() {
            string[] items = new string[3];
            items[0] = "Continue";
            items[1] = "Restart";
            items[2] = "Level Select";
            return items;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override Screen selectItem(int idx) {
            switch (idx) {
                case 0:
                    return m_game;
                case 1:
                    m_game.restart();
                    return m_game;
                case 2:
                    return new LevelSelectScreen(m_game.GetLevelIndex());
            }
            return null;
        }
    }
}
