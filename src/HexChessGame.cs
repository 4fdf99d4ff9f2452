using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using HexChessBoard.PlayerComponents;

namespace HexChessBoard
{
    /// <summary>
    /// Shows the setup menu until a game is started, then hands input, updates and drawing to that
    /// game's Board. Leaving a game unloads the content it loaded and returns to the menu.
    /// </summary>
    public sealed class HexChessGame : Game
    {
        #region Game Variables
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont menuFont;
        /// <summary>
        /// Updated once per frame, before the menu or the board reads it.
        /// </summary>
        public readonly InputState Input = new InputState();
        /// <summary>
        /// Null while the setup menu shows. Each game loads its content through its own manager.
        /// </summary>
        public Board Board;
        private ContentManager boardContent;
        #endregion

        #region Setup Menu Variables
        private static readonly string[] menuEntries = { "Variant", "Players", "Difficulty", "Player 1", "Start Game", "Exit" };
        /// <summary>
        /// Glinsky and Hex share a value, so the variant's name is not left to ToString.
        /// </summary>
        private static readonly string[] variantNames = { "Glinsky", "McCooey", "Shafran" };
        public int SelectedEntry;
        public GameVariant Variant = GameVariant.Glinsky;
        public int NumPlayers = 1;
        public Difficulty Difficulty = Difficulty.Easy;
        public PieceColor Player1Color = PieceColor.White;
        /// <summary>
        /// The index that pressed Select on Start Game plays first; player 2 takes the next index.
        /// </summary>
        private PlayerIndex[] playerIndices = new PlayerIndex[2];
        #endregion

        public HexChessGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // Done once per program, so every game after it plays a little differently.
            Evaluation.RandomizeArrays();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            menuFont = Content.Load<SpriteFont>("Fonts/gamefont");
        }

        #region Update and Input
        protected override void Update(GameTime gameTime)
        {
            Input.Update();
            HandleInput(gameTime);
            if (Board != null)
            {
                // The computer plays its move onto the board from another thread, under this lock.
                lock (Board)
                {
                    Board.Update(gameTime);
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// The menu reads input from any player; during a game the board passes it to the player
        /// whose turn it is.
        /// </summary>
        public void HandleInput(GameTime gameTime)
        {
            PlayerIndex playerIndex;
            if (Board == null)
            {
                if (Input.IsMenuUp(null))
                {
                    SelectedEntry = (SelectedEntry + menuEntries.Length - 1) % menuEntries.Length;
                }
                else if (Input.IsMenuDown(null))
                {
                    SelectedEntry = (SelectedEntry + 1) % menuEntries.Length;
                }
                else if (Input.IsMenuSelect(null, out playerIndex))
                {
                    switch (SelectedEntry)
                    {
                        case 0:
                            Variant = (GameVariant)(((int)Variant + 1) % variantNames.Length);
                            break;
                        case 1:
                            NumPlayers = NumPlayers == 1 ? 2 : 1;
                            break;
                        case 2:
                            Difficulty = Difficulty == Difficulty.Hard ? Difficulty.Easy : Difficulty + 1;
                            break;
                        case 3:
                            Player1Color = Player1Color == PieceColor.White ? PieceColor.Black : PieceColor.White;
                            break;
                        case 4:
                            playerIndices[0] = playerIndex;
                            playerIndices[1] = (PlayerIndex)(((int)playerIndex + 1) % InputState.MaxInputs);
                            StartGame();
                            break;
                        case 5:
                            Exit();
                            break;
                    }
                }
                else if (Input.IsMenuCancel(null, out playerIndex))
                {
                    Exit();
                }
            }
            // The same end test Board uses to show Restart (A) and Quit (B).
            else if (Board.Stalemate || Board.WhiteCheckmate || Board.BlackCheckmate || Board.FiftyMoveCount >= 100 || Board.RepeatedMoveCount >= 3)
            {
                if (Input.IsMenuSelect(null, out playerIndex))
                {
                    LeaveGame();
                    StartGame();
                }
                else if (Input.IsMenuCancel(null, out playerIndex))
                {
                    LeaveGame();
                }
            }
            else if (Input.IsPauseGame(null))
            {
                LeaveGame();
            }
            else
            {
                Board.HandleInput(Input, gameTime);
            }
        }

        private void StartGame()
        {
            boardContent = new ContentManager(Services, Content.RootDirectory);
            Viewport viewport = GraphicsDevice.Viewport;
            Board = new Board(boardContent, Variant, Difficulty, NumPlayers, Player1Color,
                new Vector2(viewport.Width, viewport.Height), viewport, playerIndices);
        }

        /// <summary>
        /// Unloading disposes the board's sounds, which tells a search still running on the
        /// thread pool not to play onto the board that was left.
        /// </summary>
        private void LeaveGame()
        {
            lock (Board)
            {
                boardContent.Unload();
            }
            boardContent = null;
            Board = null;
        }
        #endregion

        #region Draw
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            if (Board != null)
            {
                // SpriteBatch leaves these changed after each frame's overlay.
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                GraphicsDevice.BlendState = BlendState.Opaque;
                GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
                lock (Board)
                {
                    Board.Draw(gameTime, spriteBatch, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
                }
            }
            else
            {
                string[] values = { variantNames[(int)Variant], NumPlayers.ToString(), Difficulty.ToString(), Player1Color.ToString(), "", "" };
                spriteBatch.Begin();
                for (int i = 0; i < menuEntries.Length; i++)
                {
                    string text = values[i] == "" ? menuEntries[i] : menuEntries[i] + ": " + values[i];
                    Vector2 size = menuFont.MeasureString(text);
                    spriteBatch.DrawString(menuFont, text, new Vector2((GraphicsDevice.Viewport.Width - size.X) / 2, 220 + i * 48),
                        i == SelectedEntry ? Color.Yellow : Color.White);
                }
                spriteBatch.End();
            }
            base.Draw(gameTime);
        }
        #endregion
    }
}
