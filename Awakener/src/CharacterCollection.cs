namespace Awakener
{
    using Mivivex.XAGE.Global;

    /// <summary>
    /// The scripts' character list over the game content.
    /// </summary>
    public class CharacterCollection
    {
        private readonly IGameContent gameContent;

        public CharacterCollection(IGameContent gameContent)
        {
            this.gameContent = gameContent;
        }
    }
}
