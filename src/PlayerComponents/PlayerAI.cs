using HexChessBoard;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace HexChessBoard.PlayerComponents
{
    /// <summary>
    /// Computer opponent. Update starts a search on a thread-pool thread and returns at once. The
    /// move is played on the live board later, from that thread, under a lock on the board.
    /// </summary>
    class PlayerAI : Player
    {
        /// <summary>
        /// Static, so every PlayerAI instance shares this one result. Update resets it before each
        /// search.
        /// </summary>
        private static Move bestMove = new Move();

        /// <summary>
        /// Constructor for the Player class
        /// </summary>
        /// <param name="board">Chess board.</param>
        /// <param name="pieceColor">Color of the player's pieces.</param>
        public PlayerAI(Board board, PieceColor pieceColor)
            : base(board, pieceColor)
        {

        }

        /// <summary>
        /// Draw the player's tile selector(s)
        /// </summary>
        /// <param name="gameTime">Snapshot of the game's timing state.</param>
        public override void Draw(GameTime gameTime)
        {
            //Nothing to do here.
        }

        /// <summary>
        /// Allows the player to take actions based on the game state.
        /// </summary>
        /// <param name="board">The chess board being played.</param>
        /// <param name="gameTime">Snapshot of the game's timing state.</param>
        public override void Update(Board board, GameTime gameTime)
        {
            // Set before the search is queued and cleared by GetBestMove once the move is played,
            // so other code can tell a search is running.
            PlayerBoard.isAIThinking = true;

            // The search works on this copy so the live board is not changed while the game keeps
            // drawing and updating.
            Board compareBoard = new Board(board);
            bestMove = new Move();
            // Starting at the lowest score means the first move the search returns always replaces
            // it.
            bestMove.Score = Int32.MinValue;

            int depth = (int)PlayerBoard.difficulty;
            // Moves are gathered here, on the calling thread, from the copy. depth is passed by
            // reference and may be changed by the call.
            List<Move> possibleMoves = Evaluation.GetPossibleMoves(compareBoard, ref depth);
            ThreadPool.QueueUserWorkItem((object state) =>
            {
                GetBestMove(PlayerBoard, compareBoard, depth, possibleMoves);
            });

            // Clearing the selection stops any highlight from the previous turn staying on screen
            // while the AI plays.
            SelectedTile = null;
            SourceTile = null;
        }

        public delegate void AsyncDelegate(Board playerBoard, Board compareBoard, int depth);

        /// <summary>
        /// Processes player input. Nothing to do for an AI Opponent
        /// </summary>
        /// <param name="inputState">Current user input mapping on the local system.</param>
        /// <param name="gameTime">Snapshot of the game's timing state.</param>
        public override void HandleInput(InputState inputState, GameTime gameTime)
        {
            
        }

        /// <summary>
        /// Runs on a thread-pool thread. It plays the move on playerBoard, not on the copy it
        /// searched.
        /// </summary>
        private static void GetBestMove(Board playerBoard, Board compareBoard, int depth, List<Move> possibleMoves)
        {
            DateTime start = DateTime.Now;

            Move move = Evaluation.AlphaBetaRoot(compareBoard, depth, possibleMoves);
            if (move.Score > bestMove.Score)
                bestMove = move;

            DateTime end = DateTime.Now;
            TimeSpan elapse = end - start;
            //Added code to make the AI wait so it does not respond unnaturally quickly.
            if (elapse.TotalSeconds < 2)
                Thread.Sleep(1000);
            //it's done thinking. Let's move a piece while the game thread is kept off the board
            lock (playerBoard)
            if (!playerBoard.moveSound.IsDisposed)
            {
                //Sound logic (copied from Player)
                if (!playerBoard.BlackCheckmate && !playerBoard.WhiteCheckmate && !playerBoard.Stalemate)
                {
                    // The capture check has to run before MovePiece, while the destination still
                    // holds the captured piece. A pawn on an en-passant tile that changes file
                    // also counts as a capture, though its destination is empty.
                    if (playerBoard.Tiles[bestMove.SourceTileIndex].WasEnPassant && playerBoard.Tiles[bestMove.SourceTileIndex].Piece == PieceType.Pawn
                        && playerBoard.Tiles[bestMove.SourceTileIndex].file != playerBoard.Tiles[bestMove.DestTileIndex].file
                        || (playerBoard.Tiles[bestMove.DestTileIndex].Piece != PieceType.None))
                    {
                        playerBoard.captureSound.Play();
                    }
                    else
                    {
                        playerBoard.moveSound.Play();
                    }
                    // The timer sound marks move and repetition counts close to a draw: fifty-move
                    // counts of 50, 75 or above 94, and repeat counts of 2 or 3.
                    if (playerBoard.FiftyMoveCount == 50 || playerBoard.FiftyMoveCount == 75 || playerBoard.FiftyMoveCount > 94
                        || playerBoard.RepeatedMoveCount == 2 || playerBoard.RepeatedMoveCount == 3)
                    {
                        playerBoard.timerSound.Play();
                    }
                }
                //Clear Stored Positions if there was a capture or pawn move
                if ((playerBoard.Tiles[bestMove.DestTileIndex].Piece != PieceType.None) || (playerBoard.Tiles[bestMove.DestTileIndex].Piece == PieceType.None
                    && playerBoard.Tiles[bestMove.SourceTileIndex].Piece == PieceType.Pawn && playerBoard.Tiles[bestMove.SourceTileIndex].WasEnPassant))
                    playerBoard.BoardPositions.Clear();

                // From here on the move is real. Source and destination are passed by reference
                // into the live tile array.
                BoardSupport.MovePiece(ref playerBoard, ref playerBoard.Tiles[bestMove.SourceTileIndex], ref playerBoard.Tiles[bestMove.DestTileIndex]);

                // Checkmate, stalemate and check are only known after EndTurn, so these sounds are
                // chosen after the turn has ended.
                BoardSupport.EndTurn(ref playerBoard, PieceType.Queen);
                if (playerBoard.BlackCheckmate || playerBoard.WhiteCheckmate || playerBoard.Stalemate)
                {
                    playerBoard.endSound.Play();
                }
                else if (playerBoard.WhiteCheck || playerBoard.BlackCheck)
                {
                    playerBoard.checkSound.Play();
                }
                playerBoard.isAIThinking = false;
            }

        }

        private static void CallbackMethod(IAsyncResult ar)
        {
        }
    }
}
