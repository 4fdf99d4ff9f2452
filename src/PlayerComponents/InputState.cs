#region File Description

// Filename: InputState.cs 
// Date Created: 09 Dec 2011
// Description: Gets the inputs / even handling

#endregion

#region Using Directives

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

#endregion

namespace HexChessBoard.PlayerComponents
{
    /// <summary>
    ///     A helper for reading input from keyboard and gamepad. This class tracks both
    ///     the current and previous state of both input devices, and implements query
    ///     properties for high level input actions such as "move up through the menu"
    ///     or "pause the game".
    /// </summary>
    public sealed class InputState
    {
        #region Public Properties

        /// <summary>
        /// Sized to match PlayerIndex.One to Four. Every per-player array here is indexed by
        /// (int)PlayerIndex, so only 0 to 3 are valid indices.
        /// </summary>
        public const int MaxInputs = 4;

        /// <summary>
        /// Current and Last hold snapshots taken one Update apart. Every press and release check
        /// below compares the two.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];

        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        #endregion

        #region Initialization

        #endregion

        #region Public Methods

        /// <summary>
        ///     Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update()
        {
            // Each query compares against the snapshot from the previous call, so this runs once
            // per frame before any query. A second call in the same frame would make Current equal
            // Last and hide every new press.
            for (int i = 0; i < MaxInputs; i++)
            {
                // Current is copied into Last before the new state is read; swapping these steps
                // would leave both equal.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex) i);
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex) i);

