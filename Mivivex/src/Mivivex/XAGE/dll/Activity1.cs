/*
 * Android launcher activity that starts the game in landscape. It wraps the script's load,
 * serialize and deserialize methods and its type in a ScriptDelegates bundle, records itself in
 * Game.Activity, runs an XNAGame, and then shows the View the game registered as a service.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Microsoft.Xna.Framework;

using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The listed ConfigurationChanges tell Android not to recreate the activity when the keyboard,
    /// orientation or screen size changes.
    /// </summary>
    [Activity(Label = "Awakener", MainLauncher = true, Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Activity1 : AndroidGameActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            //set flags
            this.Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);

            //make script delegates
            var loader = new ScriptLoader(Awakener.CSharpScript.Load);
            var scriptType = typeof(Awakener.CSharpScript);
            var serializer = new ScriptSerializer(Awakener.CSharpScript.Serialize);
            var deserializer = new ScriptDeserializer(Awakener.CSharpScript.Deserialize);
            var scriptDelegates = new ScriptDelegates(loader, serializer, deserializer, scriptType);

            // This is assigned before the game is constructed and run.
            Game.Activity = this;
            var game = new XNAGame(scriptDelegates);
            game.Run();

            // The content view is fetched from the game's service container by the View type after
            // Run returns.
            SetContentView((View)game.Services.GetService(typeof(View)));
        }
    }
}
