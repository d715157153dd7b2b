namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Interface used to start a given game script.
    /// </summary>
    public interface IGameScript
    {
        /// <summary>
        /// Starts the game by injecting the engine interface and the game content
        /// into the script.
        /// </summary>
        /// <param name="XageEngine">Interface between nativley run game scripts and
        /// the script system running the scripts, like the AGS Runtime.</param>
        /// <param name="GameContent">Interface between nativley run game scripts
        /// and the content (the contents that can be editted by the source game editor).
        /// </param>
        void Inject(IXAGEngine XageEngine, IGameContent GameContent);
    }
}