                // Keep track of whether a gamepad has ever been connected, so we can detect if it is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    // Only ever set, never cleared, so it stays true after the pad is unplugged.
                    // That is what tells an unplugged pad apart from one that was never present.
                    GamePadWasConnected[i] = true;
                }
            }
        }


        /// <summary>
        ///     Helper for checking if a key was newly pressed during this update. The
        ///     controllingPlayer parameter specifies which player to read input for.
        ///     If this is null, it will accept input from any player. When a keypress
        ///     is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // With a null controllingPlayer the || chain stops at the first player who pressed, so
            // playerIndex names that player. If nobody pressed, playerIndex is left as
            // PlayerIndex.Four from the last call.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int) playerIndex;

                // A new press is down now and up in the previous snapshot, so a held key is true
                // for one frame only.
                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            // Accept input from any player.
            return (IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                    IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                    IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                    IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
        }

        /// <summary>
        ///     Helper for checking if a key was newly pressed during this update by any player
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? playerIndex)
        {
            if (playerIndex.HasValue)
            {
                int i = (int) playerIndex.Value;

                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            } // Accept input from any player.
            return (IsNewKeyPress(key, PlayerIndex.One) ||
                    IsNewKeyPress(key, PlayerIndex.Two) ||
                    IsNewKeyPress(key, PlayerIndex.Three) ||
                    IsNewKeyPress(key, PlayerIndex.Four));
        }

        /// <summary>
        /// Release edge: true only in the frame the key goes from down to up.
        /// </summary>
        public bool IsNewKeyPressUp(Keys key, PlayerIndex? playerIndex)
        {
            if (playerIndex.HasValue)
            {
                int i = (int) playerIndex.Value;

                return (CurrentKeyboardStates[i].IsKeyUp(key) &&
                        LastKeyboardStates[i].IsKeyDown(key));
            } // Accept input from any player.
            return (IsNewKeyPressUp(key, PlayerIndex.One) ||
                    IsNewKeyPressUp(key, PlayerIndex.Two) ||
                    IsNewKeyPressUp(key, PlayerIndex.Three) ||
                    IsNewKeyPressUp(key, PlayerIndex.Four));
        }



        /// <summary>
        ///     Helper for checking if a button was newly pressed during this update. The
        ///     controllingPlayer parameter specifies which player to read input for.
        ///     If this is null, it will accept input from any player. When a button press
        ///     is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Same null-player rule as the key version: the first player found wins, and with no
            // press playerIndex ends as PlayerIndex.Four.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int) playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            // Accept input from any player.
            return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                    IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                    IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                    IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
        }

        /// <summary>
        ///     Helper for checking if a button was newly pressed during this update. The
        ///     controllingPlayer parameter specifies which player to read input for.
        ///     If this is null, it will accept input from any player.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer)
        {
            if (controllingPlayer.HasValue)
            {
                return (CurrentGamePadStates[(int) controllingPlayer.Value].IsButtonDown(button) &&
                        LastGamePadStates[(int) controllingPlayer.Value].IsButtonUp(button));
            }
            // Accept input from any player.
            return (IsNewButtonPress(button, PlayerIndex.One) ||
                    IsNewButtonPress(button, PlayerIndex.Two) ||
                    IsNewButtonPress(button, PlayerIndex.Three) ||
                    IsNewButtonPress(button, PlayerIndex.Four));
        }

        /// <summary>
        /// Release edge: true only in the frame the button goes from down to up.
        /// </summary>
        public bool IsNewButtonPressUp(Buttons button, PlayerIndex? controllingPlayer)
        {
            if (controllingPlayer.HasValue)
            {
                return (CurrentGamePadStates[(int) controllingPlayer.Value].IsButtonUp(button) &&
                        LastGamePadStates[(int) controllingPlayer.Value].IsButtonDown(button));
            }
            // Accept input from any player.
            return (IsNewButtonPressUp(button, PlayerIndex.One) ||
                    IsNewButtonPressUp(button, PlayerIndex.Two) ||
                    IsNewButtonPressUp(button, PlayerIndex.Three) ||
                    IsNewButtonPressUp(button, PlayerIndex.Four));
        }

        /// <summary>
        ///     Checks for a "menu select" input action.
        ///     The controllingPlayer parameter specifies which player to read
        ///     input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Checks stop at the first hit, so playerIndex comes from the first matching key or
            // button in this order. Start also counts in IsPauseGame, so one press of Start
            // satisfies both.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }


        /// <summary>
        ///     Checks for a "menu cancel" input action.
        ///     The controllingPlayer parameter specifies which player to read
        ///     input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape and the Back button also count in IsPauseGame, so one press can both cancel a
            // menu and pause.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }


        /// <summary>
        ///     Checks for a "menu up" input action
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            // The thumbstick is read as a button here, so tilting it up acts once per tilt, like a
            // key press, not repeatedly while held.
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }


        /// <summary>
        ///     Checks whether the left thumbstick points into the first sixth of the circle (0 to 60 degrees)
        /// </summary>
        public bool IsThumbstickRotation1(PlayerIndex controllingPlayer)
        {
            // Atan2(Y, X) gives radians measured counter-clockwise from the stick pushed right,
            // from -π to π. The six methods split this into 60-degree sectors of π/3 ≈ 1.047:
            // sectors 1 to 3 cover the upper half, 4 to 6 the lower half. Example: straight up (0,
            // 1) gives π/2 ≈ 1.571, which falls in sector 2. Only direction is tested, not how far
            // the stick is pushed, and only the current state is read, so these stay true every
            // frame the stick is held.
            float rotation;

            GamePadThumbSticks leftThumbstick = CurrentGamePadStates[(int) controllingPlayer].ThumbSticks;
            rotation = (float) Math.Atan2(leftThumbstick.Left.Y, leftThumbstick.Left.X);

            // Upper bound is inclusive, so exactly π/3 belongs to this sector, not sector 2. A
            // centred stick gives Atan2(0, 0) = 0, which this sector and sector 4 both exclude, so
            // no sector reports it.
            if (rotation > 0 && rotation <= (MathHelper.Pi * 2 / 6))
                return true;
            else return false;
        }


        /// <summary>
        ///     Checks whether the left thumbstick points between 60 and 120 degrees
        /// </summary>
        public bool IsThumbstickRotation2(PlayerIndex controllingPlayer)
        {
            float rotation;

            GamePadThumbSticks leftThumbstick = CurrentGamePadStates[(int) controllingPlayer].ThumbSticks;
            rotation = (float)Math.Atan2(leftThumbstick.Left.Y, leftThumbstick.Left.X);

            if (rotation > (MathHelper.Pi * 2 / 6) && rotation <= (MathHelper.Pi * 4 / 6))
                return true;
            else return false;
        }

        /// <summary>
        ///     Checks whether the left thumbstick points between 120 and 180 degrees
        /// </summary>
        public bool IsThumbstickRotation3(PlayerIndex controllingPlayer)
        {
            float rotation;

            GamePadThumbSticks leftThumbstick = CurrentGamePadStates[(int) controllingPlayer].ThumbSticks;
            rotation = (float)Math.Atan2(leftThumbstick.Left.Y, leftThumbstick.Left.X);

            // A stick pushed straight left with Y = 0 gives π and lands here.
            if (rotation > (MathHelper.Pi * 4 / 6) && rotation <= (MathHelper.Pi))
                return true;
            else return false;
        }


        /// <summary>
        ///     Checks whether the left thumbstick points between 0 and -60 degrees
        /// </summary>
        public bool IsThumbstickRotation4(PlayerIndex controllingPlayer)
        {
            float rotation;

            GamePadThumbSticks leftThumbstick = CurrentGamePadStates[(int) controllingPlayer].ThumbSticks;
            rotation = (float)Math.Atan2(leftThumbstick.Left.Y, leftThumbstick.Left.X);

            // Lower bound is inclusive, so exactly -π/3 belongs here and not to sector 5.
            if (rotation < 0 && rotation >= (-MathHelper.Pi * 2 / 6))
                return true;
            else return false;
        }


        /// <summary>
        ///     Checks whether the left thumbstick points between -60 and -120 degrees
        /// </summary>
        public bool IsThumbstickRotation5(PlayerIndex controllingPlayer)
        {
            float rotation;

            GamePadThumbSticks leftThumbstick = CurrentGamePadStates[(int) controllingPlayer].ThumbSticks;
            rotation = (float)Math.Atan2(leftThumbstick.Left.Y, leftThumbstick.Left.X);

            if (rotation < -(MathHelper.Pi * 2 / 6) && rotation >= -(MathHelper.Pi * 4 / 6))
                return true;
            else return false;
        }


        /// <summary>
        ///     Checks whether the left thumbstick points between -120 and -180 degrees
        /// </summary>
        public bool IsThumbstickRotation6(PlayerIndex controllingPlayer)
        {
            float rotation;

            GamePadThumbSticks leftThumbstick = CurrentGamePadStates[(int) controllingPlayer].ThumbSticks;
            rotation = (float)Math.Atan2(leftThumbstick.Left.Y, leftThumbstick.Left.X);

            if (rotation < -(MathHelper.Pi * 4 / 6) && rotation >= -(MathHelper.Pi))
                return true;
            else return false;
        }


        /// <summary>
        ///     Checks for a "menu down" input action.
        /// </summary>
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        /// <summary>
        ///     Checks for a "pause the game" input action.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            // Overlaps the menu actions: Escape and Back also cancel, and Start also selects.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }}

    #endregion
}
