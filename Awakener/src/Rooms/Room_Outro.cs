/*
 * Closing room: interacting with oQuit ends the game through QuitGame.
 */
namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// Closing room.
    /// </summary>
    public class Room_Outro : AutoRoom_Outro
    {
        public override void oQuit_Interact() { QuitGame(0); }
    }
}
