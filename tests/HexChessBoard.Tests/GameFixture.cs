using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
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
        /// Presses the keys for one frame on every keyboard index (one keyboard serves all
        /// players), then lets the game handle that input.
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
        public Board Start(GameVariant variant, int players)
        {
            if (Game.Board != null)
            {
                Press(Keys.Escape);
            }
            Game.Variant = variant;
            Game.NumPlayers = players;
            Game.Player1Color = PieceColor.White;
            Game.Difficulty = Difficulty.Easy;
            Game.SelectedEntry = 4;
            Press(Keys.Enter);
            return Game.Board;
        }

        /// <summary>
        /// Clears the board, sets out the given pieces unmoved and ends the turn before the given
        /// side's, so that side's moves, checks and castling flags are worked out as in a game.
        /// </summary>
        public static void Setup(Board board, PieceColor toMove, params (int Index, PieceType Piece, PieceColor Side)[] pieces)
        {
            foreach (Tile tile in board.Tiles)
            {
                tile.Piece = PieceType.None;
                tile.PieceHasMoved = false;
                tile.AvailableMoves.Clear();
            }
            foreach ((int index, PieceType piece, PieceColor side) in pieces)
            {
                board.Tiles[index].Piece = piece;
                board.Tiles[index].Side = side;
                board.Tiles[index].PieceWasPawnOnStartingTile = piece == PieceType.Pawn;
                if (piece == PieceType.King && side == PieceColor.White)
                {
                    board.WhiteKing = index;
                }
                else if (piece == PieceType.King)
                {
                    board.BlackKing = index;
                }
            }
            board.CurrentTurn = toMove == PieceColor.White ? PieceColor.Black : PieceColor.White;
            BoardSupport.EndTurn(ref board, PieceType.None);
        }

        /// <summary>
        /// Board keeps its players private; the tests read their cursor, selection and camera.
        /// </summary>
        public static Player[] Players(Board board)
        {
            return (Player[])typeof(Board).GetField("players", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board);
        }

        public static Player DrawnPlayer(Board board)
        {
            return (Player)typeof(Board).GetField("curPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board);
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
