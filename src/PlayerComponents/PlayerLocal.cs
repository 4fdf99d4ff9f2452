/*
 * Drives one human player from a keyboard or controller. The constructor places a camera behind
 * that side of the board and sets a starting cursor tile. Update advances the camera each frame,
 * and HandleInput turns key and button presses into cursor steps, castling, piece selection,
 * moves, pawn promotion and camera swings. Moves go through BoardSupport.MovePiece and
 * BoardSupport.EndTurn against the shared PlayerBoard, and the board's check, checkmate and
 * stalemate flags then choose the sound. Across frames, SourceTile and UpgradingPieces hold a
 * two-step state: one confirm picks a source tile, the next makes the move, and a pawn that can
 * promote holds EndTurn back until a piece type is chosen. Side decides which neighbor each
 * direction input follows and which root position the camera returns to.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using HexChessBoard;

namespace HexChessBoard.PlayerComponents
{
   /// <summary>
   /// A Player whose input is read from the InputState for one PlayerIndex; it works on the
   /// PlayerBoard, Side, SelectedTile and SourceTile members it inherits.
   /// </summary>
   class PlayerLocal : Player
   {
      /// <summary>
      /// White's camera home, set in the constructor 450 units up and pushed outward along +Z from
      /// a fixed tile; every camera swing for White returns here when its key or stick is released.
      /// </summary>
      Vector3 RootWhitePosition;
      /// <summary>
      /// Black's camera home, mirrored onto the -Z side, which is why Black's tilt in HandleInput
      /// uses the opposite signs to White's.
      /// </summary>
      Vector3 RootBlackPosition;
      /// <summary>
      /// Milliseconds counted toward the next thumbstick step; HandleInput resets it to 0 once it
      /// reaches timeForMove, and a thumbstick direction is only taken on a frame where it is 0.
      /// </summary>
      int timeSinceMove;
      /// <summary>
      /// Repeat interval in milliseconds for a held thumbstick. At 16 ms frames the counter goes
      /// 16, 32 … 160, is reset to 0 on the eleventh frame, so a held stick steps the cursor about
      /// once every 176 ms.
      /// </summary>
      const int timeForMove = 150;

      /// <summary>
      /// Picks the camera home positions from the variant, then, for the given color and variant,
      /// aims the camera at a fixed tile and sets the first cursor tile. Glinsky and McCooey share
      /// root tiles 40 and 50 with a 180 offset; every other variant uses tiles 30 and 39 with a
      /// 200 offset. The inner switches handle Glinsky, McCooey and Shafran.
      /// </summary>
      public PlayerLocal(PlayerIndex index, PieceColor pieceColor, Board board, Vector2 screenSize, Viewport viewport)
            : base(board, pieceColor)
      {
         this.playerIndex = index;

         if (board.Variant == GameVariant.Glinsky || board.Variant == GameVariant.McCooey)
         {
            RootWhitePosition = new Vector3(board.Tiles[40].Position.X, 450f, board.Tiles[40].Position.Z + 180f);
            RootBlackPosition = new Vector3(board.Tiles[50].Position.X, 450f, board.Tiles[50].Position.Z - 180f);
         }
         else
         {
            RootWhitePosition = new Vector3(board.Tiles[30].Position.X, 450f, board.Tiles[30].Position.Z + 200f);
            RootBlackPosition = new Vector3(board.Tiles[39].Position.X, 450f, board.Tiles[39].Position.Z - 200f);
         }

         // The camera must be constructed before the switch below calls Create on it.
         PlayerCamera = new SimpleCamera();

         switch (pieceColor)
         {
            case PieceColor.White:
               switch (board.Variant)
               {
                  case GameVariant.Glinsky:
                     PlayerCamera.Create(RootWhitePosition, 
                                         board.Tiles[44].Position, 
                                         screenSize, 
                                         viewport, 
                                         SimpleCamera.ViewportLocation.FullScreen
                                        );
                     SelectedTile = board.Tiles[44];
                     break;
                  // McCooey aims the camera at tile 44 as Glinsky does but starts the cursor on
                  // tile 43; for Black the pair is 46 and 47 instead of 46 and 46.
                  case GameVariant.McCooey:
                     PlayerCamera.Create(RootWhitePosition,
                                         board.Tiles[44].Position,
                                         screenSize,
                                         viewport,
                                         SimpleCamera.ViewportLocation.FullScreen
                                        );
                     SelectedTile = board.Tiles[43];
                     break;
                  case GameVariant.Shafran:
                     PlayerCamera.Create(RootWhitePosition, 
                                         board.Tiles[34].Position, 
                                         screenSize, 
                                         viewport, 
                                         SimpleCamera.ViewportLocation.FullScreen
                                        );
                     SelectedTile = board.Tiles[31];
                     break;
               } break;
            case PieceColor.Black:
               switch (board.Variant)
               {
                  case GameVariant.Glinsky:
                     PlayerCamera.Create(RootBlackPosition, 
                                         board.Tiles[46].Position, 
                                         screenSize, 
                                         viewport, 
                                         SimpleCamera.ViewportLocation.FullScreen
                                        );
                     SelectedTile = board.Tiles[46];
                     break;
                  case GameVariant.McCooey:
                     PlayerCamera.Create(RootBlackPosition,
                                         board.Tiles[46].Position,
                                         screenSize,
                                         viewport,
                                         SimpleCamera.ViewportLocation.FullScreen
                                        );
                     SelectedTile = board.Tiles[47];
                     break;
                  case GameVariant.Shafran:
                     PlayerCamera.Create(RootBlackPosition, 
                                         board.Tiles[35].Position, 
                                         screenSize, 
                                         viewport, 
                                         SimpleCamera.ViewportLocation.FullScreen
                                        );
                     SelectedTile = board.Tiles[38];
                     break;
               } break;
         }

      }

      /// <summary>
      /// Board draws the cursor itself; nothing to do here.
      /// </summary>
      public override void Draw(GameTime gameTime)
      {
      }

      /// <summary>
      /// Only the player's camera is advanced per frame; board changes happen only through
      /// HandleInput.
      /// </summary>
      public override void Update(Board board, GameTime gameTime)
      {
         this.PlayerCamera.Update(gameTime);
      }

      /// <summary>
      /// Runs once per frame in a set order: repeat timer, side-specific cursor, castling and
      /// camera input, display toggles, then either the select-and-move path or, while a promotion
      /// is pending, the piece choice. Keypad keys act on each new press, while thumbstick
      /// directions are rate-limited by timeSinceMove.
      /// </summary>
      public override void HandleInput(InputState inputState, GameTime gameTime)
      {
         // The reset happens on the frame after the counter passes the limit, so that frame is the
         // only one in each cycle where the thumbstick checks below can succeed.
         if (timeSinceMove >= timeForMove)
            timeSinceMove = 0;
         else
            timeSinceMove += gameTime.ElapsedGameTime.Milliseconds;

         // Each direction follows one of the six entries in the tile's neighbors array, and a step
         // is taken only if that neighbor exists, so the cursor stops at the board edge. Several
         // directions can fire in one frame, each starting from the tile the previous one reached.
         switch (Side)
         {
            case PieceColor.White:
               // Move to a neighboring tile when input is received.
               if (inputState.IsNewKeyPress(Keys.NumPad5, playerIndex) || (inputState.IsThumbstickRotation2(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[0] != null)
                     SelectedTile = SelectedTile.neighbors[0];
               if (inputState.IsNewKeyPress(Keys.NumPad6, playerIndex) || (inputState.IsThumbstickRotation1(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[2] != null)
                     SelectedTile = SelectedTile.neighbors[2];
               if (inputState.IsNewKeyPress(Keys.NumPad3, playerIndex) || (inputState.IsThumbstickRotation4(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[4] != null)
                     SelectedTile = SelectedTile.neighbors[4];
               if (inputState.IsNewKeyPress(Keys.NumPad2, playerIndex) || (inputState.IsThumbstickRotation5(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[1] != null)
                     SelectedTile = SelectedTile.neighbors[1];
               if (inputState.IsNewKeyPress(Keys.NumPad1, playerIndex) || (inputState.IsThumbstickRotation6(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[5] != null)
                     SelectedTile = SelectedTile.neighbors[5];
               if (inputState.IsNewKeyPress(Keys.NumPad4, playerIndex) || (inputState.IsThumbstickRotation3(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[3] != null)
                     SelectedTile = SelectedTile.neighbors[3];
               // Castling needs no selected tile: one press moves two pieces between fixed tiles
               // and ends the turn. The first queen-side form is allowed when CanCastleWhiteQueen
               // is 1 or more, the second only when it is exactly 2; bishop side follows the same
               // rule with CanCastleWhiteBishop.
               if (inputState.IsNewKeyPress(Keys.X, playerIndex)            // Queen Side Castling
                   || inputState.IsNewButtonPress(Buttons.X, playerIndex))
               {
                  // BoardPositions is emptied before the pieces move, the same as for captures and
                  // en passant in the move path below.
                  if (PlayerBoard.CanCastleWhiteQueen >= 1)
                  {
                     // CastleWhiteQ1
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[0], ref PlayerBoard.Tiles[21]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[30], ref PlayerBoard.Tiles[13]);
                     // EndTurn gets PieceType.None because castling promotes nothing; the flags it
                     // sets are read right after, and a checkmate or stalemate sound takes
                     // priority over the check sound.
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     // Resetting UpgradingPieces and SourceTile drops any half-made selection, so
                     // the next confirm starts from a fresh source tile.
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               // The second queen-side form starts from the same tiles 0 and 30 as the first but
               // places each piece on a different tile, and it needs CanCastleWhiteQueen to equal
               // 2.
               if (inputState.IsNewKeyPress(Keys.L, playerIndex)            // Queen Side Castling
                  || inputState.IsNewButtonPress(Buttons.LeftShoulder, playerIndex))
               {
                  if (PlayerBoard.CanCastleWhiteQueen == 2)
                  {
                     // CastleWhiteQ2
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[0], ref PlayerBoard.Tiles[13]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[30], ref PlayerBoard.Tiles[6]);
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               // Bishop-side castling starts from tiles 64 and 30; its first form needs
               // CanCastleWhiteBishop of at least 1, its second form below needs exactly 2.
               if (inputState.IsNewKeyPress(Keys.Y, playerIndex)            // Bishop Side Castling
                   || inputState.IsNewButtonPress(Buttons.Y, playerIndex))
               {
                  if (PlayerBoard.CanCastleWhiteBishop >= 1)
                  {
                     // CastleWhiteK1
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[64], ref PlayerBoard.Tiles[40]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[30], ref PlayerBoard.Tiles[49]);
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               if (inputState.IsNewKeyPress(Keys.R, playerIndex)            // Bishop Side Castling
                 || inputState.IsNewButtonPress(Buttons.RightShoulder, playerIndex))
               {
                  if (PlayerBoard.CanCastleWhiteBishop == 2)
                  {
                     // CastleWhiteK2
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[64], ref PlayerBoard.Tiles[49]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[30], ref PlayerBoard.Tiles[57]);
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               // The camera inputs form one else-if chain, so at most one camera action runs per
               // frame. A press swings DesiredPosition and the matching release sets it straight
               // back to RootWhitePosition, so a changed view lasts only while the key or stick is
               // held.
               if (inputState.IsNewKeyPress(Keys.OemPeriod, playerIndex)
                   || inputState.IsNewButtonPress(Buttons.RightThumbstickRight, playerIndex))
               {
                  PlayerCamera.RotateDesiredPositionAroundLookatY(0.7f);
               }
               else if (inputState.IsNewKeyPressUp(Keys.OemPeriod, playerIndex)
                        || inputState.IsNewButtonPressUp(Buttons.RightThumbstickRight, playerIndex))
               {
                  PlayerCamera.DesiredPosition = RootWhitePosition;
               }
               else if (inputState.IsNewKeyPress(Keys.OemComma, playerIndex)
                        || inputState.IsNewButtonPress(Buttons.RightThumbstickLeft, playerIndex))
               {
                  PlayerCamera.RotateDesiredPositionAroundLookatY(-0.7f);
               }
               else if (inputState.IsNewKeyPressUp(Keys.OemComma, playerIndex)
                        || inputState.IsNewButtonPressUp(Buttons.RightThumbstickLeft, playerIndex))
               {
                  PlayerCamera.DesiredPosition = RootWhitePosition;
               }
               else if (inputState.IsNewKeyPress(Keys.L, playerIndex)
                        || inputState.IsNewButtonPress(Buttons.RightThumbstickUp, playerIndex))
               {
                  // Tilts White's view: rotates about X by -0.4, then raises it by 250 and pushes
                  // it 160 farther along +Z, the side RootWhitePosition sits on.
                  PlayerCamera.RotateDesiredPositionAroundLookatX(-0.4f);
                  PlayerCamera.DesiredPosition.Y += 250f;
                  PlayerCamera.DesiredPosition.Z += 160f;
               }
               else if (inputState.IsNewKeyPressUp(Keys.L, playerIndex)
                        || inputState.IsNewButtonPressUp(Buttons.RightThumbstickUp, playerIndex))
               {
                  PlayerCamera.DesiredPosition = RootWhitePosition;
               }
               break;

            // Black uses the same keys and sticks as White but each follows the opposite neighbor
            // index: 0 and 1 swap, 2 and 5 swap, 3 and 4 swap. For example NumPad5 follows
            // neighbors[0] for White and neighbors[1] for Black, matching a camera on the other
            // side of the board.
            case PieceColor.Black:
               if (inputState.IsNewKeyPress(Keys.NumPad5, playerIndex) || (inputState.IsThumbstickRotation2(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[1] != null)
                     SelectedTile = SelectedTile.neighbors[1];
               if (inputState.IsNewKeyPress(Keys.NumPad6, playerIndex) || (inputState.IsThumbstickRotation1(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[5] != null)
                     SelectedTile = SelectedTile.neighbors[5];
               if (inputState.IsNewKeyPress(Keys.NumPad3, playerIndex) || (inputState.IsThumbstickRotation4(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[3] != null)
                     SelectedTile = SelectedTile.neighbors[3];
               if (inputState.IsNewKeyPress(Keys.NumPad2, playerIndex) || (inputState.IsThumbstickRotation5(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[0] != null)
                     SelectedTile = SelectedTile.neighbors[0];
               if (inputState.IsNewKeyPress(Keys.NumPad1, playerIndex) || (inputState.IsThumbstickRotation6(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[2] != null)
                     SelectedTile = SelectedTile.neighbors[2];
               if (inputState.IsNewKeyPress(Keys.NumPad4, playerIndex) || (inputState.IsThumbstickRotation3(playerIndex) && timeSinceMove == 0))
                  if (SelectedTile != null && SelectedTile.neighbors[4] != null)
                     SelectedTile = SelectedTile.neighbors[4];
               // Black's castles read CanCastleBlackQueen and CanCastleBlackBishop with the same
               // thresholds as White, starting from Black's fixed tiles 69, 5 and 39.
               if (inputState.IsNewKeyPress(Keys.X, playerIndex)            // Queen Side Castling
                   || inputState.IsNewButtonPress(Buttons.X, playerIndex))
               {
                  if (PlayerBoard.CanCastleBlackQueen >= 1)
                  {
                     // CastleBlackQ1
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[69], ref PlayerBoard.Tiles[48]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[39], ref PlayerBoard.Tiles[56]);
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               if (inputState.IsNewKeyPress(Keys.L, playerIndex)         // Queen Side Castling
                   || inputState.IsNewButtonPress(Buttons.LeftShoulder, playerIndex))
               {
                  if (PlayerBoard.CanCastleBlackQueen == 2)
                  {
                     // CastleBlackQ2
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[69], ref PlayerBoard.Tiles[56]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[39], ref PlayerBoard.Tiles[63]);
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               if (inputState.IsNewKeyPress(Keys.Y, playerIndex)          // Bishop Side Castling
                   || inputState.IsNewButtonPress(Buttons.Y, playerIndex))
               {
                  if (PlayerBoard.CanCastleBlackBishop >= 1)
                  {
                     // CastleBlackK1
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[5], ref PlayerBoard.Tiles[29]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[39], ref PlayerBoard.Tiles[20]);
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               if (inputState.IsNewKeyPress(Keys.R, playerIndex)         // Bishop Side Castling
                   || inputState.IsNewButtonPress(Buttons.RightShoulder, playerIndex))
               {
                  if (PlayerBoard.CanCastleBlackBishop == 2)
                  {
                     // CastleBlackK2
                     PlayerBoard.BoardPositions.Clear();
                     PlayerBoard.moveSound.Play();
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[5], ref PlayerBoard.Tiles[20]);
                     BoardSupport.MovePiece(ref PlayerBoard, ref PlayerBoard.Tiles[39], ref PlayerBoard.Tiles[12]);
                     BoardSupport.EndTurn(ref PlayerBoard, PieceType.None);
                     if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                        PlayerBoard.endSound.Play();
                     else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                        PlayerBoard.checkSound.Play();
                     UpgradingPieces = false;
                     SourceTile = null;
                  }
               }
               if (inputState.IsNewKeyPress(Keys.OemPeriod, playerIndex)
                   || inputState.IsNewButtonPress(Buttons.RightThumbstickRight, playerIndex))
               {
                  PlayerCamera.RotateDesiredPositionAroundLookatY(0.7f);
               }
               else if (inputState.IsNewKeyPressUp(Keys.OemPeriod, playerIndex)
                        || inputState.IsNewButtonPressUp(Buttons.RightThumbstickRight, playerIndex))
               {
                  PlayerCamera.DesiredPosition = RootBlackPosition;
               }
               else if (inputState.IsNewKeyPress(Keys.OemComma, playerIndex)
                        || inputState.IsNewButtonPress(Buttons.RightThumbstickLeft, playerIndex))
               {
                  PlayerCamera.RotateDesiredPositionAroundLookatY(-0.7f);
               }
               else if (inputState.IsNewKeyPressUp(Keys.OemComma, playerIndex)
                        || inputState.IsNewButtonPressUp(Buttons.RightThumbstickLeft, playerIndex))
               {
                  PlayerCamera.DesiredPosition = RootBlackPosition;
               }
               else if (inputState.IsNewKeyPress(Keys.L, playerIndex)
                        || inputState.IsNewButtonPress(Buttons.RightThumbstickUp, playerIndex))
               {
                  // Black's tilt uses +0.4 and moves toward -Z, the mirror of White's, because
                  // RootBlackPosition sits on the -Z side.
                  PlayerCamera.RotateDesiredPositionAroundLookatX(0.4f);
                  PlayerCamera.DesiredPosition.Y += 250f;
                  PlayerCamera.DesiredPosition.Z -= 160f;
               }
               else if (inputState.IsNewKeyPressUp(Keys.L, playerIndex)
                        || inputState.IsNewButtonPressUp(Buttons.RightThumbstickUp, playerIndex))
               {
                  PlayerCamera.DesiredPosition = RootBlackPosition;
               }
               break;
         }
         // displayAvailable and displayMode each cycle through 0, 1 and 2: a press at 2 raises it
         // to 3, which wraps back to 0.
         if (inputState.IsNewButtonPress(Buttons.DPadUp, playerIndex)
             || inputState.IsNewKeyPress(Keys.Up, playerIndex))
         {
            displayAvailable++;
            if (displayAvailable > 2)
               displayAvailable = 0;
         }
         if (inputState.IsNewButtonPress(Buttons.DPadDown, playerIndex)
             || inputState.IsNewKeyPress(Keys.Down, playerIndex))
         {
            displayMode++;
            if (displayMode > 2)
               displayMode = 0;
         }
         // While a promotion is pending, selection and moves are ignored and only the piece choice
         // in the else branch is read.
         if (!UpgradingPieces)
         {
            // Enter or A acts on SourceTile. With no source, it picks the cursor tile if that tile
            // holds one of this side's pieces. On the source tile itself, it deselects. On a tile
            // in the source's AvailableMoves, it makes the move. Any other target leaves the
            // source selected.
            if (inputState.IsNewKeyPress(Keys.Enter, playerIndex)
                || inputState.IsNewButtonPress(Buttons.A, playerIndex))
            {
               if (SourceTile != null)
               {
                  if (SourceTile == SelectedTile) // Deselect current tile.
                  {
                     SourceTile = null;
                  }
                  else if (SourceTile.AvailableMoves.Contains(SelectedTile)) // Make the move.
                  {
                     // Move sounds are only played while no checkmate or stalemate flag is set on
                     // the board.
                     if (!(PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate))
                     {
                        // The capture sound plays when the target holds a piece, or for a pawn
                        // flagged WasEnPassant that changes file, because an en passant capture
                        // lands on an empty tile.
                        if ((SourceTile.WasEnPassant && SourceTile.Piece == PieceType.Pawn && SourceTile.file != SelectedTile.file)
                           || SelectedTile.Piece != PieceType.None)
                           PlayerBoard.captureSound.Play();
                        else
                           PlayerBoard.moveSound.Play();
                        // The counters are read before MovePiece, so they describe the position
                        // before this move. For example, a FiftyMoveCount of 95 or more always
                        // plays the timer sound, while 60 plays it only if RepeatedMoveCount is 2
                        // or 3.
                        if(PlayerBoard.FiftyMoveCount == 50 
                           || PlayerBoard.FiftyMoveCount == 75
                           || PlayerBoard.FiftyMoveCount > 94
                           || PlayerBoard.RepeatedMoveCount == 2
                           || PlayerBoard.RepeatedMoveCount == 3)
                        {
                           PlayerBoard.timerSound.Play();
                        }
                     }
                     // Captures and en passant empty BoardPositions, as the castling branches do;
                     // the test must come before MovePiece changes the tiles it reads.
                     if (SelectedTile.Piece != PieceType.None || (SelectedTile.Piece == PieceType.None && SourceTile.Piece == PieceType.Pawn && SourceTile.WasEnPassant))
                     {
                        PlayerBoard.BoardPositions.Clear();
                     }
                     BoardSupport.MovePiece(ref PlayerBoard, ref SourceTile, ref SelectedTile);
                     // CanUpgradePawns decides whether the turn ends now. If it returns true,
                     // EndTurn is held back, SourceTile stays set, and the following frames read
                     // only the promotion keys.
                     UpgradingPieces = BoardSupport.CanUpgradePawns(PlayerBoard);
                     if (!UpgradingPieces)
                     {
                        BoardSupport.EndTurn(ref PlayerBoard, PieceType.None); // Check for end of game conditions. If none, it becomes the other player's turn.
                        if (PlayerBoard.BlackCheckmate || PlayerBoard.WhiteCheckmate || PlayerBoard.Stalemate)
                           PlayerBoard.endSound.Play();
                        else if (PlayerBoard.WhiteCheck || PlayerBoard.BlackCheck)
                           PlayerBoard.checkSound.Play();
                        // SourceTile is cleared so the next turn starts with no selection.
                        UpgradingPieces = false;
                        SourceTile = null;
                     }
                  }
               }
               else if (SelectedTile.Piece != PieceType.None && SelectedTile.Side == Side)
               {
                  // Only a tile holding one of this player's own pieces can become the source;
                  // empty or enemy tiles do nothing.
                  SourceTile = SelectedTile;
               }
            }
            else if (inputState.IsNewKeyPress(Keys.Back, playerIndex)
                  || inputState.IsNewButtonPress(Buttons.B, playerIndex))
            { SourceTile = null; }
         }
         else
         {
            // Any of the eight keys or buttons completes the promotion. The chain below takes the
            // first match in the order A, B, X, Y, giving Queen, Bishop, Rook and Knight.
            if (inputState.IsNewKeyPress(Keys.A, playerIndex) 
                || inputState.IsNewKeyPress(Keys.B, playerIndex)
                || inputState.IsNewKeyPress(Keys.X, playerIndex)
                || inputState.IsNewKeyPress(Keys.Y, playerIndex)
                || inputState.IsNewButtonPress(Buttons.A, playerIndex)
                || inputState.IsNewButtonPress(Buttons.B, playerIndex)
                || inputState.IsNewButtonPress(Buttons.X, playerIndex)
                || inputState.IsNewButtonPress(Buttons.Y, playerIndex))
            {
               PieceType pType = PieceType.None;
               if(inputState.IsNewKeyPress(Keys.A, playerIndex) || inputState.IsNewButtonPress(Buttons.A, playerIndex))
               { pType = PieceType.Queen; }
               else if (inputState.IsNewKeyPress(Keys.B, playerIndex) || inputState.IsNewButtonPress(Buttons.B, playerIndex))
               { pType = PieceType.Bishop; }
               else if (inputState.IsNewKeyPress(Keys.X, playerIndex) || inputState.IsNewButtonPress(Buttons.X, playerIndex))
               { pType = PieceType.Rook;  }
               else if (inputState.IsNewKeyPress(Keys.Y, playerIndex) || inputState.IsNewButtonPress(Buttons.Y, playerIndex))
               { pType = PieceType.Knight;}
               // Promotion finishes the turn that was held back after the pawn move. The chosen
               // type goes to EndTurn; keys and buttons A/B/X/Y choose it alike.
               BoardSupport.EndTurn(ref PlayerBoard, pType);
               // Clearing both fields returns input to the select-and-move path on the next frame.
               UpgradingPieces = false;
               SourceTile = null;
            }
         }
      }
   }
}
