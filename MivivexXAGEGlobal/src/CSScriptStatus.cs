namespace Mivivex.XAGE.Global
{
    // CSScriptStatus represents a return value from a script execution that
    // also adds a flag to indicate whether the execution was blocked.
    public class CSScriptStatus
    {
        /// <summary>
        /// Shared instances for results that carry no return value; their fields are public and
        /// writable, so a change made through one is seen by every caller that uses it.
        /// </summary>
        public static CSScriptStatus Blocked = new CSScriptStatus(true);
        public static CSScriptStatus NotBlocked = new CSScriptStatus(false);

        // Is the thing blocked?
        public bool IsBlocked;

        // Return string if available.
        public string ReturnString;

        // Return bool if there is one.
        public bool ReturnBool;

        // Return int if there is one.
        public int ReturnInt;

        // Constructor with no return value.
        public CSScriptStatus(bool isBlocked)
        {
            // Only the blocked flag is set here; ReturnString stays null, ReturnInt 0 and
            // ReturnBool false.
            IsBlocked = isBlocked;
        }

        // Constructor with a string return value.
        public CSScriptStatus(string returnString, bool isBlocked)
        {
            IsBlocked = isBlocked;
            ReturnString = returnString;
        }

        // Constructor with an int return value.
        public CSScriptStatus(int returnInt, bool isBlocked)
        {
            IsBlocked = isBlocked;
            ReturnInt = returnInt;
        }

        // Constructor with a bool return value.
        public CSScriptStatus(bool returnBool, bool isBlocked)
        {
            // Because this overload takes (bool, bool), a single-bool call always resolves to the
            // one-argument constructor, never to this one.
            IsBlocked = isBlocked;
            ReturnBool = returnBool;
        }
    }
}
