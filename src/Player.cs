/*
 * Abstract base for a board-game player: it holds the board, a piece color fixed at construction,
 * a camera and tile-selection state, and leaves drawing, per-frame updating and input handling to
 * subclasses.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace HexChessBoard
{
    namespace PlayerComponents
    {
        public abstract class Player
        {
            //variables
			public PlayerIndex playerIndex;
			public SimpleCamera PlayerCamera;

            /// <summary>
            /// Set only by the constructor and exposed read-only through Side, so a player's color
            /// cannot change afterwards.
            /// </summary>
            private PieceColor side;
			public bool UpgradingPieces = false;
            public Board PlayerBoard;
            /// <summary>
            /// These three start as null, and this base class never assigns them.
            /// </summary>
            public Tile SelectedTile = null;
            public Tile SourceTile = null;
            public Tile DestinationTile = null;

            public short displayAvailable;
            public short displayMode;

            public Player(Board board, PieceColor pieceColor)
            {
                this.PlayerBoard = board;
                this.side = pieceColor;
            }

            public PieceColor Side { get { return side; } }
            public abstract void Draw(GameTime gameTime);
            public abstract void Update(Board board, GameTime gameTime);
            public abstract void HandleInput(InputState inputState, GameTime gameTime);
        }
    }
}
