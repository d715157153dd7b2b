// Stand-in for what MonoGame for Android has and MonoGame DesktopGL lacks: AndroidGameActivity and
// the static Game.Activity. A process whose host set no activity (the desktop program) runs as one
// activity whose assets are the files beside the program, so both starts load the same way; a
// desktop has no task to move to the back, so moving it there ends the program.
namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
    }

    public static class GameActivityExtension
    {
        private static Android.App.Activity activity;

        extension(Game)
        {
            public static Android.App.Activity Activity
            {
                get => activity ??= new DesktopActivity();
                set => activity = value;
            }
        }

        private class DesktopActivity : Android.App.Activity
        {
            public override bool MoveTaskToBack(bool nonRoot)
            {
                System.Environment.Exit(0);
                return true;
            }
        }
    }
}
