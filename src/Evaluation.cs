using System;
using System.Collections.Generic;
using System.Linq;

namespace HexChessBoard
{
    /// <summary>
    /// Underlying values 1 to 3 are cast to short in AlphaBetaRoot and multiplied by 5 to give the
    /// search time in seconds.
    /// </summary>
    public enum Difficulty : short
    {
        Easy = 1, Medium = 2, Hard = 3
    }

    /// <summary>
    /// Static evaluator and negamax alpha-beta search. All scoring state is held in static fields,
    /// so only one search may run at a time; two concurrent searches would overwrite each other's
    /// counters, timer and start time.
    /// </summary>
    public static class Evaluation
    {
        // The current time of the board evaluation.
        private static DateTime startTime;
        /// <summary>
        /// Set on every timed check in AlphaBetaRoot and AlphaBeta; only the difference from
        /// startTime matters.
        /// </summary>
        private static DateTime endTime;
        /// <summary>
        /// Elapsed time since startTime; it is recomputed after every move tried, at both root and
        /// inner depths.
        /// </summary>
        private static TimeSpan span;

        // The number of seconds to allow the board to evaluate.
        private static int timer;
        // The number of branches computed by the checking algorithm.
        public static int branchCount = 0;

        /// <summary>
        /// The piece tables are mirrored to evaluate both sides at once.
        /// 
        /// Do not displace these array values statically.
        /// </summary>
        #region Piece Tables
        private static short[] PawnTable = new short[]
        {
            0,   5,  15,  20,  25,  50,
            -25, 15, 20, 20, 25, 25, 50,
            -15, -10, 15, 20, 20, 25, 25, 50,
            0, -20, -15, 20, 20, 20, 25, 25, 50,
            0, 0, -15,-10, 15, 20, 20, 20, 25, 50,
            0, 0, 0, -20, -15, 15, 20, 20, 25, 30, 50,
            0, 0, -15,-10, 15, 20, 20, 20, 25, 50,
            0, -20, -15, 20, 20, 20, 25, 25, 50,
            -15, -10, 15, 20, 20, 25, 25, 50,
            -25, 15, 20, 20, 25, 25, 50,
            0, 5, 15, 20, 25, 50
        };

        /// <summary>
        /// Same 91-tile layout as the pawn table: rows of 6, 7, 8, 9, 10, 11, 10, 9, 8, 7, 6 tiles.
        /// Index i is read for White and 90 - i for Black, so one table covers both sides. The
        /// centre row peaks at 45.
        /// </summary>
        private static short[] KnightTable = new short[]
        {
            -40, -35, -25, -25, -35, -40,
            -35, -15, -5, 0, -5, -15, -35,
            -25, 0, 5, 5, 5, 5, 0, -25,
            -25, -5, 5, 15, 20, 15, 5, -5, -40,
            -35, -5, 5, 20, 40, 40, 20, 5, -5, -25,
            -40, -25, -5, 20, 40, 45, 40, 20, -5, -25, -40,
            -35, -5, 5, 20, 40, 40, 20, 5, -5, -25,
            -25, -5, 5, 15, 20, 15, 5, 5, -25,
            -25, 0, 5, 5, 5, 5, 0, -25,
            -35, -15, -5, 0, -5, -15, -25,
            -40, -35, -25, -25, -25, -40
        };

        /// <summary>
        /// Read for rooks, bishops and queens of both sides. White reads index i and Black reads 90
        /// - i.
        /// </summary>
        private static short[] BishopTable = new short[]
        {
            -25, -20, -15, -15, -20, -25,
            -20, -15, -5, 0, -5, -15, -20,
            -15, -5, 5, 5, 5, 5, 0, -15,
            -15, 5, 10, 15, 20, 15, 5, 0, -15,
            -20, 15, 15, 20, 30, 30, 20, 5, 5, -20,
            -25, 5, 5, 25, 35, 35, 35, 25, 5, 5, -25,
            -20, 15, 15, 20, 30, 30, 20, 5, 5, -20,
            -15, 5, 10, 15, 20, 15, 5, 0, -15,
            -15, -5, 5, 5, 5, 5, -5, -15,
            -20, -15, -5, 0, -5, -15, -20,
            -25, -20, -15, -15, -20, -25
        };

        /// <summary>
        /// Used for the White king only while White has 8 or more pieces and the variant is not
        /// Shafran. The 50 at the start of the seventh row marks a single tile that the king is
        /// strongly drawn to.
        /// </summary>
        private static short[] KingTableWhite = new short[]
        {
            -40, -35, -25, -25, -35, -40,
            -35, -15, -5, 0, -5, -15, -35,
            -25, 0, 5, 5, 5, 5, 0, -25,
            -25, -15, 5, 5, 20, 20, 20, -5, -25,
            -35, -15, 5, 10, 20, 25, 20, 5, -5, -35,
            -40, -25, -5, 10, 20, 25, 20, 10, -5, -25, -40,
            50, -15, 5, 10, 20, 25, 20, 5, -5, -35,
            -25, -15, 5, 5, 20, 20, 20, -5, -25,
            -25, 0, 5, 5, 5, 5, 0, -25,
            -35, -15, -5, 0, -5, -15, -35,
            -40, -35, -25, -25, -25, -40
        };

        /// <summary>
        /// Used for the Black king, read at 90 - BlackKing, with the same piece-count and variant
        /// conditions as the White table. Its 50 sits at the end of its seventh row.
        /// </summary>
        private static short[] KingTableBlack = new short[]
        {
            -40, -35, -25, -25, -35, -40,
            -35, -15, -5, 0, -5, -15, -35,
            -25, 0, 5, 5, 5, 5, 0, -25,
            -25, -15, 5, 5, 20, 20, 20, -5, -25,
            -35, -15, 5, 10, 20, 25, 20, 5, -15, -35,
            -40, -25, -5, 10, 20, 25, 20, 10, -15, -25, -40,
            -45, -15, 5, 10, 20, 25, 20, -10, -15, 50,
            -25, -15, 5, 5, 20, 20, 20, -5, -25,
            -25, 0, 5, 5, 5, 5, 0, -25,
            -35, -15, -5, 0, -5, -15, -35,
            -40, -35, -25, -25, -25, -40
        };

