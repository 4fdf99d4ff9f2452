using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using HexChessBoard;
using HexChessBoard.PlayerComponents;
using Xunit;

namespace HexChessBoard.Tests
{
    /// <summary>
    /// One window for the whole run: the program's own game class, run for one frame so that its
    /// content and graphics device exist.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public readonly HexChessGame Game = new HexChessGame();
        public readonly GameTime Time = new GameTime(TimeSpan.FromSeconds(1), TimeSpan.FromMilliseconds(16));

        public GameFixture()
        {
            Game.RunOneFrame();
        }

        /// <summary>
        /// Presses the keys on every keyboard index (one keyboard serves all players) and the
        /// buttons on the given pad for one frame, then lets the game handle that input.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            SetKeys(new KeyboardState(), new KeyboardState(keys));
            Game.HandleInput(Time);
        }

        public void Release(params Keys[] keys)
        {
            SetKeys(new KeyboardState(keys), new KeyboardState());
            Game.HandleInput(Time);
        }

        public void PressButton(PlayerIndex index, Buttons button)
        {
            SetKeys(new KeyboardState(), new KeyboardState());
            Game.Input.LastGamePadStates[(int)index] = new GamePadState();
            Game.Input.CurrentGamePadStates[(int)index] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button);
            Game.HandleInput(Time);
            Game.Input.CurrentGamePadStates[(int)index] = new GamePadState();
        }

        private void SetKeys(KeyboardState last, KeyboardState current)
        {
            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                Game.Input.LastKeyboardStates[i] = last;
                Game.Input.CurrentKeyboardStates[i] = current;
            }
        }

        /// <summary>
        /// Starts a game from the setup menu with the given settings, as a player would.
        /// </summary>
        public Board Start(GameVariant variant, int players, PieceColor player1 = PieceColor.White, Difficulty difficulty = Difficulty.Easy)
        {
            if (Game.Board != null)
            {
                Press(Keys.Escape);
            }
            Game.Variant = variant;
            Game.NumPlayers = players;
            Game.Player1Color = player1;
            Game.Difficulty = difficulty;
            Game.SelectedEntry = 4;
            Press(Keys.Enter);
            return Game.Board;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public sealed class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
