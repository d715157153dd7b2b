// Stand-in for the Android OS types that the program uses (Mono.Android is not to be had here).
// An activity is a plain object: its assets are the files beside the program; there is no screen,
// so its window flags, content view and task placement have nothing to act on.
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        public Activity()
        {
            // Android creates its activities on the main thread, which owns the main looper.
            Looper.Prepare();
        }

        public AssetManager Assets { get; } = new AssetManager();

        public Window Window { get; } = new Window();

        /// <summary>
        /// The host's part: Android calls this when it creates the activity.
        /// </summary>
        public void Create(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(View view)
        {
        }

        public virtual bool MoveTaskToBack(bool nonRoot)
        {
            return true;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class ActivityAttribute : System.Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }
}

namespace Android.Content.PM
{
    [System.Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Landscape = 0
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The files an APK would carry as assets, read from the program's own folder.
    /// </summary>
    public class AssetManager
    {
        private static string Root => System.AppContext.BaseDirectory;

        /// <summary>
        /// The names of the files and folders in an asset folder; empty when there is none.
        /// </summary>
        public string[] List(string path)
        {
            string dir = System.IO.Path.Combine(Root, path);
            if (!System.IO.Directory.Exists(dir))
            {
                return new string[0];
            }
            return System.Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(dir), System.IO.Path.GetFileName);
        }

        /// <summary>
        /// Throws FileNotFoundException for a missing asset, as Android does.
        /// </summary>
        public System.IO.Stream Open(string fileName)
        {
            return System.IO.File.OpenRead(System.IO.Path.Combine(Root, fileName));
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    /// <summary>
    /// A thread's message loop. Only the main thread, the one that creates the first activity or
    /// asks first, has one.
    /// </summary>
    public class Looper
    {
        private static Looper mainLooper;
        private System.Threading.Thread thread;

        internal static void Prepare()
        {
            System.Threading.Interlocked.CompareExchange(ref mainLooper, new Looper { thread = System.Threading.Thread.CurrentThread }, null);
        }

        public static Looper MainLooper
        {
            get
            {
                Prepare();
                return mainLooper;
            }
        }

        public static Looper MyLooper()
        {
            return MainLooper.thread == System.Threading.Thread.CurrentThread ? mainLooper : null;
        }
    }
}

namespace Android.Views
{
    public class View
    {
    }

    public class Window
    {
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
        }
    }

    [System.Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80
    }
}

namespace Android.Runtime
{
    // Imported by the activity; nothing in it is used.
    internal static class Namespace
    {
    }
}

namespace Android.Widget
{
    // Imported by the activity; nothing in it is used.
    internal static class Namespace
    {
    }
}