        /// <summary>
        /// Symmetric table that pulls the king toward the centre. It replaces the side's opening
        /// king table once that side has fewer than 8 pieces alive.
        /// </summary>
        private static short[] KingTableEndGame = new short[]
        {
            -40, -35, -25, -25, -35, -40,
            -35, -15, -5, -5, -5, -15, -35,
            -25, -5, 0, 0, 0, 0, -5, -25,
            -25, -5, 0, 15, 20, 15, 0, -5, -25,
            -35, -5, 0, 20, 40, 40, 20, 0, -5, -35,
            -40, -25, 0, 20, 40, 45, 40, 20, 0, -25, -40,
            -35, -5, 0, 20, 40, 40, 20, 0, -5, -35,
            -25, -5, 0, 15, 20, 15, 0, -5, -25,
            -25, -5, 0, 0, 0, 0, -5, -25,
            -35, -15, -5, -5, -5, -15, -35,
            -40, -35, -25, -25, -35, -40
        };
        #endregion

        #region Scoring Variables
        /// <summary>
        /// The counters below are reset at the start of every non-terminal BoardScore call and then
        /// filled while the tiles are scanned. They hold only the result of the most recent
        /// evaluation.
        /// </summary>
        static int WhitePiecesAlive = 0;
        static int BlackPiecesAlive = 0;
        static int WhiteKnight = 0;
        static int WhiteRook = 0;
        static int WhiteBishop = 0;

        static int BlackKnight = 0;
        static int BlackRook = 0;
        static int BlackBishop = 0;
        #endregion
        
        /// <summary>
        /// Run to add a degree of chance to computer calculation (slightly randomize the values).
        /// </summary>
        public static void RandomizeArrays()
        {
            // Initialize a new random number generator.
            Random rand = new Random();
            // The bound 91 equals the length of every piece table, so all six tables are perturbed
            // over their full range.
            for (int i = 0; i < 91; ++i)
            {
                // Random.Next(-2, 2) excludes its upper bound, so each entry shifts by -2, -1, 0
                // or 1. Repeated calls accumulate, because the tables are changed in place and
                // never restored.
                PawnTable[i] += (short)rand.Next(-2, 2);
                KnightTable[i] += (short)rand.Next(-2, 2);
                BishopTable[i] += (short)rand.Next(-2, 2);
                KingTableBlack[i] += (short)rand.Next(-2, 2);
                KingTableWhite[i] += (short)rand.Next(-2, 2);
                KingTableEndGame[i] += (short)rand.Next(-2, 2);
            }
        }

        /// <summary>
        /// Flip the max and min scores depending on which side is about to do the calculations.
        /// This allows for scoring analysis to not become incorrect or confused.
        /// </summary>
        /// <param name="score">The original score.</param>
        /// <param name="sideToScore">The side to inverse the scoring for.</param>
        /// <returns></returns>
        private static int ConvertScore(int score, PieceColor sideToScore)
        {
            // Negamax convention: BoardScore is always from White's view, so it is negated for
            // Black. Each side can then maximise its own value.
            if(sideToScore == PieceColor.Black)
            {
                // For example, a board worth +120 to White is worth -120 to the side about to move
                // when that side is Black.
                return -score;
            }
            else
            {
                // White's view already matches the raw BoardScore sign.
                return score;
            }
        }

        /// <summary>
        /// Add an additional value to move scoring dependent on how many pieces are involved in the interactions.
        /// This make it slightly more difficult for the AI to plow over your pieces, because it has to be
        /// more careful when deciding the best course of action because it is applying more value to the piece
        /// that is created from the captured enemy piece.
        /// </summary>
        /// <param name="possibleMoves">The list of possible moves the AI can make.</param>
        private static void MoveScore(ref List<Move> possibleMoves)
        {
            // This is only an ordering hint for SortMoves. It never enters BoardScore or the
            // values returned by the search.
            int tempScore;
            for (int i = 0; i < possibleMoves.Count; i++)
            {
                // Each move is scored from zero, so any Score already on the Move is discarded.
                tempScore = 0;
                // Only captures get material credit. A Null destination means the target tile is
                // empty.
                if (possibleMoves[i].DestTilePiece != PieceType.Null)
                {
                    // Captures are ranked by the numeric enum value of the captured piece type.
                    tempScore += (short)possibleMoves[i].DestTilePiece;
                    // An extra bonus applies when the capturing type has a lower enum value than
                    // the captured one. With casts of 1 and 5, the total is 5 + (5 - 1) = 9.
                    if (possibleMoves[i].SourceTilePiece < possibleMoves[i].DestTilePiece)
                    {
                        // As a further check on this, we check if the piece that was taken is smaller than the piece that took it.
                        tempScore += (short)possibleMoves[i].DestTilePiece - (short)possibleMoves[i].SourceTilePiece;
                    }
                }
                // Moves of pieces that have never moved get a flat 10, which ranks developing
                // moves ahead of repeated moves by the same piece.
                if (!possibleMoves[i].SourceTilePieceHasMoved)
                {
                    tempScore += 10; // Encourages forward movement. Attempts to minimize single-piece retreat and near useless left right shuffling.
                }
                // The Move is rebuilt with tempScore as its last argument and written back into
                // the list. Every other constructor field is passed through unchanged, so adding a
                // parameter to Move means updating this call. The captured piece's flags stay unset,
                // as MovePiece records its own Move.
                possibleMoves[i] = new Move(possibleMoves[i].SourceTilePiece, possibleMoves[i].SourceTileSide, possibleMoves[i].SourceTileIndex,
            possibleMoves[i].DestTileIndex, possibleMoves[i].DestTilePiece, possibleMoves[i].WasEnPassant, possibleMoves[i].EnPassantIndex, possibleMoves[i].SourceTilePieceHasMoved,
            possibleMoves[i].SourceTilePieceWasPawnOnStartingTile, possibleMoves[i].BoardRepeatCount, possibleMoves[i].BoardFiftyMoveCount, tempScore);
            }
        }

