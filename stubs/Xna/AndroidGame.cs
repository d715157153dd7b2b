// Stand-in for what MonoGame for Android has and MonoGame DesktopGL lacks: AndroidGameActivity and
// the static Game.Activity. A process whose host set no activity (the desktop program) runs as one
// plain activity whose assets are the files beside the program, so both starts load the same way.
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
                get => activity ??= new Android.App.Activity();
                set => activity = value;
            }
        }
    }
}
