/*
 * Holds the state of a hexagonal chess game and renders it every frame, both as 3D models and as a
 * 2D overlay. The state covers the tile array, the move list, king positions, castling flags,
 * check flags and draw counters. The main constructor builds and fills the tiles for the chosen
 * variant and computes White's first moves. It then creates the two players and loads every model,
 * font, sound and texture; the copy constructor rebuilds only the game state, with no players or
 * graphics. Update and HandleInput forward work to the player whose Side matches CurrentTurn, with
 * separate routing while isAIThinking is set, and Draw renders through the camera of the player it
 * picks for that frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using HexChessBoard.PlayerComponents;

namespace HexChessBoard
{
    /// <summary>
    /// Nearly all game state is exposed as public fields, so any code holding the board can read
    /// and write it directly. Only variant and tiles sit behind read-only properties, and Tiles
    /// returns the array itself, so the tiles inside it can still be changed from outside.
    /// </summary>
    public sealed class Board
    {
        #region Board Variables
        /// <summary>
        /// Set once in each constructor; it chooses both the tile layout and the starting piece
        /// placement, and the copy constructor needs it before it can rebuild the tiles.
        /// </summary>
        private GameVariant variant;
        public GameVariant Variant
        {
            get { return variant; }
        }
        /// <summary>
        /// Built by BoardConstructor for the variant. The copy constructor looks tiles up by
        /// IndexInArray, so a tile's IndexInArray is expected to equal its position in this array;
        /// WhiteKing and BlackKing are indexes into it as well.
        /// </summary>
        private Tile[] tiles;
        /// <summary>
        /// Returns the live array rather than a copy, so writes through it change this board.
        /// </summary>
        public Tile[] Tiles
        {
            get { return tiles; }
        }
        #endregion

        #region Player Variables
        /// <summary>
        /// Moves in the order they were played; Draw uses only the last entry, for the "x to y"
        /// banner and its icons.
        /// </summary>
        public List<Move> Moves;
        /// <summary>
        /// Starts as White, which matches the constructor computing White's available moves. Draw,
        /// Update and HandleInput pick the acting player by comparing each player's Side with this
        /// value.
        /// </summary>
        public PieceColor CurrentTurn = PieceColor.White;
        /// <summary>
        /// Tile indexes of the two kings, set per variant right after the pieces are placed (51 and
        /// 60 for Glinsky and McCooey, 30 and 39 for Shafran) and carried over by the copy
        /// constructor.
        /// </summary>
        public int WhiteKing;
        public int BlackKing;
        /// <summary>
        /// Draw treats these as counts of castling options. A value of 2 shows both "Castle Long"
        /// and "Castle Short" hints and 1 shows only "Castle Short"; any other value shows nothing.
        /// The Queen fields drive the left-hand hints (left shoulder and X) and the Bishop fields
        /// drive the right-hand ones (right shoulder and Y).
        /// </summary>
        public short CanCastleWhiteBishop;
        public short CanCastleWhiteQueen;
        public short CanCastleBlackBishop;
        public short CanCastleBlackQueen;
        /// <summary>
        /// Captured pieces listed per colour, drawn in rows of three beside the board. Draw has no
        /// King case, so a King entry is never drawn, and an entry of PieceType.Dead is drawn with
        /// the pawn icon.
        /// </summary>
        public List<PieceType> WhitePiecesDead = new List<PieceType>();
        public List<PieceType> BlackPiecesDead = new List<PieceType>();
        /// <summary>
        /// Carried over by the copy constructor; nothing in this class reads it.
        /// </summary>
        public int Score;
        /// <summary>
        /// Draw uses these to choose between the check and checkmate king icons beside the last
        /// move. Either checkmate flag also stops Update from running the players and brings up the
        /// Restart and Quit prompts.
        /// </summary>
        public bool WhiteCheck = false;
        public bool BlackCheck = false;
        public bool WhiteCheckmate = false;
        public bool BlackCheckmate = false;
        //Draws
        public bool Stalemate = false;
        /// <summary>
        /// Copied entry by entry in the copy constructor, so the copy gets its own list; this class
        /// does not read it otherwise.
        /// </summary>
        public List<string> BoardPositions = new List<string>();
        /// <summary>
        /// Tile indexes. When displayAvailable is 0, a highlighted move tile whose index is in this
        /// list is tinted with tileColorAttackable instead of tileColorMoveable. The copy
        /// constructor does not carry it over.
        /// </summary>
        public List<int> OpposingMoves = new List<int>();
        /// <summary>
        /// Neither shown nor copied in this class.
        /// </summary>
        public short WhiteRepeatedMoveCount;
        /// <summary>
        /// Draw shows a "Threefold Repetition" banner once this is above 1. At 3 or more, Update
        /// stops running the players and Draw shows Restart and Quit. For example, a value of 2
        /// shows "Threefold Repetition: 2", and the next increment ends play.
        /// </summary>
        public short RepeatedMoveCount;
        /// <summary>
        /// The "Fifty Move" banner appears at 50 and above, and play stops at 100. When both
        /// counters qualify, a single combined banner shows both values.
        /// </summary>
        public short FiftyMoveCount;
        #endregion

        #region Board Graphics
        /// <summary>
        /// spriteFont is used for the last move, the stalemate text and the control hints;
        /// spriteFontMed is used for Restart and Quit; spriteFontSmall is used for the draw-counter
        /// banner.
        /// </summary>
        private SpriteFont spriteFont, spriteFontMed, spriteFontSmall;
        /// <summary>
        /// Runs from 0 to 1. Update moves it toward 1 while the AI thinks and back toward 0
        /// otherwise, and Draw uses it to scale how strongly the AI icon pulses.
        /// </summary>
        private float thinkingFade;
        /// <summary>
        /// RGB colour vectors passed to DrawSupport.DrawModel. Tiles drawn in their own colour get
        /// Vector3.Zero instead.
        /// </summary>
        private Vector3 tileColorMoveable = new Vector3(0, 0.8f, 0);
        private Vector3 tileColorAttackable = new Vector3(0.8f, 0, 0);
        private Vector3 pieceColor = new Vector3(0.2f, 0.2f, 0.2f);
        private Vector3 selectedColor = new Vector3(0, 0.5f, 0);
        private Vector3 attackableColor = new Vector3(0.5f, 0, 0);
        /// <summary>
        /// Scratch value set for every tile in Draw, just before that tile's piece is drawn with
        /// it.
        /// </summary>
        private Vector3 currentColor;
        /// <summary>
        /// Loaded in the constructor but never played in this class; they are public so other code
        /// can play them.
        /// </summary>
        public SoundEffect moveSound, captureSound, timerSound, endSound, checkSound;
        /// <summary>
        /// gradient is stretched as a translucent backdrop behind every banner and panel, tinted
        /// 50% grey at half alpha.
        /// </summary>
        private Texture2D ai, gradient;
        /// <summary>
        /// Controller button icons used in the promotion panel, the control hints and the Restart
        /// and Quit prompts.
        /// </summary>
        private Texture2D aButton, bButton, xButton, yButton;
        private Texture2D leftShoulder, rightShoulder;

        //Black and white texts for dead pieces
        private Texture2D pawnWhiteTex, pawnBlackTex;
        /// <summary>
        /// Piece icons come in a white and a black set. Draw swaps sets to show the captured piece,
        /// which always has the opposite colour to the piece that moved.
        /// </summary>
        private Texture2D rookWhiteTex, rookBlackTex;
        private Texture2D knightWhiteTex, knightBlackTex;
        private Texture2D bishopWhiteTex, bishopBlackTex;
        private Texture2D queenWhiteTex, queenBlackTex;
        private Texture2D kingWhiteTex, kingBlackTex;
        /// <summary>
        /// King icons that replace the plain king icon beside the last move when that side is in
        /// check or checkmate.
        /// </summary>
        private Texture2D kingWhiteCheckTex, kingBlackCheckTex;
        private Texture2D kingWhiteCheckmateTex, kingBlackCheckmateTex;

        //models used for drawing
        private Model tileDark, tileLight, tileGrey, containerWhite, containerBlack;
        /// <summary>
        /// Each model is drawn together with the transform array of the same name; the two must
        /// stay paired.
        /// </summary>
        private Model starWhite, starBlack, diamondWhite, diamondBlack;
        private Model pawnWhite, pawnBlack, rookWhite, rookBlack, knightWhite, knightBlack;
        private Model bishopWhite, bishopBlack, queenWhite, queenBlack, kingWhite, kingBlack;

        //transforms used for drawing
        private Matrix[] tileDarkTransforms, tileLightTransforms, tileGrayTransforms, containerWhiteTransforms, containerBlackTransforms;
        /// <summary>
        /// Each array is sized to its model's bone count and filled once with absolute bone
        /// transforms in the main constructor. None of them is refreshed later.
        /// </summary>
        private Matrix[] starWhiteTransforms, starBlackTransforms, diamondWhiteTransforms, diamondBlackTransforms;
        private Matrix[] pawnWhiteTransforms, pawnBlackTransforms, rookWhiteTransforms, rookBlackTransforms, knightWhiteTransforms, knightBlackTransforms;
        private Matrix[] bishopWhiteTransforms, bishopBlackTransforms, queenWhiteTransforms, queenBlackTransforms, kingWhiteTransforms, kingBlackTransforms;
        #endregion

        #region Board AI Variables

        /// <summary>
        /// Chosen again at the start of every Draw. Its camera, cursor, source tile and display
        /// modes decide what is drawn that frame.
        /// </summary>
        private PlayerComponents.Player curPlayer;
        /// <summary>
        /// A value of 1 creates an AI as the second player. Draw only switches cameras between
        /// players when this is exactly 2.
        /// </summary>
        public int numPlayers;
        /// <summary>
        /// The colour of players[0]. Together with isPlayer2AI it decides which side of the screen
        /// shows the AI icon.
        /// </summary>
        public PieceColor player1Color;
        /// <summary>
        /// Public and set by other code. While it is true, Update feeds only players[0],
        /// HandleInput forwards a fixed set of keys to players[0], and the control hints are
        /// hidden.
        /// </summary>
        public bool isAIThinking = false;
        /// <summary>
        /// True only when the main constructor made players[1] a PlayerAI.
        /// </summary>
        private bool isPlayer2AI;
        /// <summary>
        /// Always two entries. Index 0 is the local player built from playerIndices[0] and the
        /// first player's colour, and index 1 has the opposite colour.
        /// </summary>
        private PlayerComponents.Player[] players;
        /// <summary>
        /// Besides being kept for the players, its numeric value is added to the Moves capacity in
        /// the copy constructor.
        /// </summary>
        public Difficulty difficulty;
        #endregion

        #region Board Constructor Methods
        /// <summary>
        /// Requires at least one entry in playerIndices, and two unless p_NumPlayers is 1. All
        /// assets are loaded after the game state and players are set up, and every asset name must
        /// exist in the content project, because ContentManager.Load throws when an asset is
        /// missing.
        /// </summary>
        public Board(ContentManager content, GameVariant p_Variant, Difficulty p_difficulty, int p_NumPlayers, PieceColor p_Player1Color,
            Vector2 screenSize, Viewport viewport, PlayerIndex[] playerIndices)
        {
            //initalize our list to track moves
            Moves = new List<Move>(128);
            // Kept on the board so the copy constructor can pass it on.
            difficulty = p_difficulty;
            player1Color = p_Player1Color;

            //constuct the board based on game variant
            variant = p_Variant;
            // Glinsky and McCooey share one tile layout and Shafran has its own; the piece setup
            // is chosen separately below.
            switch (variant)
            {
                case GameVariant.Glinsky:
                case GameVariant.McCooey:
                    BoardConstructor.ConstructTilesGlinskiMcCooey(ref tiles);
                    break;
                case GameVariant.Shafran:
                    BoardConstructor.ConstructTilesShafran(ref tiles);
                    break;
            }

            //construct pieces based on game variant
            switch (variant)
            {
                // Placement and king indexes are set together, so WhiteKing and BlackKing match
                // where BoardConstructor put the kings.
                case GameVariant.Glinsky:
                    BoardConstructor.PlaceGlinksi(ref tiles);
                    WhiteKing = 51;
                    BlackKing = 60;
                    break;
                case GameVariant.McCooey:
                    BoardConstructor.PlaceMcCooey(ref tiles);
                    WhiteKing = 51;
                    BlackKing = 60;
                    break;
                case GameVariant.Shafran:
                    BoardConstructor.PlaceShafran(ref tiles);
                    // Shafran uses a different tile layout, so its king indexes differ from the
                    // other two variants.
                    WhiteKing = 30;
                    BlackKing = 39;
                    break;
            }

            // Runs after the pieces are placed and takes the variant, so each tile's model
            // position fits this layout.
            BoardConstructor.PlaceModelPositions(ref tiles, variant);

            // Fills White's available moves before the first frame, because CurrentTurn starts as
            // White and Draw and the players read AvailableMoves straight from the tiles.
            BoardSupport.GetAllSideAvailableMoves(this, PieceColor.White, true);

            //initialize players;
            numPlayers = p_NumPlayers;
            // Players are created after the tiles and first moves exist, because each receives
            // this board in its constructor.
            players = new Player[2];
            players[0] = new PlayerLocal(playerIndices[0], p_Player1Color, this, screenSize, viewport);
            // Only exactly 1 makes an AI; any other count builds a second local player that needs
            // playerIndices[1].
            if (p_NumPlayers == 1)
            {
                // The AI always takes the colour opposite to the first player.
                players[1] = new PlayerAI(this, p_Player1Color == PieceColor.White ? PieceColor.Black : PieceColor.White);
                isPlayer2AI = true;
            }
            else
            {
                // The second local player takes the opposite colour and its own controller index.
                players[1] = new PlayerLocal(playerIndices[1], p_Player1Color == PieceColor.White ? PieceColor.Black : PieceColor.White,
                    this, screenSize, viewport);
                isPlayer2AI = false;
            }

            //load in graphics
            //Models
            tileDark = content.Load<Model>("Models/hex_dark");
            // Model asset paths are relative to the content root; each model is paired later with
            // a transform array of the same name.
            tileLight = content.Load<Model>("Models/hex_light");
            tileGrey = content.Load<Model>("Models/hex_grey");
            containerWhite = content.Load<Model>("Models/container_white");
            containerBlack = content.Load<Model>("Models/container_black");
            diamondWhite = content.Load<Model>("Models/diamond_white");
            diamondBlack = content.Load<Model>("Models/diamond_black");
            starWhite = content.Load<Model>("Models/star_white");
            starBlack = content.Load<Model>("Models/star_black");
            pawnWhite = content.Load<Model>("Models/pawn_white");
            pawnBlack = content.Load<Model>("Models/pawn_black");
            rookWhite = content.Load<Model>("Models/rook_white");
            rookBlack = content.Load<Model>("Models/rook_black");
            knightWhite = content.Load<Model>("Models/knight_white");
            knightBlack = content.Load<Model>("Models/knight_black");
            bishopWhite = content.Load<Model>("Models/bishop_white");
            bishopBlack = content.Load<Model>("Models/bishop_black");
            queenWhite = content.Load<Model>("Models/queen_white");
            queenBlack = content.Load<Model>("Models/queen_black");
            kingWhite = content.Load<Model>("Models/king_white");
            kingBlack = content.Load<Model>("Models/king_black");

            //Transforms
            tileDarkTransforms = new Matrix[tileDark.Bones.Count];
            // Each array must have one entry per bone before CopyAbsoluteBoneTransformsTo can fill
            // it, which is why these allocations come first.
            tileLightTransforms = new Matrix[tileLight.Bones.Count];
            tileGrayTransforms = new Matrix[tileGrey.Bones.Count];
            containerWhiteTransforms = new Matrix[containerWhite.Bones.Count];
            containerBlackTransforms = new Matrix[containerBlack.Bones.Count];
            diamondWhiteTransforms = new Matrix[diamondWhite.Bones.Count];
            diamondBlackTransforms = new Matrix[diamondBlack.Bones.Count];
            starWhiteTransforms = new Matrix[starWhite.Bones.Count];
            starBlackTransforms = new Matrix[starBlack.Bones.Count];
            pawnWhiteTransforms = new Matrix[pawnWhite.Bones.Count];
            pawnBlackTransforms = new Matrix[pawnBlack.Bones.Count];
            rookWhiteTransforms = new Matrix[rookWhite.Bones.Count];
            rookBlackTransforms = new Matrix[rookBlack.Bones.Count];
            knightWhiteTransforms = new Matrix[knightWhite.Bones.Count];
            knightBlackTransforms = new Matrix[knightBlack.Bones.Count];
            bishopWhiteTransforms = new Matrix[bishopWhite.Bones.Count];
            bishopBlackTransforms = new Matrix[bishopBlack.Bones.Count];
            queenWhiteTransforms = new Matrix[queenWhite.Bones.Count];
            queenBlackTransforms = new Matrix[queenBlack.Bones.Count];
            kingWhiteTransforms = new Matrix[kingWhite.Bones.Count];
            kingBlackTransforms = new Matrix[kingBlack.Bones.Count];

            //copy transforms
            tileDark.CopyAbsoluteBoneTransformsTo(tileDarkTransforms);
            // Fills each array with the model's bones already combined with their parents, so
            // drawing does not need to walk the bone tree.
            tileLight.CopyAbsoluteBoneTransformsTo(tileLightTransforms);
            tileGrey.CopyAbsoluteBoneTransformsTo(tileGrayTransforms);
            containerWhite.CopyAbsoluteBoneTransformsTo(containerWhiteTransforms);
            containerBlack.CopyAbsoluteBoneTransformsTo(containerBlackTransforms);
            diamondWhite.CopyAbsoluteBoneTransformsTo(diamondWhiteTransforms);
            diamondBlack.CopyAbsoluteBoneTransformsTo(diamondBlackTransforms);
            starWhite.CopyAbsoluteBoneTransformsTo(starWhiteTransforms);
            starBlack.CopyAbsoluteBoneTransformsTo(starBlackTransforms);
            pawnWhite.CopyAbsoluteBoneTransformsTo(pawnWhiteTransforms);
            pawnBlack.CopyAbsoluteBoneTransformsTo(pawnBlackTransforms);
            rookWhite.CopyAbsoluteBoneTransformsTo(rookWhiteTransforms);
            rookBlack.CopyAbsoluteBoneTransformsTo(rookBlackTransforms);
            knightWhite.CopyAbsoluteBoneTransformsTo(knightWhiteTransforms);
            knightBlack.CopyAbsoluteBoneTransformsTo(knightBlackTransforms);
            bishopWhite.CopyAbsoluteBoneTransformsTo(bishopWhiteTransforms);
            bishopBlack.CopyAbsoluteBoneTransformsTo(bishopBlackTransforms);
            queenWhite.CopyAbsoluteBoneTransformsTo(queenWhiteTransforms);
            queenBlack.CopyAbsoluteBoneTransformsTo(queenBlackTransforms);
            kingWhite.CopyAbsoluteBoneTransformsTo(kingWhiteTransforms);
            kingBlack.CopyAbsoluteBoneTransformsTo(kingBlackTransforms);

            //Sprite font
            spriteFont = content.Load<SpriteFont>("Fonts/gamefont");
            // Three sizes of the game font; Draw measures text with them to centre or right-align
            // it.
            spriteFontMed = content.Load<SpriteFont>("Fonts/gamefontMed");
            spriteFontSmall = content.Load<SpriteFont>("Fonts/gamefontSmall");

            //sounds
            moveSound = content.Load<SoundEffect>("Sounds/move");
            // Loaded here but not played anywhere in this class.
            captureSound = content.Load<SoundEffect>("Sounds/capture");
            endSound = content.Load<SoundEffect>("Sounds/end");
            timerSound = content.Load<SoundEffect>("Sounds/timer");
            checkSound = content.Load<SoundEffect>("Sounds/check");

            //textures
            ai = content.Load<Texture2D>("Textures/ai");
            // gradient is reused as the backdrop of every translucent banner and panel.
            gradient = content.Load<Texture2D>("Textures/ScreenManagement/gradient");
            aButton = content.Load<Texture2D>("Textures/xboxControllerButtonA");
            bButton = content.Load<Texture2D>("Textures/xboxControllerButtonB");
            xButton = content.Load<Texture2D>("Textures/xboxControllerButtonX");
            yButton = content.Load<Texture2D>("Textures/xboxControllerButtonY");
            leftShoulder = content.Load<Texture2D>("Textures/xboxControllerLeftShoulder");
            rightShoulder = content.Load<Texture2D>("Textures/xboxControllerRightShoulder");

            //Piece Textures
            pawnWhiteTex = content.Load<Texture2D>("Textures/pawn_white");
            // The 2D piece icons for captured pieces, the last-move banner and the promotion
            // panel.
            pawnBlackTex = content.Load<Texture2D>("Textures/pawn_black");
            rookWhiteTex = content.Load<Texture2D>("Textures/rook_white");
            rookBlackTex = content.Load<Texture2D>("Textures/rook_black");
            knightWhiteTex = content.Load<Texture2D>("Textures/knight_white");
            knightBlackTex = content.Load<Texture2D>("Textures/knight_black");
            bishopWhiteTex = content.Load<Texture2D>("Textures/bishop_white");
            bishopBlackTex = content.Load<Texture2D>("Textures/bishop_black");
            queenWhiteTex = content.Load<Texture2D>("Textures/queen_white");
            queenBlackTex = content.Load<Texture2D>("Textures/queen_black");
            kingWhiteTex = content.Load<Texture2D>("Textures/king_white");
            kingBlackTex = content.Load<Texture2D>("Textures/king_black");
            // Only drawn beside the last move, replacing the plain king icon when a side is in
            // check or checkmate.
            kingWhiteCheckTex = content.Load<Texture2D>("Textures/king_white_check");
            kingBlackCheckTex = content.Load<Texture2D>("Textures/king_black_check");
            kingWhiteCheckmateTex = content.Load<Texture2D>("Textures/king_white_checkmate");
            kingBlackCheckmateTex = content.Load<Texture2D>("Textures/king_black_checkmate");
        }

        //Copy constructor
        public Board(Board p_Board)
        {
            //initalize our list to track moves
            Moves = new List<Move>(p_Board.Moves.Count + (short)p_Board.difficulty);

            // The variant is needed first because a fresh tile array is built from it; tiles are
            // never shared with the source board.
            variant = p_Board.variant;
            switch (variant)
            {
                case GameVariant.Glinsky:
                case GameVariant.McCooey:
                    BoardConstructor.ConstructTilesGlinskiMcCooey(ref tiles);
                    break;
                case GameVariant.Shafran:
                    BoardConstructor.ConstructTilesShafran(ref tiles);
                    break;
            }

            //We want a deep copy of thsi, not a shallow copy
            for (int i = 0; i < tiles.Length; i++)
            {
                // Only occupied tiles are copied, so empty tiles keep whatever the tile
                // constructor gave them, including an empty AvailableMoves list.
                if (p_Board.tiles[i] != null && p_Board.tiles[i].Piece != PieceType.Empty)
                {
                    tiles[i].Piece = p_Board.tiles[i].Piece;
                    tiles[i].Side = p_Board.tiles[i].Side;
                    tiles[i].PieceWasPawnOnStartingTile = p_Board.tiles[i].PieceWasPawnOnStartingTile;
                    tiles[i].PieceHasMoved = p_Board.tiles[i].PieceHasMoved;
                    tiles[i].WasEnPassant = p_Board.tiles[i].WasEnPassant;
                    tiles[i].EnPassantIndex = p_Board.tiles[i].EnPassantIndex;
                    for (int j = 0; j < p_Board.tiles[i].AvailableMoves.Count; j++)
                    {
                        // Each available move is looked up in this board's own array by
                        // IndexInArray, so the copy's move lists point at its own tiles and never
                        // into the source board. This relies on both arrays having been built by
                        // the same constructor method for the variant.
                        tiles[i].AvailableMoves.Add(tiles[p_Board.tiles[i].AvailableMoves[j].IndexInArray]);
                    }
                }
            }
            // King indexes are plain ints, so copying them is enough to keep them in step with the
            // copied pieces.
            WhiteKing = p_Board.WhiteKing;
            BlackKing = p_Board.BlackKing;

            // The castling counts are copied as they are, so the copy offers the same castling
            // options.
            CanCastleWhiteBishop = p_Board.CanCastleWhiteBishop;
            CanCastleWhiteQueen = p_Board.CanCastleWhiteQueen;
            CanCastleBlackQueen = p_Board.CanCastleBlackQueen;
            CanCastleBlackBishop = p_Board.CanCastleBlackBishop;

            // A new list is filled, so adding moves to the copy leaves the source's Moves
            // unchanged.
            for (int i = 0; i < p_Board.Moves.Count; i++)
            {
                Moves.Add(p_Board.Moves[i]);
            }
            // Only these turn and check fields are carried over. Stalemate, the dead-piece lists,
            // OpposingMoves and WhiteRepeatedMoveCount keep their defaults.
            Score = p_Board.Score;
            CurrentTurn = p_Board.CurrentTurn;
            WhiteCheck = p_Board.WhiteCheck;
            WhiteCheckmate = p_Board.WhiteCheckmate;
            BlackCheck = p_Board.BlackCheck;
            BlackCheckmate = p_Board.BlackCheckmate;
            // Copied entry by entry into the copy's own list.
            for (int i = 0; i < p_Board.BoardPositions.Count; i++)
            {
                BoardPositions.Add(p_Board.BoardPositions[i]);
            }
            // The draw counters are copied so the copy tracks repetition and the fifty-move count
            // from the same point.
            RepeatedMoveCount = p_Board.RepeatedMoveCount;
            FiftyMoveCount = p_Board.FiftyMoveCount;

            numPlayers = p_Board.numPlayers;
            // Both entries stay null: the copy has no players, no curPlayer and no loaded
            // graphics.
            players = new Player[2];

            // The same difficulty whose value sized the Moves capacity above.
            difficulty = p_Board.difficulty;
        }
        #endregion

        #region Board Draw and Updates
        /// <summary>
        /// Draws in three stages: a marker over the selected source piece, then every tile with its
        /// highlight and piece, then one SpriteBatch pass for banners, captured pieces, the AI
        /// icon, the promotion panel and the button hints. Tile Position values are changed along
        /// the way, so drawing also leaves tile heights altered.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, int screenWidth, int screenHeight)
        {
            // With two local players the camera follows the side to move, so each player sees the
            // board from their own view on their turn.
            if (numPlayers == 2)
            {
                if (CurrentTurn == PieceColor.White)
                {
                    if (players[0].Side == PieceColor.White)
                    {
                        curPlayer = players[0];
                    }
                    else
                    {
                        curPlayer = players[1];
                    }
                }
                else
                {
                    if (players[0].Side == PieceColor.Black)
                    {
                        curPlayer = players[0];
                    }
                    else
                    {
                        curPlayer = players[1];
                    }
                }
            }
            else
            {
                // With one player, players[0] is the local human, so their camera and cursor are
                // always used, even during the AI's turn.
                curPlayer = players[0];
            }

            // The diamond marker is drawn only while a source piece is chosen and no promotion is
            // in progress.
            if (curPlayer.SourceTile != null && !curPlayer.UpgradingPieces)
            {
                if (curPlayer.SourceTile.Piece != PieceType.Pawn)
                {
                    if (curPlayer.SourceTile.Piece == PieceType.King)
                    {
                        // Lifts the tile only for this marker draw, by piece height: 40 for King,
                        // 30 for Queen or Bishop, 15 for Rook and Knight, and 0 for Pawn, so the
                        // diamond clears the taller pieces.
                        curPlayer.SourceTile.Position = new Vector3(curPlayer.SourceTile.Position.X, 40, curPlayer.SourceTile.Position.Z);
                    }
                    else if (curPlayer.SourceTile.Piece == PieceType.Queen || curPlayer.SourceTile.Piece == PieceType.Bishop)
                    {
                        curPlayer.SourceTile.Position = new Vector3(curPlayer.SourceTile.Position.X, 30, curPlayer.SourceTile.Position.Z);
                    }
                    else
                    {
                        curPlayer.SourceTile.Position = new Vector3(curPlayer.SourceTile.Position.X, 15, curPlayer.SourceTile.Position.Z);
                    }
                }
                else
                {
                    // Pawns are short enough that the marker stays at ground height.
                    curPlayer.SourceTile.Position = new Vector3(curPlayer.SourceTile.Position.X, 0, curPlayer.SourceTile.Position.Z);
                }

                // The marker colour follows the player's side, not the piece's side.
                if (curPlayer.Side == PieceColor.White)
                {
                    DrawSupport.DrawModel(diamondWhite, curPlayer.SourceTile.ModelMatrix, diamondWhiteTransforms, curPlayer.PlayerCamera, pieceColor);
                }
                else
                {
                    DrawSupport.DrawModel(diamondBlack, curPlayer.SourceTile.ModelMatrix, diamondBlackTransforms, curPlayer.PlayerCamera, pieceColor);
                }

                // Puts the source tile back at height 0 right after the marker, so the tile and
                // its piece are drawn at ground level below.
                curPlayer.SourceTile.Position = new Vector3(curPlayer.SourceTile.Position.X, 0, curPlayer.SourceTile.Position.Z);
            }

            //Draw Board Section
            #region DrawBoard
            //Draw all the tiles
            for (int i = 0; i < tiles.Length; i++)
            {
                // displayAvailable controls move highlighting. At 0 moves are green, or red when
                // the target index is in OpposingMoves; at 1 all moves are green; at 2 or more
                // nothing is highlighted. Only tiles in the source's AvailableMoves are affected.
                if (curPlayer.displayAvailable < 2 && curPlayer.SourceTile != null && !curPlayer.UpgradingPieces && curPlayer.SourceTile.AvailableMoves.Contains(Tiles[i]))
                {
                    curPlayer.SourceTile.Position = new Vector3(curPlayer.SourceTile.Position.X, 0, curPlayer.SourceTile.Position.Z);
                    // The raised Y of 5 is left in place after drawing; the else branch sets it
                    // back to 0 on the first frame the tile is no longer highlighted.
                    Tiles[i].Position = new Vector3(Tiles[i].Position.X, 5, Tiles[i].Position.Z);
                    if (curPlayer.displayAvailable == 0)
                    {
                        // Red marks a move target that is also in OpposingMoves.
                        if (OpposingMoves.Contains(Tiles[i].IndexInArray))
                        {
                            DrawSupport.DrawModel(tileGrey, Tiles[i].ModelMatrix, tileGrayTransforms, curPlayer.PlayerCamera, tileColorAttackable);
                        }
                        else
                        {
                            DrawSupport.DrawModel(tileGrey, Tiles[i].ModelMatrix, tileGrayTransforms, curPlayer.PlayerCamera, tileColorMoveable);
                        }
                    }
                    else if (curPlayer.displayAvailable == 1)
                    {
                        // Mode 1 skips the OpposingMoves lookup and shows every target in the same
                        // green.
                        DrawSupport.DrawModel(tileGrey, Tiles[i].ModelMatrix, tileGrayTransforms, curPlayer.PlayerCamera, tileColorMoveable);
                    }
                }
                else
                {
                    // Unhighlighted tiles are drawn with their own model and a zero tint.
                    switch (Tiles[i].color)
                    {
                        case TileColor.Dark:
                            DrawSupport.DrawModel(tileDark, Tiles[i].ModelMatrix, tileDarkTransforms, curPlayer.PlayerCamera, Vector3.Zero);
                            break;
                        case TileColor.Grey:
                            DrawSupport.DrawModel(tileGrey, Tiles[i].ModelMatrix, tileGrayTransforms, curPlayer.PlayerCamera, Vector3.Zero);
                            break;
                        case TileColor.Light:
                            DrawSupport.DrawModel(tileLight, Tiles[i].ModelMatrix, tileLightTransforms, curPlayer.PlayerCamera, Vector3.Zero);
                            break;
                    }
                    // Resets any height left over from an earlier highlight.
                    Tiles[i].Position = new Vector3(Tiles[i].Position.X, 0, Tiles[i].Position.Z);
                }

                // SelectedTile is the cursor tile, so it gets a container model around it and its
                // piece gets a tint.
                if (Tiles[i] == curPlayer.SelectedTile)
                {
                    // An own piece under the cursor uses selectedColor; an enemy piece, or an
                    // empty tile, uses attackableColor.
                    if (Tiles[i].Piece != PieceType.Empty && Tiles[i].Side == curPlayer.Side)
                    {
                        currentColor = selectedColor;
                    }
                    else
                    {
                        currentColor = attackableColor;
                    }

                    // The container colour follows the current player, not the piece on the tile.
                    if (curPlayer.Side == PieceColor.White)
                    {
                        DrawSupport.DrawModel(containerWhite, Tiles[i].ModelMatrix, containerWhiteTransforms, curPlayer.PlayerCamera, pieceColor);
                    }
                    else
                    {
                        DrawSupport.DrawModel(containerBlack, Tiles[i].ModelMatrix, containerBlackTransforms, curPlayer.PlayerCamera, pieceColor);
                    }
                }
                else
                {
                    // Every other piece is drawn with the neutral pieceColor.
                    currentColor = pieceColor;
                }

                // Neither inner switch has an Empty case, so an empty tile draws no piece whatever
                // its Side holds.
                switch (Tiles[i].Side)
                {
                    case PieceColor.White:
                        switch (Tiles[i].Piece)
                        {
                            case PieceType.Pawn:
                                DrawSupport.DrawModel(pawnWhite, Tiles[i].ModelMatrix, pawnWhiteTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Rook:
                                DrawSupport.DrawModel(rookWhite, Tiles[i].ModelMatrix, rookWhiteTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Knight:
                                DrawSupport.DrawModel(knightWhite, Tiles[i].ModelMatrix, knightWhiteTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Bishop:
                                DrawSupport.DrawModel(bishopWhite, Tiles[i].ModelMatrix, bishopWhiteTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Queen:
                                DrawSupport.DrawModel(queenWhite, Tiles[i].ModelMatrix, queenWhiteTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.King:
                                DrawSupport.DrawModel(kingWhite, Tiles[i].ModelMatrix, kingWhiteTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                        }
                        break;
                    case PieceColor.Black:
                        switch (Tiles[i].Piece)
                        {
                            case PieceType.Pawn:
                                DrawSupport.DrawModel(pawnBlack, Tiles[i].ModelMatrix, pawnBlackTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Rook:
                                DrawSupport.DrawModel(rookBlack, Tiles[i].ModelMatrix, rookBlackTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Knight:
                                DrawSupport.DrawModel(knightBlack, Tiles[i].ModelMatrix, knightBlackTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Bishop:
                                DrawSupport.DrawModel(bishopBlack, Tiles[i].ModelMatrix, bishopBlackTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.Queen:
                                DrawSupport.DrawModel(queenBlack, Tiles[i].ModelMatrix, queenBlackTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                            case PieceType.King:
                                DrawSupport.DrawModel(kingBlack, Tiles[i].ModelMatrix, kingBlackTransforms, curPlayer.PlayerCamera, currentColor);
                                break;
                        }
                        break;
                }
            }
            #endregion;

            //Render Move Layer Draws the dead pieces
            #region DrawRenderLayer
            int pWidth = 0;
            // Both start at a tenth of the screen size. For example, at 1280x720, pHeight is 72
            // and the counter banner sits at y 720 - 72 - 35 = 613.
            int pHeight = 0;
            pWidth = screenWidth / 10;
            pHeight = screenHeight / 10;
            // Side length in pixels of each 2D icon; the promotion panel raises it to 64.
            int drawSize = 32;

            // Every 2D element is drawn in this one batch with default settings, after all the 3D
            // models.
            spriteBatch.Begin();
            //Draw Check counters
            if (FiftyMoveCount > 49 || RepeatedMoveCount > 1)
            {
                // Counter banners appear only in displayMode 0.
                if (curPlayer.displayMode == 0)
                {
                    // Only the fifty-move count qualifies. The backdrop spans from 20 pixels left
                    // of the centred text to its right edge, and the text starts 10 pixels in.
                    if (FiftyMoveCount > 49 && RepeatedMoveCount < 2)
                    {
                        // The width is measured on the exact string drawn next, so the backdrop
                        // fits it.
                        pWidth = (int)spriteFontSmall.MeasureString("Fifty Move: " + FiftyMoveCount).X;
                        spriteBatch.Draw(gradient, new Rectangle(screenWidth / 2 - (pWidth / 2) - 20, screenHeight - pHeight - 35, pWidth + 20, 35), new Color(0.5f, 0.5f, 0.5f, 0.5f));
                        spriteBatch.DrawString(spriteFontSmall, "Fifty Move: " + FiftyMoveCount, new Vector2(screenWidth / 2 - (pWidth / 2) - 10, screenHeight - pHeight - 35), Color.White);
                    }
                    else if (FiftyMoveCount < 50 && RepeatedMoveCount > 1)
                    {
                        pWidth = (int)spriteFontSmall.MeasureString("Threefold Repetition: " + RepeatedMoveCount.ToString()).X ;
                        spriteBatch.Draw(gradient, new Rectangle(screenWidth / 2 - (pWidth / 2) - 20, screenHeight - pHeight - 35, pWidth + 20, 35), new Color(0.5f, 0.5f, 0.5f, 0.5f));
                        spriteBatch.DrawString(spriteFontSmall, "Threefold Repetition: " + RepeatedMoveCount.ToString(), new Vector2(screenWidth / 2 - (pWidth / 2) - 10, screenHeight - pHeight - 35), Color.White);
                    }
                    else
                    {
                        // The combined width adds the two measured parts plus 20 pixels of
                        // padding, and the backdrop and text are centred on it.
                        pWidth = (int)spriteFontSmall.MeasureString("Fifty Move: " + FiftyMoveCount + "   ").X +
                                 (int)spriteFontSmall.MeasureString("Threefold Repetition: " + RepeatedMoveCount.ToString()).X + 20;
                        spriteBatch.Draw(gradient, new Rectangle(screenWidth / 2 - (pWidth / 2) - 20, screenHeight - pHeight - 35, pWidth + 20, 35), new Color(0.5f, 0.5f, 0.5f, 0.5f));
                        spriteBatch.DrawString(spriteFontSmall, "Fifty Move: " + FiftyMoveCount + "   Threefold Repetition: " + RepeatedMoveCount, 
                            new Vector2(screenWidth / 2 - (pWidth / 2) - 5, screenHeight - pHeight - 35), Color.White);
                    }
                }
            }
            // Resets the layout origin to a tenth of the screen plus 20. For example, at 720
            // pixels high, pHeight is 92.
            pWidth = pHeight = 20;
            pWidth = screenWidth / 10 + 20;
            pHeight = screenHeight / 10 + 20;
            //Draw Stalemate
            if (Stalemate)
            {
                // At 1280x720 the backdrop is 256 pixels wide from x 512, at y (92 + 32) * 2 - 10
                // = 238, with a height of 124.
                spriteBatch.Draw(gradient, new Rectangle(screenWidth / 2 - drawSize * 4, (pHeight + drawSize) * 2 - 10, drawSize * 8, pHeight + drawSize), new Color(0.5f, 0.5f, 0.5f, 0.5f));
                spriteBatch.DrawString(spriteFont, "Stalemate", new Vector2(screenWidth / 2 - (int)spriteFont.MeasureString("Stalemate").X / 2
                            , (pHeight + drawSize) * 2 - 5), Color.White);
            }

            //This draw need to be here so the lastmove displays infront of the dead pieces
            if (Moves.Count > 0 && curPlayer.displayMode < 2)
            {
                // Backdrop 320 pixels wide, centred, starting 10 pixels above pHeight so the
                // 32-pixel icons and the text fit inside.
                spriteBatch.Draw(gradient, new Rectangle(screenWidth / 2 - drawSize * 5, pHeight - 10, drawSize * 10, 20 + drawSize), new Color(0.5f, 0.5f, 0.5f, 0.5f));
                // Ranks are stored from 0, so 1 is added for display; a stored rank of 0 shows as
                // 1.
                int srcRank = (int)tiles[Moves[Moves.Count - 1].SourceTileIndex].rank + 1;
                int dstRank = (int)tiles[Moves[Moves.Count - 1].DestTileIndex].rank + 1;
                // Built as source file and rank, " to ", then destination file and rank, using
                // each file's ToString text.
                string lastMoveString = tiles[Moves[Moves.Count - 1].SourceTileIndex].file.ToString() + srcRank
                    + " to " + tiles[Moves[Moves.Count - 1].DestTileIndex].file.ToString() + dstRank;
                // The x where the centred text ends; the captured-piece icon is drawn from there,
                // and the moving piece's icon ends where the text begins.
                pWidth = screenWidth / 2 + (int)spriteFont.MeasureString(lastMoveString).X / 2;

                //Draw the Piece you moved and who it moved to with a test (x to y);
                switch (Moves[Moves.Count - 1].SourceTileSide)
                {
                    case PieceColor.White:
                        switch (Moves[Moves.Count - 1].SourceTilePiece)
                        {
                            case PieceType.Pawn:
                                // The moving piece's icon is placed one icon width left of where
                                // the centred text starts.
                                spriteBatch.Draw(pawnWhiteTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Rook:
                                spriteBatch.Draw(rookWhiteTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Knight:
                                spriteBatch.Draw(knightWhiteTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Bishop:
                                spriteBatch.Draw(bishopWhiteTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Queen:
                                spriteBatch.Draw(queenWhiteTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.King:
                                spriteBatch.Draw(kingWhiteTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                        }
                        // A captured piece is the opposite colour, so the black icons are used
                        // after a white move.
                        switch (Moves[Moves.Count - 1].DestTilePiece)
                        {
                            case PieceType.Pawn:
                                spriteBatch.Draw(pawnBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Rook:
                                spriteBatch.Draw(rookBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Knight:
                                spriteBatch.Draw(knightBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Bishop:
                                spriteBatch.Draw(bishopBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Queen:
                                spriteBatch.Draw(queenBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.King:
                                spriteBatch.Draw(kingBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                        }
                        // With a capture, the check icon moves one slot right to sit after the
                        // captured piece; without one it takes the captured piece's slot.
                        if (Moves[Moves.Count - 1].DestTilePiece != PieceType.Empty)
                        {
                            if (BlackCheckmate)
                            {
                                spriteBatch.Draw(kingBlackCheckmateTex, new Rectangle(pWidth + drawSize, pHeight, drawSize, drawSize), Color.White);
                            }
                            else if (BlackCheck)
                            {
                                spriteBatch.Draw(kingBlackCheckTex, new Rectangle(pWidth + drawSize, pHeight, drawSize, drawSize), Color.White);
                            }
                        }
                        else
                        {
                            if (BlackCheckmate)
                            {
                                spriteBatch.Draw(kingBlackCheckmateTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                            }
                            else if (BlackCheck)
                            {
                                spriteBatch.Draw(kingBlackCheckTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                            }
                        }
                        break;
                    case PieceColor.Black:
                        // Mirrors the white case, with the colours swapped.
                        switch (Moves[Moves.Count - 1].SourceTilePiece)
                        {
                            case PieceType.Pawn:
                                spriteBatch.Draw(pawnBlackTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Rook:
                                spriteBatch.Draw(rookBlackTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Knight:
                                spriteBatch.Draw(knightBlackTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Bishop:
                                spriteBatch.Draw(bishopBlackTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Queen:
                                spriteBatch.Draw(queenBlackTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.King:
                                spriteBatch.Draw(kingBlackTex, new Rectangle(screenWidth / 2 - drawSize - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight, drawSize, drawSize), Color.White);
                                break;
                        }
                        // After a black move, any captured piece is white.
                        switch (Moves[Moves.Count - 1].DestTilePiece)
                        {
                            case PieceType.Pawn:
                                spriteBatch.Draw(pawnWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Rook:
                                spriteBatch.Draw(rookWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Knight:
                                spriteBatch.Draw(knightWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Bishop:
                                spriteBatch.Draw(bishopWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.Queen:
                                spriteBatch.Draw(queenWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                            case PieceType.King:
                                spriteBatch.Draw(kingWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                                break;
                        }
                        // The White flags are shown here because the side that just moved was
                        // Black.
                        if (Moves[Moves.Count - 1].DestTilePiece != PieceType.Empty)
                        {
                            if (WhiteCheckmate)
                            {
                                spriteBatch.Draw(kingWhiteCheckmateTex, new Rectangle(pWidth + drawSize, pHeight, drawSize, drawSize), Color.White);
                            }
                            else if (WhiteCheck)
                            {
                                spriteBatch.Draw(kingWhiteCheckTex, new Rectangle(pWidth + drawSize, pHeight, drawSize, drawSize), Color.White);
                            }
                        }
                        else
                        {
                            if (WhiteCheckmate)
                            {
                                spriteBatch.Draw(kingWhiteCheckmateTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                            }
                            else if (WhiteCheck)
                            {
                                spriteBatch.Draw(kingWhiteCheckTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                            }
                        }
                        break;
                }

                // Drawn last in this block so the text sits above the backdrop and between the two
                // icons.
                spriteBatch.DrawString(spriteFont, lastMoveString, new Vector2(screenWidth / 2 - (int)spriteFont.MeasureString(lastMoveString).X / 2, pHeight - 5), Color.White);
            }
            pWidth = 20;
            pHeight = 20;
            pWidth = screenWidth / 10 + 20;
            // Same origin as before. At 1280 pixels wide, white captures start at x 148.
            pHeight = screenHeight / 10 + 20;
            //Draw Dead Pieces
            for (int i = 0; i < WhitePiecesDead.Count; i++, pWidth += drawSize)
            {
                // Three icons per row. For example, with a width of 1280, i = 0, 1 and 2 land at x
                // 148, 180 and 212, and i = 3 starts a new row at x 148, one icon lower.
                if (i > 0 && i % 3 == 0)
                {
                    pHeight += drawSize;
                    pWidth = 20;
                    pWidth = screenWidth / 10 + 20;
                }

                // Kings have no case and are never drawn; PieceType.Dead falls through to the pawn
                // icon.
                switch (WhitePiecesDead[i])
                {
                    case PieceType.Dead:
                    case PieceType.Pawn:
                        spriteBatch.Draw(pawnWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Rook:
                        spriteBatch.Draw(rookWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Knight:
                        spriteBatch.Draw(knightWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Bishop:
                        spriteBatch.Draw(bishopWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Queen:
                        spriteBatch.Draw(queenWhiteTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                }
            }
            //Draw the AI icon
            if (isPlayer2AI && player1Color == PieceColor.White)
            {
                // The icon sits under the white captures, 42 pixels below the top of the last row
                // (134 when no piece has been captured at 720 pixels high), shifted 37 pixels
                // right of the column start.
                pWidth = drawSize + 5;
                pHeight += drawSize + 10;
                pWidth = screenWidth / 10 + drawSize + 5;
                double secs = gameTime.TotalGameTime.TotalSeconds;
                // Adding 1 moves the sine into 0 to 2, about one cycle every 1.05 seconds at a
                // frequency of 6 per second.
                float pulsate = (float)Math.Sin(secs * 6) + 1;
                // Halving gives 0 to 1, scaled by thinkingFade. The fade stays 1 when the AI is
                // idle and swings between 0 and 1 while it thinks.
                float fade = 1 - pulsate * 0.5f * thinkingFade;
                // Multiplying Color.White scales alpha as well, so the icon fades rather than
                // darkens.
                spriteBatch.Draw(ai, new Rectangle(pWidth, pHeight, 64, 64), Color.White * fade);
            }

            pHeight = 20;
            pWidth = screenWidth - drawSize * 3 - 20;
            // Starts the black column so three icons end at the mirror of the white margin. At
            // 1280 pixels wide, 1280 - 96 - 128 - 20 = 1036, and the icons sit at 1036, 1068 and
            // 1100, ending at 1132.
            pWidth = screenWidth - drawSize * 3 - screenWidth / 10 - 20;
            pHeight = screenHeight / 10 + 20;
            for (int i = 0; i < BlackPiecesDead.Count; i++, pWidth += drawSize)
            {
                // Each row of three wraps back to the same left edge of the black column.
                if (i > 0 && i % 3 == 0)
                {
                    pHeight += drawSize;
                    pWidth = screenWidth - drawSize * 3 - 20;
                    pWidth = screenWidth - drawSize * 3 - screenWidth / 10 - 20;
                }

                // Same layout and fallthrough rules as the white list.
                switch (BlackPiecesDead[i])
                {
                    case PieceType.Dead:
                    case PieceType.Pawn:
                        spriteBatch.Draw(pawnBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Rook:
                        spriteBatch.Draw(rookBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Knight:
                        spriteBatch.Draw(knightBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Bishop:
                        spriteBatch.Draw(bishopBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                    case PieceType.Queen:
                        spriteBatch.Draw(queenBlackTex, new Rectangle(pWidth, pHeight, drawSize, drawSize), Color.White);
                        break;
                }
            }
            if (isPlayer2AI && player1Color == PieceColor.Black)
            {
                pWidth = screenWidth - 64 - drawSize;
                pHeight += drawSize + 10;
                // At 1280 pixels wide, this puts the 64-pixel icon at x 1056, ending 32 pixels
                // inside the right margin.
                pWidth = screenWidth - screenWidth / 10 - 64 - drawSize;

                double secs = gameTime.TotalGameTime.TotalSeconds;
                float pulsate = (float)Math.Sin(secs * 6) + 1;
                float fade = 1 - pulsate * 0.5f * thinkingFade;
                spriteBatch.Draw(ai, new Rectangle(pWidth, pHeight, 64, 64), Color.White * fade);
            }
            // Draw if Pawn Upgrading is active, Only for Local
            if (curPlayer.UpgradingPieces)
            {
                drawSize = 64; //so the pieces overlap
                pWidth = screenWidth / 7;
                // A grid of sevenths; at 1280x720 a cell is 182 by 102. The panel covers columns 2
                // to 5 and rows 1 to 6.
                pHeight = screenHeight / 7;
                spriteBatch.Draw(gradient, new Rectangle(pWidth * 2, pHeight, pWidth * 3, pHeight * 5), new Color(0.5f, 0.5f, 0.5f, 0.5f));
                // Each button is centred on a grid point by subtracting half its 64-pixel size.
                // The points are A (3,5), B (4,4), X (3,3) and Y (4,2).
                spriteBatch.Draw(aButton, new Rectangle(pWidth * 3 - 32, pHeight * 5 - 32, drawSize, drawSize), Color.White);
                spriteBatch.Draw(bButton, new Rectangle(pWidth * 4 - 32, pHeight * 4 - 32, drawSize, drawSize), Color.White);
                spriteBatch.Draw(xButton, new Rectangle(pWidth * 3 - 32, pHeight * 3 - 32, drawSize, drawSize), Color.White);
                spriteBatch.Draw(yButton, new Rectangle(pWidth * 4 - 32, pHeight * 2 - 32, drawSize, drawSize), Color.White);

                if (curPlayer.Side == PieceColor.White)
                {
                    // Each piece icon sits directly left of a button: Queen beside A, Bishop
                    // beside B, Rook beside X and Knight beside Y.
                    spriteBatch.Draw(queenWhiteTex, new Rectangle(pWidth * 3 - 32 - drawSize, pHeight * 5 - 32, drawSize, drawSize), Color.White);
                    spriteBatch.Draw(bishopWhiteTex, new Rectangle(pWidth * 4 - 32 - drawSize, pHeight * 4 - 32, drawSize, drawSize), Color.White);
                    spriteBatch.Draw(rookWhiteTex, new Rectangle(pWidth * 3 - 32 - drawSize, pHeight * 3 - 32, drawSize, drawSize), Color.White);
                    spriteBatch.Draw(knightWhiteTex, new Rectangle(pWidth * 4 - 32 - drawSize, pHeight * 2 - 32, drawSize, drawSize), Color.White);
                }
                else
                {
                    spriteBatch.Draw(queenBlackTex, new Rectangle(pWidth * 3 - 32 - drawSize, pHeight * 5 - 32, drawSize, drawSize), Color.White);
                    spriteBatch.Draw(bishopBlackTex, new Rectangle(pWidth * 4 - 32 - drawSize, pHeight * 4 - 32, drawSize, drawSize), Color.White);
                    spriteBatch.Draw(rookBlackTex, new Rectangle(pWidth * 3 - 32 - drawSize, pHeight * 3 - 32, drawSize, drawSize), Color.White);
                    spriteBatch.Draw(knightBlackTex, new Rectangle(pWidth * 4 - 32 - drawSize, pHeight * 2 - 32, drawSize, drawSize), Color.White);
                }
            }

            pWidth = pHeight = 20;
            pWidth = screenWidth / 10 + 20;
            pHeight = screenHeight / 10 + 20;
            // These are the same conditions that make Update stop running the players, so Restart
            // and Quit appear exactly when play has ended.
            if (Stalemate || WhiteCheckmate || BlackCheckmate || FiftyMoveCount >= 100 || RepeatedMoveCount >= 3)
            {
                spriteBatch.Draw(aButton, new Rectangle(pWidth, screenHeight - pHeight - 64, 64, 64), Color.White);
                spriteBatch.Draw(bButton, new Rectangle(screenWidth - pWidth - 64, screenHeight - pHeight - 64, 64, 64), Color.White);
                spriteBatch.DrawString(spriteFontMed, "Restart", new Vector2(pWidth + 64, screenHeight - pHeight - 64), Color.White);
                spriteBatch.DrawString(spriteFontMed, "Quit", new Vector2(screenWidth - pWidth - 64 - (int)spriteFontMed.MeasureString("Quit").X, screenHeight - pHeight - 64), Color.White);
            }

            else if (curPlayer.Side == CurrentTurn && !isAIThinking && !curPlayer.UpgradingPieces)
            {
                // Hints appear only on this player's own turn, with no AI thinking and no
                // promotion panel open. Without a source tile, the only hint is Select, shown over
                // an own piece.
                if (curPlayer.SourceTile != null)
                {
                    //Display stuff on the control scheme about a selected tile, but it's the same tile just deselect
                    if (curPlayer.SelectedTile == curPlayer.SourceTile)
                    {
                        // Pressing on the source tile itself is labelled as deselecting it.
                        spriteBatch.Draw(aButton, new Rectangle(pWidth, screenHeight - pHeight - 32, 32, 32), Color.White);
                        spriteBatch.DrawString(spriteFont, "Deselect", new Vector2(pWidth + 52, screenHeight - pHeight - 32), Color.White);
                    }
                    //It's an unselected tile, but it has a enemy piece that can be attacked
                    else if (curPlayer.SelectedTile.Piece != PieceType.Empty && curPlayer.SelectedTile.Side != curPlayer.Side)
                    {
                        // This label depends only on an enemy piece being under the cursor; the
                        // source's AvailableMoves are not checked here.
                        spriteBatch.Draw(aButton, new Rectangle(pWidth, screenHeight - pHeight - 32, 32, 32), Color.White);
                        spriteBatch.DrawString(spriteFont, "Capture", new Vector2(pWidth + 52, screenHeight - pHeight - 32), Color.White);
                    }
                    //It's an empty unselected tile, but it's a valid move to that tile
                    else if (curPlayer.SourceTile.AvailableMoves.Contains(curPlayer.SelectedTile))
                    {
                        spriteBatch.Draw(aButton, new Rectangle(pWidth, screenHeight - pHeight - 32, 32, 32), Color.White);
                        // Reached only for a cursor tile that is empty or holds an own piece and
                        // that is in the source's move list.
                        spriteBatch.DrawString(spriteFont, "Move", new Vector2(pWidth + 52, screenHeight - pHeight - 32), Color.White);
                    }
                    //Can only deselect if you have a source, don't want an error if not
                    spriteBatch.Draw(bButton, new Rectangle(screenWidth - pWidth - 32, screenHeight - pHeight - 32, 32, 32), Color.White);
                    // Deselect on B is offered whenever a source exists, whichever label A shows.
                    spriteBatch.DrawString(spriteFont, "Deselect", new Vector2(screenWidth - pWidth - 52 - (int)spriteFont.MeasureString("Deselect").X, screenHeight - pHeight - 32), Color.White);
                }
                else
                {
                    //Display stuff on the control scheme about selecting a piece
                    if (curPlayer.SelectedTile.Piece != PieceType.Empty && curPlayer.SelectedTile.Side == curPlayer.Side)
                    {
                        spriteBatch.Draw(aButton, new Rectangle(pWidth, screenHeight - pHeight - 32, 32, 32), Color.White);
                        spriteBatch.DrawString(spriteFont, "Select", new Vector2(pWidth + 52, screenHeight - pHeight - 32), Color.White);
                    }
                }
                // The castling hints read the fields of the side to move, so White's and Black's
                // options are never mixed.
                switch (CurrentTurn)
                {
                    case PieceColor.White:
                        //If you can castle Long and Short, displays Castle Long over castle short
                        if (CanCastleWhiteQueen == 2)
                        {
                            // Long castling sits 168 pixels above the bottom margin, with short
                            // castling 52 pixels below it, so with a count of 2 both hints show on
                            // this side.
                            spriteBatch.Draw(leftShoulder, new Rectangle(pWidth, screenHeight - pHeight - 168, 64, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Long", new Vector2(96 + pWidth, screenHeight - pHeight - 168), Color.White);
                            spriteBatch.Draw(xButton, new Rectangle(pWidth, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(64 + pWidth, screenHeight - pHeight - 116), Color.White);
                        }
                        //If you can only castle short, displays only the castle short
                        else if (CanCastleWhiteQueen == 1)
                        {
                            spriteBatch.Draw(xButton, new Rectangle(pWidth, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(64 + pWidth, screenHeight - pHeight - 116), Color.White);
                        }
                        //Same here as above
                        if (CanCastleWhiteBishop == 2)
                        {
                            // Right-hand castling text is right-aligned by measuring the string
                            // and leaving room for the button icon.
                            spriteBatch.Draw(rightShoulder, new Rectangle(screenWidth - pWidth - 64, screenHeight - pHeight - 168, 64, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Long", new Vector2(screenWidth - pWidth - 84 - (int)spriteFont.MeasureString("Castle Long").X, screenHeight - pHeight - 168), Color.White);
                            spriteBatch.Draw(yButton, new Rectangle(screenWidth - pWidth - 32, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(screenWidth - pWidth - 52 - (int)spriteFont.MeasureString("Castle Short").X, screenHeight - pHeight - 116), Color.White);
                        }
                        else if (CanCastleWhiteBishop == 1)
                        {
                            spriteBatch.Draw(yButton, new Rectangle(screenWidth - pWidth - 32, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(screenWidth - pWidth - 52 - (int)spriteFont.MeasureString("Castle Short").X, screenHeight - pHeight - 116), Color.White);
                        }
                        break;
                    case PieceColor.Black:
                        //Look above for detailed comment
                        if (CanCastleBlackQueen == 2)
                        {
                            // Mirrors White's hints, using Black's counts.
                            spriteBatch.Draw(leftShoulder, new Rectangle(pWidth, screenHeight - pHeight - 168, 64, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Long", new Vector2(96 + pWidth, screenHeight - pHeight - 168), Color.White);
                            spriteBatch.Draw(xButton, new Rectangle(pWidth, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(64 + pWidth, screenHeight - pHeight - 116), Color.White);
                        }
                        else if (CanCastleBlackQueen == 1)
                        {
                            spriteBatch.Draw(xButton, new Rectangle(pWidth, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(64 + pWidth, screenHeight - pHeight - 116), Color.White);
                        }
                        //Same here as above
                        if (CanCastleBlackBishop == 2)
                        {
                            // Black's right-hand hints use the same positions as White's.
                            spriteBatch.Draw(rightShoulder, new Rectangle(screenWidth - pWidth - 64, screenHeight - pHeight - 168, 64, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Long", new Vector2(screenWidth - pWidth - 84 - (int)spriteFont.MeasureString("Castle Long").X, screenHeight - pHeight - 168), Color.White);
                            spriteBatch.Draw(yButton, new Rectangle(screenWidth - pWidth - 32, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(screenWidth - pWidth - 52 - (int)spriteFont.MeasureString("Castle Short").X, screenHeight - pHeight - 116), Color.White);
                        }
                        else if (CanCastleBlackBishop == 1)
                        {
                            spriteBatch.Draw(yButton, new Rectangle(screenWidth - pWidth - 32, screenHeight - pHeight - 116, 32, 32), Color.White);
                            spriteBatch.DrawString(spriteFont, "Castle Short", new Vector2(screenWidth - pWidth - 52 - (int)spriteFont.MeasureString("Castle Short").X, screenHeight - pHeight - 116), Color.White);
                        }
                        break;
                }
            }
            #endregion
            // Closes the batch opened before the counter banners; every 2D draw in this method
            // must stay between Begin and End.
            spriteBatch.End();
        }

        /// <summary>
        /// Called every frame. It advances the AI icon fade, then, unless the game has ended,
        /// updates at most one player.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            //High level of it, since we will pass it to a class that specializes in it. Once again, Board is a high level class.

            //AI Clock Updates 
            float timerLength = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
            // The fade moves 4 units per second and is clamped to 0 to 1, so a full change takes
            // 0.25 seconds; at 60 frames per second each step is about 0.067.
            if (isAIThinking)
            {
                thinkingFade = Math.Min(thinkingFade + timerLength, 1f);
            }
            else
            {
                thinkingFade = Math.Max(thinkingFade - timerLength, 0f);
            }


            // Stops player updates after checkmate, stalemate, a fifty-move count of 100, or a
            // repetition count of 3, which are the same tests Draw uses for Restart and Quit.
            if (!BlackCheckmate && !WhiteCheckmate && !Stalemate && FiftyMoveCount < 100 && RepeatedMoveCount < 3)
            {
                // At most one player updates per frame because every branch breaks.
                for (int i = 0; i < players.Length; i++)
                {
                    // While no AI is thinking, the player whose Side is the current turn is
                    // updated.
                    if (CurrentTurn == players[i].Side && !isAIThinking)
                    {
                        players[i].Update(this, gameTime);
                        break;
                    }
                    else if(isAIThinking)
                    {
                        // While isAIThinking is set, the loop exits on its first pass with
                        // players[0] updated, so players[1] gets no Update during that time.
                        players[0].Update(this, gameTime);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Routes input to the player whose Side matches CurrentTurn. While the AI thinks, a fixed
        /// set of key and right-thumbstick events is also passed to players[0].
        /// </summary>
        public void HandleInput(InputState inputState, GameTime gameTime)
        {
            for (int i = 0; i < players.Length; i++)
            {
                // Tracing the loop: if players[0] is to move it gets the input and the loop ends.
                // Otherwise, while the AI thinks, players[0] may receive the listed events without
                // breaking, and then players[1] gets full input on the next pass because its Side
                // matches.
                if (CurrentTurn == players[i].Side)
                {
                    players[i].HandleInput(inputState, gameTime);
                    // The break keeps a turn's input from going to more than one player after the
                    // matching one is found.
                    break;
                }
                else if(isAIThinking)
                {
                    //Fix backlog from final move made by PLAYER
                    if (inputState.IsNewKeyPress(Keys.OemPeriod, players[0].playerIndex)
                    || inputState.IsNewButtonPress(Buttons.RightThumbstickRight, players[0].playerIndex)
                    || inputState.IsNewKeyPressUp(Keys.OemPeriod, players[0].playerIndex)
                    || inputState.IsNewButtonPressUp(Buttons.RightThumbstickRight, players[0].playerIndex)
                    || inputState.IsNewKeyPress(Keys.OemComma, players[0].playerIndex)
                    || inputState.IsNewButtonPress(Buttons.RightThumbstickLeft, players[0].playerIndex)
                    || inputState.IsNewKeyPressUp(Keys.OemComma, players[0].playerIndex)
                    || inputState.IsNewButtonPressUp(Buttons.RightThumbstickLeft, players[0].playerIndex)
                    || inputState.IsNewKeyPress(Keys.L, players[0].playerIndex)
                    || inputState.IsNewButtonPressUp(Buttons.RightThumbstickUp, players[0].playerIndex)
                    || inputState.IsNewKeyPressUp(Keys.L, players[0].playerIndex)
                    || inputState.IsNewButtonPress(Buttons.RightThumbstickUp, players[0].playerIndex))
                        players[0].HandleInput(inputState, gameTime);
                }
            }
        }
        #endregion
    }
}