        /// <summary>
        /// Calculate the score of the board.
        /// </summary>
        /// <param name="board">The current game board.</param>
        /// <returns>The score. The larger the number, the greater the advantage to White.</returns>
        private static int BoardScore(Board board)
        {
            // Running total, positive for White. White terms are added and Black terms subtracted
            // throughout.
            int temp = 0;

            // We want to quickly evaluate these conditions. If the board meets these conditions, we know there are no options to make a favorable move, so we return early.
            if ((board.Stalemate) || (board.FiftyMoveCount > 99) || (board.RepeatedMoveCount > 2))
            {
                // Stalemate, 100 or more half-moves under the fifty-move count, or a third
                // repetition all score as an exact draw. Material is ignored for these boards.
                return 0;
            }
            
            // Since the Checkmate leads to victory, we don't have to calculate anything else and can return early as soon as we know it meets this condition.
            if (board.BlackCheckmate)
            {
                // 32767 is short.MaxValue. It stays far inside the ±10000000 search window, so
                // terminal scores are never clipped by the initial bounds.
                return 32767; // Black Win
            }
            else if (board.WhiteCheckmate)
            {
                // This is the mirror value of the +32767 above, carried by the opposite checkmate
                // flag.
                return -32767; // White Win
            }
            else // Iterate through the board and evaluate each tile, looking for favorable circumstances (piece placement, number of moves available, etc).
            {
                #region Reset Scores
                // These counters must be cleared here because they are static and still hold the
                // previous board's counts.
                WhitePiecesAlive = 0;
                BlackPiecesAlive = 0;
                WhiteKnight = 0;
                WhiteRook = 0;
                WhiteBishop = 0;

                BlackKnight = 0;
                BlackRook = 0;
                BlackBishop = 0;
                #endregion

                // Tiles are indexed 0 to 90 in the same order as the piece tables. The table
                // lookups at i and 90 - i depend on that order.
                for (int i = 0; i < board.Tiles.Length; i++)
                {
                    // Don't evaluate Null (empty) pieces.
                    if (board.Tiles[i].Piece != PieceType.Null)
                    {
                        // If the piece is White
                        if (board.Tiles[i].Side == PieceColor.White)
                        {
                            // Add this values to the total number of white pieces alive.
                            WhitePiecesAlive++;
                            // Give value to the number of moves that a white piece has available to it.
                            temp += board.Tiles[i].AvailableMoves.Count;
                            // Kings add no material here. Their placement is scored after the
                            // loop, through WhiteKing and BlackKing.
                            switch (board.Tiles[i].Piece)
                            {
                                // Base values used below are pawn 100, knight 325, rook 350,
                                // bishop 500 and queen 975.
                                case PieceType.Pawn:
                                    temp += 100; // Give each pawn an inherent value.
                                    temp += PawnTable[i]; // Give each pawn a value dependent on its location.

                                    #region Hex Chess Pawn Defense Rule
                                    // We must implement the special Hex Chess Pawn Defense Rule.
                                    // A pawn that is not at the end of the board will be penalized for not having 
                                    // the correct number of pawn defenders.
                                    if (board.Variant == GameVariant.Hex)
                                    {
                                        // The ranges skip tiles at the ends of each file, so the
                                        // neighbour indices read below stay inside the array. The
                                        // offsets follow the changing row lengths of the Hex
                                        // layout. The penalty rises from 12 at the edges to 22 in
                                        // the middle.
                                        if (0 < i && i < 5)
                                        {
                                            // The first range checks one neighbour only; the other
                                            // neighbour would fall outside the board.
                                            if (!(board.Tiles[i + 6].Piece == PieceType.Pawn && board.Tiles[i + 6].Side == PieceColor.White))
                                            {
                                                temp -= 12;
                                            }
                                        }
                                        else if (6 < i && i < 12)
                                        {
                                            // The penalty applies only when neither candidate
                                            // defender is a White pawn. One defender is enough to
                                            // avoid it.
                                            if (!(board.Tiles[i + 7].Piece == PieceType.Pawn && board.Tiles[i + 7].Side == PieceColor.White) && !(board.Tiles[i - 7].Piece == PieceType.Pawn && board.Tiles[i - 7].Side == PieceColor.White))
                                            {
                                                temp -= 14;
                                            }
                                        }
                                        else if (13 < i && i < 20)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.White) && !(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.White))
                                            {
                                                temp -= 16;
                                            }
                                        }
                                        else if (22 < i && i < 27)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.White) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.White))
                                            {
                                                temp -= 18;
                                            }
                                        }
                                        else if (32 < i && i < 39)
                                        {
                                            if (!(board.Tiles[i + 10].Piece == PieceType.Pawn && board.Tiles[i + 10].Side == PieceColor.White) && !(board.Tiles[i - 10].Piece == PieceType.Pawn && board.Tiles[i - 10].Side == PieceColor.White))
                                            {
                                                temp -= 20;
                                            }
                                        }
                                        else if (43 < i && i < 50)
                                        {
                                            if (!(board.Tiles[i + 10].Piece == PieceType.Pawn && board.Tiles[i + 10].Side == PieceColor.White) && !(board.Tiles[i - 11].Piece == PieceType.Pawn && board.Tiles[i - 11].Side == PieceColor.White))
                                            {
                                                temp -= 22;
                                            }
                                        }
                                        else if (53 < i && i < 60)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.White) && !(board.Tiles[i - 11].Piece == PieceType.Pawn && board.Tiles[i - 11].Side == PieceColor.White))
                                            {
                                                temp -= 20;
                                            }
                                        }
                                        else if (62 < i && i < 69)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.White) && !(board.Tiles[i - 10].Piece == PieceType.Pawn && board.Tiles[i - 10].Side == PieceColor.White))
                                            {
                                                temp -= 18;
                                            }
                                        }
                                        else if (70 < i && i < 77)
                                        {
                                            if (!(board.Tiles[i + 7].Piece == PieceType.Pawn && board.Tiles[i + 7].Side == PieceColor.White) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.White))
                                            {
                                                temp -= 16;
                                            }
                                        }
                                        else if (78 < i && i < 84)
                                        {
                                            if (!(board.Tiles[i + 6].Piece == PieceType.Pawn && board.Tiles[i + 6].Side == PieceColor.White) && !(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.White))
                                            {
                                                temp -= 14;
                                            }
                                        }
                                        else if (85 < i && i < 90)
                                        {
                                            // The last range also checks one neighbour only,
                                            // mirroring the first range.
                                            if (!(board.Tiles[i - 7].Piece == PieceType.Pawn && board.Tiles[i - 7].Side == PieceColor.White))
                                            {
                                                temp -= 12;
                                            }
                                        }
                                    }
                                    // A pawn that is not at the end of the board will be penalized for not having 
                                    // the correct number of pawn defenders.
                                    else if (board.Variant == GameVariant.McCooey)
                                    {
                                        // The McCooey layout uses different offsets and narrower
                                        // ranges than Hex, because its tiles index differently.
                                        // The penalty steps are the same, 12 up to 22.
                                        if (0 < i && i < 5)
                                        {
                                            if (!(board.Tiles[i + 5].Piece == PieceType.Pawn && board.Tiles[i + 5].Side == PieceColor.White))
                                            {
                                                temp -= 12;
                                            }
                                        }
                                        else if (7 < i && i < 12)
                                        {
                                            if (!(board.Tiles[i + 6].Piece == PieceType.Pawn && board.Tiles[i + 6].Side == PieceColor.White) && !(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.White))
                                            {
                                                temp -= 14;
                                            }
                                        }
                                        else if (14 < i && i < 20)
                                        {
                                            if (!(board.Tiles[i + 7].Piece == PieceType.Pawn && board.Tiles[i + 7].Side == PieceColor.White) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.White))
                                            {
                                                temp -= 16;
                                            }
                                        }
                                        else if (23 < i && i < 27)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.White) && !(board.Tiles[i - 10].Piece == PieceType.Pawn && board.Tiles[i - 10].Side == PieceColor.White))
                                            {
                                                temp -= 18;
                                            }
                                        }
                                        else if (33 < i && i < 39)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.White) && !(board.Tiles[i - 11].Piece == PieceType.Pawn && board.Tiles[i - 11].Side == PieceColor.White))
                                            {
                                                temp -= 20;
                                            }
                                        }
                                        else if (44 < i && i < 49)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.White) && !(board.Tiles[i - 12].Piece == PieceType.Pawn && board.Tiles[i - 12].Side == PieceColor.White))
                                            {
                                                temp -= 22;
                                            }
                                        }
                                        else if (54 < i && i < 59)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.White) && !(board.Tiles[i - 12].Piece == PieceType.Pawn && board.Tiles[i - 12].Side == PieceColor.White))
                                            {
                                                temp -= 20;
                                            }
                                        }
                                        else if (63 < i && i < 68)
                                        {
                                            if (!(board.Tiles[i + 7].Piece == PieceType.Pawn && board.Tiles[i + 7].Side == PieceColor.White) && !(board.Tiles[i - 11].Piece == PieceType.Pawn && board.Tiles[i - 11].Side == PieceColor.White))
                                            {
                                                temp -= 18;
                                            }
                                        }
                                        else if (71 < i && i < 76)
                                        {
                                            if (!(board.Tiles[i + 6].Piece == PieceType.Pawn && board.Tiles[i + 6].Side == PieceColor.White) && !(board.Tiles[i - 10].Piece == PieceType.Pawn && board.Tiles[i - 10].Side == PieceColor.White))
                                            {
                                                temp -= 16;
                                            }
                                        }
                                        else if (79 < i && i < 83)
                                        {
                                            if (!(board.Tiles[i + 5].Piece == PieceType.Pawn && board.Tiles[i + 5].Side == PieceColor.White) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.White))
                                            {
                                                temp -= 14;
                                            }
                                        }
                                        else if (86 < i && i < 90)
                                        {
                                            if (!(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.White))
                                            {
                                                temp -= 12;
                                            }
                                        }
                                    }
