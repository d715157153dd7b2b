namespace Awakener
{
    using Mivivex.XAGE.Global;

    /// <summary>
    /// The scripts' game object over the engine's IGame.
    /// </summary>
    public class Game
    {
        private readonly IGame game;

        public Game(IGame game)
        {
            this.game = game;
        }

        /// <summary>
        /// The name of whatever lies at the screen point, as the engine reports it.
        /// </summary>
        public string GetLocationName(int x, int y)
        {
            return game.GetLocationName(x, y);
        }
    }
}
