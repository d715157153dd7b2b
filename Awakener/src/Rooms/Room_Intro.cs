namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// Title room: new game, continue and quit.
    /// </summary>
    public class Room_Intro : AutoRoom_Intro
    {
        /// <summary>
        /// Town's room number (its IntIndex in the game content).
        /// </summary>
        public const int TownRoom = 2;

        public override void oNewgame_Interact() { player.ChangeRoom(TownRoom); }
        public override void oContinue_Interact() { RestoreGameSlot(Room_GLOBAL.SaveSlot); }
        public override void oQuit_Interact() { QuitGame(0); }
    }
}
