namespace Awakener
{
    /// <summary>
    /// Holds the global room for script extension methods; CSharpScript sets it before the rooms
    /// are set up.
    /// </summary>
    public static class ExtensionMethods
    {
        private static Room_GLOBAL GLI;

        public static void SetGlobalRoomInstance(Room_GLOBAL room_GLOBAL)
        {
            GLI = room_GLOBAL;
        }
    }
}
