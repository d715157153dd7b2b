using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The current and previous keyboard, game-pad and mouse states, one slot per player. The
    /// keyboard and the mouse are shared, so every slot holds the same state for them.
    /// </summary>
    public class InputState
    {
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly MouseState[] CurrentMouseStates = new MouseState[MaxInputs];

        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];
        public readonly MouseState[] LastMouseStates = new MouseState[MaxInputs];

        /// <summary>
        /// Set once a pad has been seen connected, so a later disconnection can be noticed.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        public void Update()
        {
            KeyboardState keyboard = Keyboard.GetState();
            MouseState mouse = Mouse.GetState();

            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];
                LastMouseStates[i] = CurrentMouseStates[i];

                CurrentKeyboardStates[i] = keyboard;
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
                CurrentMouseStates[i] = mouse;

                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        /// <summary>
        /// With no controlling player, any player counts, and playerIndex tells which one.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                if (controllingPlayer.HasValue && controllingPlayer.Value != playerIndex)
                    continue;
                if (CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key))
                    return true;
            }
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                if (controllingPlayer.HasValue && controllingPlayer.Value != playerIndex)
                    continue;
                if (CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button))
                    return true;
            }
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        public bool IsNewLeftMouseClick()
        {
            return CurrentMouseStates[0].LeftButton == ButtonState.Pressed && LastMouseStates[0].LeftButton == ButtonState.Released;
        }

        /// <summary>
        /// Escape, or Back or Start on the pad.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
    }
}
