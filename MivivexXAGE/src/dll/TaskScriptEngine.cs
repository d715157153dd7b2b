using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Runs the game's compiled script methods, found by name: a room's methods on the script
    /// field room_&lt;room id&gt;, a conversation's on dialog_&lt;conversation id&gt;. Each run is a
    /// TaskScript; the caller waits until it blocks or ends.
    /// </summary>
    public class TaskScriptEngine
    {
        private readonly Game1 game;
        private readonly GameContent gameContent;
        private readonly ScriptLoader load;
        private readonly Type type;
        private readonly List<TaskScript> scripts = new List<TaskScript>();
        private IGameScript scriptInstance;

        /// <summary>
        /// The script running at this moment, null while the main loop runs. A field, because
        /// blocking calls take it by ref.
        /// </summary>
        public TaskScript CurrentBlockingScript;

        /// <summary>
        /// The script that started the running conversation; it goes on when the conversation ends.
        /// </summary>
        public TaskScript ConversationStartScript { get; set; }

        /// <summary>
        /// Scripts alive (running or blocked) that are not repeating.
        /// </summary>
        public int ScriptCount { get { return scripts.Count(s => !s.Repeating); } }

        internal Game1 Game { get { return game; } }

        public TaskScriptEngine(Game1 game, GameContent gameContent, ScriptLoader load, Type type)
        {
            this.game = game;
            this.gameContent = gameContent;
            this.load = load;
            this.type = type;
        }

        /// <summary>
        /// True on any thread that is not a script's thread.
        /// </summary>
        public static bool IsMainThread()
        {
            return TaskScript.Current == null;
        }

        public void StartNew()
        {
            scriptInstance = load(game, gameContent);
        }

        public void InjectScriptState(IGameScript scripts)
        {
            scriptInstance = scripts;
            scriptInstance.Inject(game, gameContent);
        }

        public IGameScript GetCurrentScriptInstance()
        {
            return scriptInstance;
        }

        public bool RunExternalRoomMethod(Room room, string scriptID)
        {
            return RunExternalRoomMethod(room, scriptID, false);
        }

        /// <summary>
        /// A repeating method is not started again while an earlier run of it is still blocked.
        /// </summary>
        public bool RunExternalRoomMethod(Room room, string scriptID, bool repeating)
        {
            return Start(FindMethod("room_", room?.id, scriptID, Type.EmptyTypes, null), repeating, null);
        }

        public bool RunExternalMouseClickMethod(Room room, string scriptID, MouseButton button)
        {
            return Start(FindMethod("room_", room?.id, scriptID, new[] { typeof(MouseButton) }, new object[] { button }), false, null);
        }

        public bool RunExternalClickMethod(Room room, string scriptID, GUIControlButton button, MouseButton mouseButton)
        {
            return Start(FindMethod("room_", room?.id, scriptID, new[] { typeof(IGUIControl), typeof(MouseButton) }, new object[] { button, mouseButton }), false, null);
        }

        /// <summary>
        /// Returns null when the conversation's script object has no such method.
        /// </summary>
        public ExternalMethod GetExternalConversationMethod(Conversation conversation, string scriptID)
        {
            return FindMethod("dialog_", conversation?.id, scriptID, Type.EmptyTypes, null);
        }

        /// <summary>
        /// Runs a queued method as a script; onFinishEvent is queued on the main thread when it
        /// ends.
        /// </summary>
        public void GetTaskAndCall(ExternalMethod method, bool repeating, OnFinishEvent onFinishEvent)
        {
            Start(method, repeating, onFinishEvent);
        }

        private ExternalMethod FindMethod(string prefix, string id, string scriptID, Type[] parameterTypes, object[] args)
        {
            if (id == null || string.IsNullOrEmpty(scriptID) || scriptInstance == null)
                return null;

            object target = type.GetField(prefix + id)?.GetValue(scriptInstance);
            MethodInfo method = target?.GetType().GetMethod(scriptID, parameterTypes);
            if (method == null)
                return null;

            return new ExternalMethod(id + "." + scriptID, target, method, args);
        }

        private bool Start(ExternalMethod method, bool repeating, OnFinishEvent onFinishEvent)
        {
            if (method == null || (repeating && scripts.Exists(s => s.Name == method.Name)))
                return false;

            TaskScript script = new TaskScript(this, method, repeating, onFinishEvent);
            scripts.Add(script);
            script.Start();
            return true;
        }

        internal void Remove(TaskScript script)
        {
            scripts.Remove(script);
        }

        /// <summary>
        /// Counts down the wait time of blocked scripts and lets those whose time is up go on.
        /// </summary>
        public void UpdateAll(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (TaskScript script in scripts.ToArray())
                script.CountDownWait(seconds);
        }

        /// <summary>
        /// Kills every blocked script except those whose name contains exceptContaining, and the
        /// repeating ones unless killRepeating.
        /// </summary>
        public void KillAllRunningScripts(string exceptContaining, bool killRepeating)
        {
            foreach (TaskScript script in scripts.ToArray())
            {
                if ((killRepeating || !script.Repeating) && (exceptContaining == null || !script.Name.Contains(exceptContaining)))
                    script.Kill();
            }
        }

        public IEnumerable<string> GetCurrentScriptsDebug()
        {
            return scripts.Select(s => s.ToString()).ToList();
        }
    }
}
