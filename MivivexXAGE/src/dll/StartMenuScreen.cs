namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The start menu that TransitionScreen opens when there is no menu content to play, or when
    /// menu content has ended. It offers what the main menu offers.
    /// </summary>
    public class StartMenuScreen : MainMenuScreen
    {
    }
}