#endregion

                                    #region Check Pawn For Doubling Up
                                    // We will only scan upwards
                                    int tempCounter = i;

                                    // Walks forward along the same file and stops at the last tile
                                    // or where the file value changes. The bounds check comes
                                    // first so that tempCounter + 1 is never out of range.
                                    while (true)
                                    {
                                        // Can't scan past top
                                        if (tempCounter == (board.Tiles.Length - 1))
                                        {
                                            break;
                                        }

                                        // We'll break if our real pawn is at the top
                                        if (board.Tiles[tempCounter + 1].file != board.Tiles[tempCounter].file)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            // Check if there is a pawn in the way. Lower the score as a result.
                                            if (board.Tiles[tempCounter + 1].Piece == PieceType.Pawn && board.Tiles[tempCounter + 1].Side == PieceColor.White)
                                            {
                                                // Each friendly pawn found on the same file costs
                                                // 10. Two pawns on one file penalise each other, so
                                                // the pair costs 20 in total.
                                                temp -= 10;
                                            }
                                        }
                                        tempCounter++;
                                    }

                                    // We will only scan downwards
                                    tempCounter = i;

                                    // The backward walk is the mirror of the forward one, and it
                                    // checks tempCounter == 0 before reading index tempCounter -
                                    // 1. Together the two walks cover the whole file except the
                                    // pawn's own tile.
                                    while (true)
                                    {
                                        // Can't scan past bottom
                                        if (tempCounter == 0)
                                        {
                                            break;
                                        }

                                        // Scan past other pawns in the column. We are targetting pawns that are directly in the way.
                                        if (board.Tiles[tempCounter - 1].file != board.Tiles[tempCounter].file)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            if (board.Tiles[tempCounter - 1].Piece == PieceType.Pawn && board.Tiles[tempCounter - 1].Side == PieceColor.White)
                                            {
                                                temp -= 10;
                                            }
                                        }
                                        tempCounter--;
                                    }
                                    #endregion
                                    // The break ends the switch only; the while loops above
                                    // already exited through their own breaks.
                                    break;
                                case PieceType.Rook:
                                    // The material value for this case is 350.
                                    temp += 350;
                                    temp += BishopTable[i];
                                    WhiteRook++;
                                    break;
                                case PieceType.Knight:
                                    // The material value for this case is 325.
                                    temp += 325;
                                    temp += KnightTable[i];
                                    WhiteKnight++;
                                    break;
                                case PieceType.Bishop:
                                    // The material value for this case is 500.
                                    temp += 500;
                                    temp += BishopTable[i];
                                    WhiteBishop++;
                                    break;
                                case PieceType.Queen:
                                    // The material value for this case is 975.
                                    temp += 975;
                                    temp += BishopTable[i];
                                    // A queen that has moved before 20 entries exist in
                                    // board.Moves loses 20 points. The check uses the whole move
                                    // history, so it counts both sides' moves.
                                    if (board.Tiles[i].PieceHasMoved && board.Moves.Count < 20)
                                    {
                                        temp -= 20;
                                    }
                                    break;
                                // King placement is added after the loop, where the end-game
                                // switch can choose the table.
                                case PieceType.King:
                                    // Do nothing.
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // same tasks as WHITE above
                            BlackPiecesAlive++;
                            // Black's mobility lowers the White-relative score by one point per
                            // available move, matching the White branch.
                            temp -= board.Tiles[i].AvailableMoves.Count;
                            switch (board.Tiles[i].Piece)
                            {
                                case PieceType.Pawn:
                                    temp -= 100;
                                    // 90 - i mirrors the tile through the board centre. This lets
                                    // Black reuse the White-oriented table: tile 0 reads entry 90.
                                    temp -= PawnTable[90 - i];

                                    #region Hex Chess Pawn Defense Rule
                                    // For Black, the offsets on each range are shifted by one
                                    // compared with the White block. The ranges and penalty
                                    // amounts stay the same.
                                    if (board.Variant == GameVariant.Hex)
                                    {
                                        if (0 < i && i < 5)
                                        {
                                            if (!(board.Tiles[i + 7].Piece == PieceType.Pawn && board.Tiles[i + 7].Side == PieceColor.Black))
                                            {
                                                temp += 12;
                                            }
                                        }
                                        else if (6 < i && i < 12)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.Black) && !(board.Tiles[i - 6].Piece == PieceType.Pawn && board.Tiles[i - 6].Side == PieceColor.Black))
                                            {
                                                temp += 14;
                                            }
                                        }
                                        else if (13 < i && i < 20)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.Black) && !(board.Tiles[i - 7].Piece == PieceType.Pawn && board.Tiles[i - 7].Side == PieceColor.Black))
                                            {
                                                temp += 16;
                                            }
                                        }
                                        else if (22 < i && i < 27)
                                        {
                                            if (!(board.Tiles[i + 10].Piece == PieceType.Pawn && board.Tiles[i + 10].Side == PieceColor.Black) && !(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.Black))
                                            {
                                                temp += 18;
                                            }
                                        }
                                        else if (32 < i && i < 39)
                                        {
                                            if (!(board.Tiles[i + 11].Piece == PieceType.Pawn && board.Tiles[i + 11].Side == PieceColor.Black) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.Black))
                                            {
                                                temp += 20;
                                            }
                                        }
                                        else if (43 < i && i < 50)
                                        {
                                            if (!(board.Tiles[i + 11].Piece == PieceType.Pawn && board.Tiles[i + 11].Side == PieceColor.Black) && !(board.Tiles[i - 10].Piece == PieceType.Pawn && board.Tiles[i - 10].Side == PieceColor.Black))
                                            {
                                                temp += 22;
                                            }
                                        }
                                        else if (53 < i && i < 60)
                                        {
                                            if (!(board.Tiles[i + 10].Piece == PieceType.Pawn && board.Tiles[i + 10].Side == PieceColor.Black) && !(board.Tiles[i - 10].Piece == PieceType.Pawn && board.Tiles[i - 10].Side == PieceColor.Black))
                                            {
                                                temp += 20;
                                            }
                                        }
                                        else if (62 < i && i < 69)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.Black) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.Black))
                                            {
                                                temp += 18;
                                            }
                                        }
                                        else if (70 < i && i < 77)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.Black) && !(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.Black))
                                            {
                                                temp += 16;
                                            }
                                        }
                                        else if (78 < i && i < 84)
                                        {
                                            if (!(board.Tiles[i + 7].Piece == PieceType.Pawn && board.Tiles[i + 7].Side == PieceColor.Black) && !(board.Tiles[i - 7].Piece == PieceType.Pawn && board.Tiles[i - 7].Side == PieceColor.Black))
                                            {
                                                temp += 14;
                                            }
                                        }
                                        else if (85 < i && i < 90)
                                        {
                                            if (!(board.Tiles[i - 6].Piece == PieceType.Pawn && board.Tiles[i - 6].Side == PieceColor.Black))
                                            {
                                                temp += 12;
                                            }
                                        }
                                    }
                                    else if (board.Variant == GameVariant.McCooey)
                                    {
                                        if (0 < i && i < 5)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.Black))
                                            {
                                                temp += 12;
                                            }
                                        }
                                        else if (7 < i && i < 12)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.Black) && !(board.Tiles[i - 5].Piece == PieceType.Pawn && board.Tiles[i - 5].Side == PieceColor.Black))
                                            {
                                                temp += 14;
                                            }
                                        }
                                        else if (14 < i && i < 20)
                                        {
                                            if (!(board.Tiles[i + 10].Piece == PieceType.Pawn && board.Tiles[i + 10].Side == PieceColor.Black) && !(board.Tiles[i - 6].Piece == PieceType.Pawn && board.Tiles[i - 6].Side == PieceColor.Black))
                                            {
                                                temp += 16;
                                            }
                                        }
                                        else if (23 < i && i < 27)
                                        {
                                            if (!(board.Tiles[i + 11].Piece == PieceType.Pawn && board.Tiles[i + 11].Side == PieceColor.Black) && !(board.Tiles[i - 7].Piece == PieceType.Pawn && board.Tiles[i - 7].Side == PieceColor.Black))
                                            {
                                                temp += 18;
                                            }
                                        }
                                        else if (33 < i && i < 39)
                                        {
                                            if (!(board.Tiles[i + 12].Piece == PieceType.Pawn && board.Tiles[i + 12].Side == PieceColor.Black) && !(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.Black))
                                            {
                                                temp += 20;
                                            }
                                        }
                                        else if (44 < i && i < 49)
                                        {
                                            if (!(board.Tiles[i + 12].Piece == PieceType.Pawn && board.Tiles[i + 12].Side == PieceColor.Black) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.Black))
                                            {
                                                temp += 22;
                                            }
                                        }
                                        else if (54 < i && i < 59)
                                        {
                                            if (!(board.Tiles[i + 11].Piece == PieceType.Pawn && board.Tiles[i + 11].Side == PieceColor.Black) && !(board.Tiles[i - 9].Piece == PieceType.Pawn && board.Tiles[i - 9].Side == PieceColor.Black))
                                            {
                                                temp += 20;
                                            }
                                        }
                                        else if (63 < i && i < 68)
                                        {
                                            if (!(board.Tiles[i + 10].Piece == PieceType.Pawn && board.Tiles[i + 10].Side == PieceColor.Black) && !(board.Tiles[i - 8].Piece == PieceType.Pawn && board.Tiles[i - 8].Side == PieceColor.Black))
                                            {
                                                temp += 18;
                                            }
                                        }
                                        else if (71 < i && i < 76)
                                        {
                                            if (!(board.Tiles[i + 9].Piece == PieceType.Pawn && board.Tiles[i + 9].Side == PieceColor.Black) && !(board.Tiles[i - 7].Piece == PieceType.Pawn && board.Tiles[i - 7].Side == PieceColor.Black))
                                            {
                                                temp += 16;
                                            }
                                        }
                                        else if (79 < i && i < 83)
                                        {
                                            if (!(board.Tiles[i + 8].Piece == PieceType.Pawn && board.Tiles[i + 8].Side == PieceColor.Black) && !(board.Tiles[i - 6].Piece == PieceType.Pawn && board.Tiles[i - 6].Side == PieceColor.Black))
                                            {
                                                temp += 14;
                                            }
                                        }
                                        else if (86 < i && i < 90)
                                        {
                                            if (!(board.Tiles[i - 5].Piece == PieceType.Pawn && board.Tiles[i - 5].Side == PieceColor.Black))
                                            {
                                                temp += 12;
                                            }
                                        }
                                    }
                                    #endregion

                                    #region Check For Doubling Up
                                    // We will only scan upwards
                                    int tempCounter = i;

                                    // This has the same file walk as White's. Here Black pawns on
                                    // the file raise the White-relative score by 10 each.
                                    while (true)
                                    {
                                        if (tempCounter == (board.Tiles.Length - 1))
                                        {
                                            break;
                                        }

                                        if (board.Tiles[tempCounter + 1].file != board.Tiles[tempCounter].file)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            if (board.Tiles[tempCounter + 1].Piece == PieceType.Pawn && board.Tiles[tempCounter + 1].Side == PieceColor.Black)
                                            {
                                                temp += 10;
                                            }
                                        }
                                        tempCounter++;
                                    }

                                    // We will only scan downwards
                                    tempCounter = i;

                                    while (true)
                                    {
                                        if (tempCounter == 0)
                                        {
                                            break;
                                        }

                                        if (board.Tiles[tempCounter - 1].file != board.Tiles[tempCounter].file)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            if (board.Tiles[tempCounter - 1].Piece == PieceType.Pawn && board.Tiles[tempCounter - 1].Side == PieceColor.Black)
                                            {
                                                temp += 10;
                                            }
                                        }
                                        tempCounter--;
                                    }
                                    #endregion
                                    // The break ends the switch after the two file walks have
                                    // finished.
                                    break;
                                case PieceType.Rook:
                                    temp -= 350;
                                    // Every Black placement lookup uses the mirrored index 90 - i,
                                    // never i.
                                    temp -= BishopTable[90 - i];
                                    BlackRook++;
                                    break;
                                case PieceType.Knight:
                                    temp -= 325;
                                    temp -= KnightTable[90 - i];
                                    BlackKnight++;
                                    break;
                                case PieceType.Bishop:
                                    temp -= 500;
                                    temp -= BishopTable[90 - i];
                                    BlackBishop++;
                                    break;
                                case PieceType.Queen:
                                    temp -= 975;
                                    temp -= BishopTable[90 - i];
                                    // This is the early queen move rule again with the sign
                                    // flipped, so it costs Black 20.
                                    if (board.Tiles[i].PieceHasMoved && board.Moves.Count < 20)
                                    {
                                        temp += 20;
                                    }
                                    break;
                                case PieceType.King:
                                    // Do nothing.
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                }
            }

            #region Evaluate Conditionally Allotted Points
            // Bonuses apply only at these exact counts. For example, 3 bishops earn 40, while 2 or
            // 4 earn nothing.
            if (WhiteBishop == 3)
            {
                temp += 40; // Bonus Points
            }

            if (WhiteRook == 2)
            {
                temp += 30; // Bonus Points
            }

            if (WhiteKnight == 2)
            {
                temp += 15; // Bonus Points
            }

            if (BlackBishop == 3)
            {
                temp -= 40; // Bonus Points
            }

            if(BlackRook == 2)
            {
                temp -= 30; // Bonus Points
            }

            if (BlackKnight == 2)
            {
                temp -= 15; // Bonus Points
            }

            // Important - We reward checking the enemy.
            if (board.BlackCheck)
            {
                // The check terms use a fixed 35. The end-game block below adds a further 10 on
                // top.
                temp += 35; // Bonus Points
            }

            // Important - We punish being checked by the enemy
            if (board.WhiteCheck)
            {
                temp -= 35; // Bonus Points
            }

            #region Game End Value Switcheroo
            // These mirrored tables assume we are operating from the White's perspective.
            if (WhitePiecesAlive < 8)
            {
                // If the White pieces are below 8, we should go on the assumption that the game is coming to an end.
                temp += KingTableEndGame[board.WhiteKing];

                // We also don't want to be checked if at all possible.
                if (board.WhiteCheck)
                {
                    // With 7 or fewer White pieces, being in check costs 45 in total: 35 above
                    // plus 10 here.
                    temp -= 10; // Bonus points
                }
            }
            else
            {
                // The Shafran variant doesn't like the default mirrored king table, so we leave it out.
                if (board.Variant != GameVariant.Shafran)
                {
                    // Under Shafran, the White king gets no placement term until the end-game
                    // switch applies.
                    temp += KingTableWhite[board.WhiteKing]; 
                }
            }

            // These mirrored tables assume we are operating from the White's perspective.
            if (BlackPiecesAlive < 8)
            {
                // If the Black pieces are below 8, we should go on the assumption that the game is coming to an end.
                temp -= KingTableEndGame[90 - board.BlackKing];

                if (board.BlackCheck)
                {
                    temp += 10; // Bonus points
                }
            }
            else
            {
                if (board.Variant != GameVariant.Shafran)
                {
                    // This is the Black-only opening table read at the mirrored index. It is not
                    // symmetric with KingTableWhite.
                    temp -= KingTableBlack[90 - board.BlackKing]; 
                }
            }
            #endregion
            
            #endregion

            // The score is always relative to White. Callers convert it with ConvertScore.
            return temp; // Return our final score


        }

        /// <summary>
        /// Get all the possible moves we can make this turn in our active board.
        /// Use across all hexagonal chess board.
        /// 
        /// We will use this function to calculate how many moves the AI has available to it to make a 
        /// scoring determination about whether it is more optimal to take more turns to defeat the player.
        /// </summary>
        /// <param name="board">The current board.</param>
        /// <returns>All possible moves that we can make this turn.</returns>
        public static List<Move> GetPossibleMoves(Board board, ref int depth)
        {
            // Only the side in board.CurrentTurn is collected. The AvailableMoves lists on the
            // tiles must already be current for this side.
            List<Move> possibleMoves = new List<Move>();

            // We iterate the board one spot at a time.
            for (int i = 0; i < board.Tiles.Length; i++)
            {
                // Then make sure we're not looking at an empty tile, and on the correct side's turn.
                if (board.Tiles[i].Piece != PieceType.Null && board.Tiles[i].Side == board.CurrentTurn)
                {
                    // Take the tiles and their available moves and convert them to move, then add that move to the possibilities.
                    for (int j = 0; j < board.Tiles[i].AvailableMoves.Count; j++)
                    {
                        // The move score starts at 0 and is filled in by MoveScore below.
                        possibleMoves.Add(new Move(board.Tiles[i].Piece, board.Tiles[i].Side, board.Tiles[i].IndexInArray,
                    board.Tiles[i].AvailableMoves[j].IndexInArray, board.Tiles[i].AvailableMoves[j].Piece, board.Tiles[i].WasEnPassant, board.Tiles[i].EnPassantIndex,
                    board.Tiles[i].PieceHasMoved, board.Tiles[i].PieceWasPawnOnStartingTile, board.RepeatedMoveCount, board.FiftyMoveCount, 0));
                    }
                }
            }

            // If there are less than 10 moves available, then we will search deeper because the current state is highly restrictive.
            if (possibleMoves.Count < 10)
            {
                // The depth is passed by ref so the caller receives the extension. The two
                // thresholds stack: 4 moves raise depth by 2, and 7 moves raise it by 1.
                depth = depth + 1; // Search deeper
            }

            // Really small move sets require special treatment.
            if (possibleMoves.Count < 5)
            {
                // This second step applies only below 5 moves, so it adds to the increase made
                // above.
                depth = depth + 1; // Search deeper
            }

            // Add additional value for capturing a piece.
            MoveScore(ref possibleMoves);

            // Get sorting on the possible moves.
            possibleMoves.Sort(SortMoves);
               
            // Return the possible moves (we're done!).
            return possibleMoves;

        }

        /// <summary>
        /// Apply the alpha and beta algorithm - additional checks to optimize performance of the check algorithm.
        /// 
        /// This function performs the check root of the algorithm.
        /// </summary>
        /// <param name="board">The current game board.</param>
        /// <param name="depth">The depth to perform the check.</param>
        /// <param name="possibleMoves">The possible moves we can make this turn on the board.</param>
        /// <returns>The move that is considered the optimal move to make.</returns>
        public static Move AlphaBetaRoot(Board board, int depth, List<Move> possibleMoves)
        {
            // Assume no branches before we start performing the check algorithm.
            branchCount = 0;

            // The starting value is far below any BoardScore result, at most ±32767 plus small
            // terms, so the first move always becomes the best.
            int bestMove = -10000000;

            // The time budget is 5 seconds for Easy, 10 for Medium and 15 for Hard. Inner nodes
            // may run 5 seconds beyond this.
            timer = (short)board.difficulty * 5; // A lot of time can be saved if the Difficulty is reduced, because it means that there will be less moves to check.

            // If possibleMoves is empty, this default Move is returned unchanged.
            Move bestMoveFound = new Move();

            // So we can evaluate how long the current check over all possible moves has taken.
            startTime = DateTime.Now;
            // possibleMoves should already be sorted best-first by GetPossibleMoves. A timeout
            // then drops only the lower-ranked moves.
            for (int i = 0; i < possibleMoves.Count; i++)
            {
                // Counts every node tried across the whole search, root and inner levels. It is
                // reset only when the root starts.
                branchCount++; // Increment branch count for research purposes

                // Attempt this sample move.
                BoardSupport.MovePiece(ref board, ref board.Tiles[possibleMoves[i].SourceTileIndex], ref board.Tiles[possibleMoves[i].DestTileIndex]);

                // BoardSupport.EndTurn will automatically handle forfeiting the turn if there are no available moves on that side.
                // We can safely end the turn now.
                BoardSupport.EndTurn(ref board, PieceType.Queen);

                // Begin the check on the branch.
                int value = -AlphaBeta(board, depth - 1, -10000000, -bestMove);

                // An improvement on the branch has been found.
                if (value > bestMove)
                {
                    // The comparison is strict, so on equal scores the earlier move in sorted
                    // order is kept.
                    bestMove = value;

                    // Important - we want to report this move BACK to the invoking root so we can select it at the end of the root evaluation.
                    bestMoveFound = board.Moves[board.Moves.Count - 1];
                    // The search value replaces the ordering score that MoveScore assigned.
                    bestMoveFound.Score = bestMove;
                }

                // The undo must come before the turn flip, so the board is back in the root
                // position for the next candidate.
                BoardSupport.MovePieceUndoLatest(ref board);

                // This always needs to happen.
                board.CurrentTurn = board.CurrentTurn == PieceColor.White ? PieceColor.Black : PieceColor.White;

                // Check the span of our timer.
                endTime = DateTime.Now;
                // startTime is shared with AlphaBeta, so inner nodes measure against the same
                // starting point.
                span = endTime.Subtract(startTime);

                // Break if we have hit max time
                if (span.Seconds > timer)
                {
                    // Return what we have found so far.
                    return bestMoveFound;
                }
            }

            // Otherwise, return the best move that we have found.
            return bestMoveFound;
            
        }

        /// <summary>
        /// The true alpha-beta algorithm that performs the calculation for each branch that emerges from the
        /// root algorithm.
        /// </summary>
        /// <param name="board">The active game board.</param>
        /// <param name="depth">The depth to search.</param>
        /// <param name="alpha">The max score of the previous depth.</param>
        /// <param name="beta">The min score of the previous depth.</param>
        /// <returns></returns>
        private static int AlphaBeta(Board board, int depth, int alpha, int beta)
        {
            // At the leaf, the score is converted to the view of the side to move. The caller
            // negates it back to its own view.
            if (depth == 0)
            {
                return ConvertScore(BoardScore(board), board.CurrentTurn); // We return the opposite color so we can evaluate higher.
            }

            // We have to render the possible moves.
            #region Get Possible Moves
            // We want the same information as the GetPossibleMoves function.
            List<Move> possibleMoves = new List<Move>();

            // This duplicates the collection in GetPossibleMoves, without the depth extension, so
            // inner nodes never deepen the search.
            for (int i = 0; i < board.Tiles.Length; i++)
            {
                // This is the only place null tiles are guarded against; the root collection
                // indexes tiles without this check.
                if (board.Tiles[i] != null && board.Tiles[i].Piece != PieceType.Null && board.Tiles[i].Side == board.CurrentTurn)
                {
                    for (int j = 0; j < board.Tiles[i].AvailableMoves.Count; j++)
                    {
                        possibleMoves.Add(new Move(board.Tiles[i].Piece, board.Tiles[i].Side, board.Tiles[i].IndexInArray,
                    board.Tiles[i].AvailableMoves[j].IndexInArray, board.Tiles[i].AvailableMoves[j].Piece, board.Tiles[i].WasEnPassant, board.Tiles[i].EnPassantIndex,
                    board.Tiles[i].PieceHasMoved, board.Tiles[i].PieceWasPawnOnStartingTile, board.RepeatedMoveCount, board.FiftyMoveCount, 0));
                    }
                }
            } 
            #endregion

            // Add additional value for capturing a piece.
            MoveScore(ref possibleMoves);

            // Get sorting on the possible moves.
            possibleMoves.Sort(SortMoves);

            // Evaluate each move it possible.
            for (int i = 0; i < possibleMoves.Count; i++)
            {
                // The counter is shared with the root and keeps growing across all depths.
                branchCount++;

                // Make the move and set up the environment for the next scoring cycle.
                BoardSupport.MovePiece(ref board, ref board.Tiles[possibleMoves[i].SourceTileIndex], ref board.Tiles[possibleMoves[i].DestTileIndex]);
                // Pawn promotion during the search always chooses a queen.
                BoardSupport.EndTurn(ref board, PieceType.Queen);

                // The window is swapped and negated for the opponent, which is standard negamax
                // alpha-beta.
                int val = -AlphaBeta(board, depth - 1, -beta, -alpha);

                // Walk it back so the next check can be performed accurately.
                BoardSupport.MovePieceUndoLatest(ref board);

                // The undo above is paired with this flip, so the loop's next move is tried by the
                // same side.
                board.CurrentTurn = board.CurrentTurn == PieceColor.White ? PieceColor.Black : PieceColor.White;

                // We don't want to search a branch if it is higher than our current beta.
                if (val >= beta)
                {
                    // Fail-hard cutoff: beta is returned instead of val, so the parent sees a
                    // value that never exceeds its own bound.
                    return beta; // Cut branch
                }

                // This branch has a higher score than we've previously found.
                if (val > alpha)
                {
                    // Alpha only rises, so the returned value is at least the alpha passed in.
                    alpha = val; // alpha acts like max in Minimax
                }

                // It has taken a LONG time to get through this branch.
                // Note - this will frequently happen when a lot of pieces are in play.
                endTime = DateTime.Now;
                // The elapsed time is measured from the root's startTime, not from this node's
                // start.
                span = endTime.Subtract(startTime);
                // Inner nodes get 5 seconds more than the root budget. When over time they return
                // their best so far, which may be a partly searched value.
                if (span.Seconds > (timer + 5))
                {
                    return alpha;
                }

            }

            // At this point, we should have the highest performing option from this branch.
            return alpha;

        }

        /// <summary>
        /// Sorts moves by descending score.
        /// </summary>
        private static int SortMoves(Move s2, Move s1)
        {
            // The parameters are deliberately swapped: s1 is compared with s2, which sorts by
            // descending Score. Higher-scored captures and developing moves are then searched
            // first and cut off sooner.
            return s1.Score.CompareTo(s2.Score);
        }

    }
}
