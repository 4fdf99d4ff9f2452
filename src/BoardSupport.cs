using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HexChessBoard
{
    /// <summary>
    /// Static rules helpers that work directly on a Board and its Tiles array. Tiles are addressed
    /// both by neighbor links (six per tile, null past the board edge) and by fixed array indexes,
    /// which are only meaningful for the board layout the indexes were written for.
    /// </summary>
    public static class BoardSupport
    {
        /// <summary>
        /// Initializes all available moves for each piece to go through and if King is in check
        /// </summary>
        /// <param name="board"></param>
        /// <param name="CurrentTurn"></param>
        /// <param name="ConsiderIfKingInCheck"></param>
        public static void GetAllSideAvailableMoves(Board board, PieceColor currentTurn, bool ConsiderIfKingInCheck)
        {
            //Clears all opposing moves of the king
            if (ConsiderIfKingInCheck == true)
            {
                // OpposingMoves is cleared only on the full legality pass. The recursive call with
                // false leaves it alone, so entries gathered for the current side survive the
                // nested calls made on the temporary board.
                board.OpposingMoves.Clear();
            }

            // Every tile of the given side is rebuilt, so a tile of the other side keeps whatever
            // AvailableMoves it had from its last pass. Check detection later relies on those
            // lists being fresh, which is why the opposite side is recalculated before each check
            // test.
            for (int i = 0; i < board.Tiles.Length; i++)
            {
                // Empty tiles are skipped even when their Side matches, because Side is not
                // cleared when a piece leaves a tile.
                if (board.Tiles[i].Piece != PieceType.None && board.Tiles[i].Side == currentTurn)
                {
                    //Clears all the available moves of a tile
                    board.Tiles[i].AvailableMoves.Clear();

                    //Executes all the get moves for its type
                    switch (board.Tiles[i].Piece)
                    {
                        //Loads the bishop's available moves into the available moves parameter
                        case PieceType.Bishop:
                            // Each generator appends to the list passed by ref, so the Clear above
                            // is what stops moves piling up across turns.
                            GetBishopMoves(board.Tiles[i], ref board.Tiles[i].AvailableMoves);
                            break;
                        //Loads the king's available moves into the available moves parameter
                        case PieceType.King:
                            // King moves are generated without any check test. Moving into an
                            // attacked tile is filtered out later by the self-check loop below.
                            GetKingMoves(board.Tiles[i], ref board.Tiles[i].AvailableMoves);

                            break;
                        //Loads the knight's available moves into the available moves parameter
                        case PieceType.Knight:
                            GetKnightMoves(board.Tiles[i], ref board.Tiles[i].AvailableMoves);

                            break;
                        //Loads the pawn's available moves into the available moves parameter
                        case PieceType.Pawn:
                            // Pawn generation depends on the variant because forward direction,
                            // double or triple steps and capture tiles differ between the three
                            // boards.
                            GetPawnMoves(board.Tiles[i], ref board.Tiles[i].AvailableMoves, board.Variant);

                            break;
                        //Loads the queen's available moves into the available moves parameter
                        case PieceType.Queen:
                            // The queen reuses the bishop and rook generators on the same list, so
                            // any change to either generator also changes the queen.
                            GetQueenMoves(board.Tiles[i], ref board.Tiles[i].AvailableMoves);

                            break;
                        //Loads the rook's available moves into the available moves parameter
                        case PieceType.Rook:
                            GetRookMoves(board.Tiles[i], ref board.Tiles[i].AvailableMoves);
                    
                            break;
                    }

                    //Check if placing a piece in a tile will result in a self-mate
                    if (ConsiderIfKingInCheck == true)
                    {                        
                        // Indexes are pushed in ascending order, so popping them removes from the
                        // highest index down. This keeps the lower indexes still to be removed
                        // valid after each RemoveAt.
                        Stack<int> RemoveIndexes = new Stack<int>();

                        //Initialize the local variables
                        PieceColor oppositeSide = currentTurn == PieceColor.White ? PieceColor.Black : PieceColor.White;
                        // One copy is reused for every candidate move. Each move is undone with
                        // MovePieceUndoLatest before the next one is tried, so the copy must come
                        // back exactly to its start state or later candidates are judged on a
                        // wrong board.
                        Board BoardTemp;                        
                      
                        //Creates a copy of the board
                        BoardTemp = new Board(board);

                        //Moves the piece based on the changed tile
                        for (int j = 0; j < board.Tiles[i].AvailableMoves.Count; j++)
                        {
                            //Moves the piece
                            BoardSupport.MovePiece(ref BoardTemp, ref BoardTemp.Tiles[board.Tiles[i].IndexInArray], ref BoardTemp.Tiles[board.Tiles[i].AvailableMoves[j].IndexInArray]);

                            //Recalculate opposing moves based on the changed move
                            BoardSupport.GetAllSideAvailableMoves(BoardTemp, oppositeSide, false);

                            //Gets all the opposing moves and adds it to the opposing moves of the king                            
                            for (int k = 0; k < BoardTemp.Tiles.Length; k++)
                            {
                                // Empty tiles of the opposite side can still carry old
                                // AvailableMoves, because their lists are never cleared once the
                                // piece has left.
                                if (BoardTemp.Tiles[k].Side == oppositeSide)
                                {
                                    for (int l = 0; l < BoardTemp.Tiles[k].AvailableMoves.Count; l++)
                                    {
                                        // This records every opposing move that lands on the tile
                                        // this candidate would move to. The same index can be
                                        // added several times, once per attacker and per
                                        // candidate.
                                        if (BoardTemp.Tiles[k].AvailableMoves[l].IndexInArray == board.Tiles[i].AvailableMoves[j].IndexInArray)
                                        {
                                            // OpposingMoves is filled on the real board, but the
                                            // data comes from the temporary copy after the
                                            // hypothetical move.
                                            board.OpposingMoves.Add(BoardTemp.Tiles[k].AvailableMoves[l].IndexInArray);
                                        }
                                    }
                                }
                            }

                            //Get check and checkmate variable
                            BoardSupport.SearchForBoardVariables(BoardTemp, ref BoardTemp.WhiteCheck, ref BoardTemp.BlackCheck, ref BoardTemp.WhiteCheckmate, ref BoardTemp.BlackCheckmate, ref BoardTemp.Stalemate);

                            //If in check this will remove the index
                            if (currentTurn == PieceColor.White && BoardTemp.WhiteCheck == true || currentTurn == PieceColor.Black && BoardTemp.BlackCheck == true)
                            {
                                // The index j is stored rather than the tile, so removal
                                // afterwards has to happen in descending order (see the stack
                                // above).
                                RemoveIndexes.Push(j);
                            }

                            //Delete last move of the temporary board
                            BoardSupport.MovePieceUndoLatest(ref BoardTemp);
                        }

                        //Removes the indexes from the available moves of the checked piece
                        for (int j = RemoveIndexes.Count; j > 0; j--)
                        {
                            // RemoveIndexes.Count is read once when the loop starts, and the loop
                            // pops exactly that many entries.
                            board.Tiles[i].AvailableMoves.RemoveAt(RemoveIndexes.Pop());
                        }
                    }
                }
            }

            //Determines if the current board is in check after updating opposing moves
            if (ConsiderIfKingInCheck == true)
            {
                // This runs once, after every piece of the side has been filtered, so the mate and
                // stalemate flags see the final legal move lists.
                BoardSupport.SearchForBoardVariables(board, ref board.WhiteCheck, ref board.BlackCheck, ref board.WhiteCheckmate, ref board.BlackCheckmate, ref board.Stalemate);
            }
        }

        /// <summary>
        /// Checks all six neighbors of the tile and adds all tiles that the piece can move towards
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="availableTiles"></param>
        private static void GetBishopMoves(Tile tile, ref List<Tile> availableTiles)
        {
            //Get Bishop Moves
            for (int i = 0; i < 6; i++)
            {
                // The bishop only starts from neighbors 0, 4 and 5. Each diagonal step is two
                // neighbor links (neighbors[i] then a second direction), so the six diagonals are
                // covered as two per starting direction.
                if (tile.neighbors[i] != null)
                {
                    //Gets all the North East directional moves
                    if (i == 0)
                    {
                        //Goes through to all the other spaces until there is a piece on the tile or the end of board
                        Stack<Tile> CheckTiles = new Stack<Tile>();

                        #region Both Neighbors North East

                        //Checks to see if there are available moves
                        if (tile.neighbors[i].neighbors[2] != null)
                        {
                            //Adds if the tile is empty
                            if (tile.neighbors[i].neighbors[2].Piece == PieceType.None)
                            {
                                // Empty tiles go on the stack to keep sliding. An enemy-occupied
                                // tile is added straight to the list and ends the ray.
                                CheckTiles.Push(tile.neighbors[i].neighbors[2]);
                            }
                            //Adds if the tile is occupied with an enemy piece
                            else if (tile.neighbors[i].neighbors[2].Side != tile.Side)
                            {
                                // Captured tiles are added to availableTiles directly, so the
                                // while loop below never continues a ray past a capture.
                                availableTiles.Add(tile.neighbors[i].neighbors[2]);
                            }
                        }

                        //Loads all the available tile objects into the Hex Tile's stack
                        while (CheckTiles.Count > 0)
                        {
                            //Add all tiles on the stack
                            availableTiles.Add(CheckTiles.Pop());

                            //Adds tile to the stack if the tile is empty
                            if (availableTiles[availableTiles.Count - 1].neighbors[i] != null && availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2] != null)
                            {
                                // The loop reads the newest list entry as the ray head. That only
                                // works because nothing else is added between the Pop and this
                                // read, apart from a capture tile, which ends the ray.
                                if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2].Piece == PieceType.None)
                                {
                                    // At most one tile is ever on the stack, so the ray goes one
                                    // step per loop and ends when it reaches a piece or the board
                                    // edge.
                                    CheckTiles.Push(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2]);
                                }
                                //Adds if the tile is occupied with an enemy piece
                                else if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2].Side != tile.Side)
                                {
                                    // After this Add the capture tile is the last list entry, but
                                    // the stack is empty, so the loop stops and does not slide
                                    // from the captured tile.
                                    availableTiles.Add(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2]);
                                }
                            }
                        }

                        #endregion

                        #region Both Neighbors South East

                        //Checks to see if there are available moves
                        if (tile.neighbors[i].neighbors[3] != null)
                        {
                            //Adds if the tile is empty
                            if (tile.neighbors[i].neighbors[3].Piece == PieceType.None)
                            {
                                // The stack from the ray above is empty by now, so reusing it for
                                // this second diagonal cannot mix tiles from the two rays.
                                CheckTiles.Push(tile.neighbors[i].neighbors[3]);
                            }
                            //Adds if the tile is occupied with an enemy piece
                            else if (tile.neighbors[i].neighbors[3].Side != tile.Side)
                            {
                                availableTiles.Add(tile.neighbors[i].neighbors[3]);
                            }
                        }

                        //Loads all the available tile objects into the Hex Tile's stack
                        while (CheckTiles.Count > 0)
                        {
                            //Add all tiles on the stack
                            availableTiles.Add(CheckTiles.Pop());

                            //Adds tile to the stack if the tile is empty
                            if (availableTiles[availableTiles.Count - 1].neighbors[i] != null && availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3] != null)
                            {
                                if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3].Piece == PieceType.None)
                                {
                                    CheckTiles.Push(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3]);
                                }
                                //Adds if the tile is occupied with an enemy piece
                                else if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3].Side != tile.Side)
                                {
                                    availableTiles.Add(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3]);
                                }
                            }
                        }

                        #endregion
                    }

                    //Gets all the South West directional moves
                    if (i == 5)
                    {
                        //Goes through to all the other spaces until there is a piece on the tile or the end of board
                        Stack<Tile> CheckTiles = new Stack<Tile>();

                        #region Both Neighbors North West

                        //Checks to see if there are available moves
                        if (tile.neighbors[i].neighbors[1] != null)
                        {
                            //Adds if the tile is empty
                            if (tile.neighbors[i].neighbors[1].Piece == PieceType.None)
                            {
                                // The i == 5 branch uses second links 1 and 3, which are different
                                // combinations from the i == 0 branch.
                                CheckTiles.Push(tile.neighbors[i].neighbors[1]);
                            }
                            //Adds if the tile is occupied with an enemy piece
                            else if (tile.neighbors[i].neighbors[1].Side != tile.Side)
                            {
                                availableTiles.Add(tile.neighbors[i].neighbors[1]);
                            }
                        }

                        //Loads all the available tile objects into the Hex Tile's stack
                        while (CheckTiles.Count > 0)
                        {
                            //Add all tiles on the stack
                            availableTiles.Add(CheckTiles.Pop());

                            //Adds tile to the stack if the tile is empty
                            if (availableTiles[availableTiles.Count - 1].neighbors[i] != null && availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1] != null)
                            {
                                if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1].Piece == PieceType.None)
                                {
                                    CheckTiles.Push(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1]);
                                }
                                //Adds if the tile is occupied with an enemy piece
                                else if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1].Side != tile.Side)
                                {
                                    availableTiles.Add(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1]);
                                }
                            }
                        }

                        #endregion

                        #region Both Neighbors South East

                        //Checks to see if there are available moves
                        if (tile.neighbors[i].neighbors[3] != null)
                        {
                            //Adds if the tile is empty
                            if (tile.neighbors[i].neighbors[3].Piece == PieceType.None)
                            {
                                // These two branches share the direction pair (5,3), which goes
                                // the same way as (0,2)? Changing a second index here changes
                                // which diagonal is covered, so the two branches must stay
                                // consistent with each other.
                                CheckTiles.Push(tile.neighbors[i].neighbors[3]);
                            }
                            //Adds if the tile is occupied with an enemy piece
                            else if (tile.neighbors[i].neighbors[3].Side != tile.Side)
                            {
                                availableTiles.Add(tile.neighbors[i].neighbors[3]);
                            }
                        }

                        //Loads all the available tile objects into the Hex Tile's stack
                        while (CheckTiles.Count > 0)
                        {
                            //Add all tiles on the stack
                            availableTiles.Add(CheckTiles.Pop());

                            //Adds tile to the stack if the tile is empty
                            if (availableTiles[availableTiles.Count - 1].neighbors[i] != null && availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3] != null)
                            {
                                if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3].Piece == PieceType.None)
                                {
                                    CheckTiles.Push(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3]);
                                }
                                //Adds if the tile is occupied with an enemy piece
                                else if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3].Side != tile.Side)
                                {
                                    availableTiles.Add(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[3]);
                                }
                            }
                        }

                        #endregion
                    }

                    //Gets all the West directional moves
                    if (i == 4)
                    {
                        //Goes through to all the other spaces until there is a piece on the tile or the end of board
                        Stack<Tile> CheckTiles = new Stack<Tile>();

                        #region Both Neighbors North West

                        //Checks to see if there are available moves
                        if (tile.neighbors[i].neighbors[1] != null)
                        {
                            //Adds if the tile is empty
                            if (tile.neighbors[i].neighbors[1].Piece == PieceType.None)
                            {
                                // The i == 4 branch covers the diagonals built from neighbor 4
                                // combined with links 1 and 2.
                                CheckTiles.Push(tile.neighbors[i].neighbors[1]);
                            }
                            //Adds if the tile is occupied with an enemy piece
                            else if (tile.neighbors[i].neighbors[1].Side != tile.Side)
                            {
                                availableTiles.Add(tile.neighbors[i].neighbors[1]);
                            }
                        }

                        //Loads all the available tile objects into the Hex Tile's stack
                        while (CheckTiles.Count > 0)
                        {
                            //Add all tiles on the stack
                            availableTiles.Add(CheckTiles.Pop());

                            //Adds tile to the stack if the tile is empty
                            if (availableTiles[availableTiles.Count - 1].neighbors[i] != null && availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1] != null)
                            {
                                if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1].Piece == PieceType.None)
                                {
                                    CheckTiles.Push(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1]);
                                }
                                //Adds if the tile is occupied with an enemy piece
                                else if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1].Side != tile.Side)
                                {
                                    availableTiles.Add(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[1]);
                                }
                            }
                        }

                        #endregion

                        #region Both Neighbors South West

                        //Checks to see if there are available moves
                        if (tile.neighbors[i].neighbors[2] != null)
                        {
                            //Adds if the tile is empty
                            if (tile.neighbors[i].neighbors[2].Piece == PieceType.None)
                            {
                                CheckTiles.Push(tile.neighbors[i].neighbors[2]);
                            }
                            //Adds if the tile is occupied with an enemy piece
                            else if (tile.neighbors[i].neighbors[2].Side != tile.Side)
                            {
                                availableTiles.Add(tile.neighbors[i].neighbors[2]);
                            }
                        }

                        //Loads all the available tile objects into the Hex Tile's stack
                        while (CheckTiles.Count > 0)
                        {
                            //Add all tiles on the stack
                            availableTiles.Add(CheckTiles.Pop());

                            //Adds tile to the stack if the tile is empty
                            if (availableTiles[availableTiles.Count - 1].neighbors[i] != null && availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2] != null)
                            {
                                if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2].Piece == PieceType.None)
                                {
                                    CheckTiles.Push(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2]);
                                }
                                //Adds if the tile is occupied with an enemy piece
                                else if (availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2].Side != tile.Side)
                                {
                                    availableTiles.Add(availableTiles[availableTiles.Count - 1].neighbors[i].neighbors[2]);
                                }
                            }
                        }

                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Checks all six neighbors of the tile and the two other middle directions
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="availableTiles"></param>
        private static void GetKingMoves(Tile tile, ref List<Tile> availableTiles)
        {
            //Get Rook Moves
            //Directions North East, East, South East, South West, West and North West
            for (int i = 0; i < 6; i++)
            {
                // These are the one-step moves in all six directions. Own pieces block, and empty
                // or enemy tiles are added.
                if (tile.neighbors[i] != null)
                {
                    //Checks if the tile is empty or an enemy and will add the tile to their available moves
                    if (tile.neighbors[i].Piece == PieceType.None || tile.neighbors[i].Side != tile.Side)
                    {
                        // Adjacent tiles are added without any attack test, so
                        // GetAllSideAvailableMoves with ConsiderIfKingInCheck set is what removes
                        // moves into check.
                        availableTiles.Add(tile.neighbors[i]);
                    }
                }
            }

            //Get Bishop Moves
            //Gets all the North East directional moves
            if (tile.neighbors[0] != null)
            {
                #region Both Neighbors North East

                //Checks to see if there are available moves
                if (tile.neighbors[0].neighbors[3] != null)
                {
                    //Adds if the tile is empty
                    if (tile.neighbors[0].neighbors[3].Piece == PieceType.None)
                    {
                        // The king's diagonal steps use the same two-link shape as the bishop, but
                        // only one step and with no ray.
                        availableTiles.Add(tile.neighbors[0].neighbors[3]);
                    }
                    //Adds if the tile is occupied with an enemy piece
                    else if (tile.neighbors[0].neighbors[3].Side != tile.Side)
                    {
                        availableTiles.Add(tile.neighbors[0].neighbors[3]);
                    }
                }

                #endregion

                #region Both Neighbors South East

                //Checks to see if there are available moves
                if (tile.neighbors[0].neighbors[2] != null)
                {
                    //Adds if the tile is empty
                    if (tile.neighbors[0].neighbors[2].Piece == PieceType.None)
                    {
                        // Both the empty case and the enemy case add the same tile, which is the
                        // single-step rule: only a friendly piece blocks.
                        availableTiles.Add(tile.neighbors[0].neighbors[2]);
                    }
                    //Adds if the tile is occupied with an enemy piece
                    else if (tile.neighbors[0].neighbors[2].Side != tile.Side)
                    {
                        availableTiles.Add(tile.neighbors[0].neighbors[2]);
                    }
                }

                #endregion
            }

            //Gets all the South West directional moves
            if (tile.neighbors[5] != null)
            {
                #region Both Neighbors North West

                //Checks to see if there are available moves
                if (tile.neighbors[5].neighbors[1] != null)
                {
                    //Adds if the tile is empty
                    if (tile.neighbors[5].neighbors[1].Piece == PieceType.None)
                    {
                        // The pair (5,1) is one of the six diagonal targets. It matches the
                        // bishop's i == 5 start.
                        availableTiles.Add(tile.neighbors[5].neighbors[1]);
                    }
                    //Adds if the tile is occupied with an enemy piece
                    else if (tile.neighbors[5].neighbors[1].Side != tile.Side)
                    {
                        availableTiles.Add(tile.neighbors[5].neighbors[1]);
                    }
                }

                #endregion

                #region Both Neighbors South East

                //Checks to see if there are available moves
                if (tile.neighbors[5].neighbors[3] != null)
                {
                    //Adds if the tile is empty
                    if (tile.neighbors[5].neighbors[3].Piece == PieceType.None)
                    {
                        // The pair (5,3) matches the bishop's second ray from neighbor 5.
                        availableTiles.Add(tile.neighbors[5].neighbors[3]);
                    }
                    //Adds if the tile is occupied with an enemy piece
                    else if (tile.neighbors[5].neighbors[3].Side != tile.Side)
                    {
                        availableTiles.Add(tile.neighbors[5].neighbors[3]);
                    }
                }

                #endregion
            }

            //Gets all the West directional moves
            if (tile.neighbors[4] != null)
            {
                #region Both Neighbors North West

                //Checks to see if there are available moves
                if (tile.neighbors[4].neighbors[1] != null)
                {
                    //Adds if the tile is empty
                    if (tile.neighbors[4].neighbors[1].Piece == PieceType.None)
                    {
                        // The pair (4,1) comes from the bishop's i == 4 branch.
                        availableTiles.Add(tile.neighbors[4].neighbors[1]);
                    }
                    //Adds if the tile is occupied with an enemy piece
                    else if (tile.neighbors[4].neighbors[1].Side != tile.Side)
                    {
                        availableTiles.Add(tile.neighbors[4].neighbors[1]);
                    }
                }

                #endregion

                #region Both Neighbors South West

                //Checks to see if there are available moves
                if (tile.neighbors[4].neighbors[2] != null)
                {
                    //Adds if the tile is empty
                    if (tile.neighbors[4].neighbors[2].Piece == PieceType.None)
                    {
                        // The pair (4,2) is the last diagonal pair. Together the king checks six
                        // adjacent tiles plus six two-link targets.
                        availableTiles.Add(tile.neighbors[4].neighbors[2]);
                    }
                    //Adds if the tile is occupied with an enemy piece
                    else if (tile.neighbors[4].neighbors[2].Side != tile.Side)
                    {
                        availableTiles.Add(tile.neighbors[4].neighbors[2]);
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Checks the knight jumps in all six directions: two tiles straight ahead and then one tile to either side.
        /// Adds every reached tile that is empty or holds an enemy piece.
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="availableTiles"></param>
        private static void GetKnightMoves(Tile tile, ref List<Tile> availableTiles)
        {
            //Get Knight Moves
            #region North East Direction

            if (tile.neighbors[0] != null)
            {
                // A knight jump is two steps in one direction and then one link sideways. The
                // middle tiles do not need to be empty, because the knight jumps over pieces.
                if (tile.neighbors[0].neighbors[0] != null)
                {
                    if (tile.neighbors[0].neighbors[0].neighbors[2] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[0].neighbors[0].neighbors[2].Piece == PieceType.None)
                        {
                            // Empty and enemy tiles are both added. A tile holding a friendly
                            // piece is skipped.
                            availableTiles.Add(tile.neighbors[0].neighbors[0].neighbors[2]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[0].neighbors[0].neighbors[2].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[0].neighbors[0].neighbors[2]);
                        }
                    }

                    // Each straight direction gives two targets, one for each side link.
                    if (tile.neighbors[0].neighbors[0].neighbors[3] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[0].neighbors[0].neighbors[3].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[0].neighbors[0].neighbors[3]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[0].neighbors[0].neighbors[3].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[0].neighbors[0].neighbors[3]);
                        }
                    }
                }
            }

            #endregion
            #region North Direction

            // Direction 1 uses side links 4 and 5. If the side-link pairs changed, the knight
            // would land on different targets.
            if (tile.neighbors[1] != null)
            {
                if (tile.neighbors[1].neighbors[1] != null)
                {
                    if (tile.neighbors[1].neighbors[1].neighbors[4] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[1].neighbors[1].neighbors[4].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[1].neighbors[1].neighbors[4]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[1].neighbors[1].neighbors[4].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[1].neighbors[1].neighbors[4]);
                        }
                    }

                    if (tile.neighbors[1].neighbors[1].neighbors[5] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[1].neighbors[1].neighbors[5].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[1].neighbors[1].neighbors[5]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[1].neighbors[1].neighbors[5].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[1].neighbors[1].neighbors[5]);
                        }
                    }
                }
            }

            #endregion
            #region North West Direction

            // Direction 2 uses side links 0 and 4.
            if (tile.neighbors[2] != null)
            {
                if (tile.neighbors[2].neighbors[2] != null)
                {
                    if (tile.neighbors[2].neighbors[2].neighbors[0] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[2].neighbors[2].neighbors[0].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[2].neighbors[2].neighbors[0]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[2].neighbors[2].neighbors[0].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[2].neighbors[2].neighbors[0]);
                        }
                    }

                    if (tile.neighbors[2].neighbors[2].neighbors[4] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[2].neighbors[2].neighbors[4].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[2].neighbors[2].neighbors[4]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[2].neighbors[2].neighbors[4].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[2].neighbors[2].neighbors[4]);
                        }
                    }
                }
            }

            #endregion
            #region South East Direction

            // Direction 3 uses side links 0 and 5.
            if (tile.neighbors[3] != null)
            {
                if (tile.neighbors[3].neighbors[3] != null)
                {
                    if (tile.neighbors[3].neighbors[3].neighbors[0] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[3].neighbors[3].neighbors[0].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[3].neighbors[3].neighbors[0]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[3].neighbors[3].neighbors[0].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[3].neighbors[3].neighbors[0]);
                        }
                    }

                    if (tile.neighbors[3].neighbors[3].neighbors[5] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[3].neighbors[3].neighbors[5].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[3].neighbors[3].neighbors[5]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[3].neighbors[3].neighbors[5].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[3].neighbors[3].neighbors[5]);
                        }
                    }
                }
            }

            #endregion
            #region South Direction

            // Direction 4 uses side links 2 and 1.
            if (tile.neighbors[4] != null)
            {
                if (tile.neighbors[4].neighbors[4] != null)
                {
                    if (tile.neighbors[4].neighbors[4].neighbors[2] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[4].neighbors[4].neighbors[2].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[4].neighbors[4].neighbors[2]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[4].neighbors[4].neighbors[2].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[4].neighbors[4].neighbors[2]);
                        }
                    }

                    if (tile.neighbors[4].neighbors[4].neighbors[1] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[4].neighbors[4].neighbors[1].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[4].neighbors[4].neighbors[1]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[4].neighbors[4].neighbors[1].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[4].neighbors[4].neighbors[1]);
                        }
                    }
                }
            }

            #endregion
            #region South West Direction

            // Direction 5 uses side links 3 and 1. The six directions give at most twelve targets.
            if (tile.neighbors[5] != null)
            {
                if (tile.neighbors[5].neighbors[5] != null)
                {
                    if (tile.neighbors[5].neighbors[5].neighbors[3] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[5].neighbors[5].neighbors[3].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[5].neighbors[5].neighbors[3]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[5].neighbors[5].neighbors[3].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[5].neighbors[5].neighbors[3]);
                        }
                    }

                    if (tile.neighbors[5].neighbors[5].neighbors[1] != null)
                    {
                        //Adds if the tile is empty
                        if (tile.neighbors[5].neighbors[5].neighbors[1].Piece == PieceType.None)
                        {
                            availableTiles.Add(tile.neighbors[5].neighbors[5].neighbors[1]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (tile.neighbors[5].neighbors[5].neighbors[1].Side != tile.Side)
                        {
                            availableTiles.Add(tile.neighbors[5].neighbors[5].neighbors[1]);
                        }
                    }
                }
            }

            #endregion
        }
        /// <summary>
        /// Pawn moves for all three variants. This call also writes en passant state (WasEnPassant,
        /// EnPassantIndex) onto the pawn's own tile, and MovePiece later reads that state.
        /// </summary>
        private static void GetPawnMoves(Tile tile, ref List<Tile> availableTiles, GameVariant gameVariant)
        {
            //Resets the was enpassant bool before calculating
            tile.WasEnPassant = false;

            //Checks all the spaces then it will assign the available moves
            switch (gameVariant)
            {
                // In Glinsky, white moves through neighbor 0 and captures through 2 and 3. Black
                // moves through 1 and captures through 4 and 5.
                case GameVariant.Glinsky:

                    #region Glinsky Variant

                    // The pawn's forward direction is chosen by Side, so a tile whose Side is not
                    // White or Black adds no moves.
                    switch (tile.Side)
                    {
                        case PieceColor.White:

                            #region White Team

                            #region White Team North Directional check

                            // The forward step needs an empty tile. Pawns never capture straight
                            // ahead.
                            if (tile.neighbors[0] != null)
                            {
                                //Checks the tile to the north of the piece

                                //Checks to see if the next tile is empty
                                if (tile.neighbors[0].Piece == PieceType.None)
                                {
                                    //Adds tile to list of available tiles
                                    availableTiles.Add(tile.neighbors[0]);

                                    //If the piece is on the pawn starting tile it will also calculate and see if the start tile can move twice
                                    if (tile.IsWhitePawnStartingTile == true)
                                    {
                                        // The double step is offered only when the first step is
                                        // also empty, because this check sits inside the
                                        // empty-tile branch above.
                                        if (tile.neighbors[0].neighbors[0] != null)
                                        {
                                            if (tile.neighbors[0].neighbors[0].Piece == PieceType.None)
                                            {
                                                //Adds tile to list of available tiles
                                                availableTiles.Add(tile.neighbors[0].neighbors[0]);
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region White Team North East Directional check

                            // A diagonal capture needs an enemy piece on the tile. An empty
                            // diagonal tile can only become an en passant target.
                            if (tile.neighbors[2] != null)
                            {
                                //Checks the tile to the north east of the piece

                                //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                if (tile.neighbors[2].Piece != PieceType.None)
                                {
                                    //Checks to see if the tile has an enemy piece
                                    if (tile.neighbors[2].Side != tile.Side)
                                    {
                                        // Only enemy pieces make this a capture. A friendly piece
                                        // on the tile blocks the move.
                                        availableTiles.Add(tile.neighbors[2]);
                                    }
                                }
                                else if (tile.neighbors[2].Piece == PieceType.None)
                                {
                                    //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                    //POV so check the 5th file in Black's POV
                                    if (tile.neighbors[2].IsBlackPawnStartingTile != true)
                                    {
                                        //Checks the tile to the 3 right
                                        //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                        if (tile.neighbors[4] != null)
                                        {
                                            // En passant is allowed when the adjacent enemy pawn
                                            // has moved and its PieceWasPawnOnStartingTile is
                                            // still set, which MovePiece keeps only for a pawn's
                                            // first move. The capture lands on the empty tile, not
                                            // on the pawn.
                                            if (tile.neighbors[4].Piece == PieceType.Pawn && tile.neighbors[4].Side != tile.Side && tile.neighbors[4].PieceWasPawnOnStartingTile == true &&
                                                tile.neighbors[4].PieceHasMoved == true)
                                            {
                                                // Only one EnPassantIndex is stored per tile. If
                                                // both sides qualify, the second write replaces the
                                                // first, and MovePiece finds the victim again from
                                                // the destination's file.
                                                availableTiles.Add(tile.neighbors[2]);

                                                //Display special message for EnPassant move
                                                tile.WasEnPassant = true;
                                                // MovePiece clears this tile's piece when the pawn
                                                // later moves off its file.
                                                tile.EnPassantIndex = tile.neighbors[4].IndexInArray;
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region White Team North West Directional check

                            // This is the mirror capture for white. The en passant victim is
                            // looked for on neighbor 5.
                            if (tile.neighbors[3] != null)
                            {
                                //Checks the tile to the north west of the piece

                                //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                if (tile.neighbors[3].Piece != PieceType.None)
                                {
                                    //Checks to see if the tile has an enemy piece
                                    if (tile.neighbors[3].Side != tile.Side)
                                    {
                                        availableTiles.Add(tile.neighbors[3]);
                                    }                                   
                                }
                                else if (tile.neighbors[3].Piece == PieceType.None)
                                {
                                    //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                    //POV so check the 5th file in Black's POV
                                    if (tile.neighbors[3].IsBlackPawnStartingTile != true)
                                    {
                                        //Checks the tile to the 3 left
                                        //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                        if (tile.neighbors[5] != null)
                                        {
                                            // The same rule as the other diagonal: the enemy pawn
                                            // must have moved exactly once from its starting tile.
                                            if (tile.neighbors[5].Piece == PieceType.Pawn && tile.neighbors[5].Side != tile.Side && tile.neighbors[5].PieceWasPawnOnStartingTile == true &&
                                                tile.neighbors[5].PieceHasMoved == true)
                                            {
                                                availableTiles.Add(tile.neighbors[3]);

                                                //Display special message for EnPassant move
                                                tile.WasEnPassant = true;
                                                tile.EnPassantIndex = tile.neighbors[5].IndexInArray;
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            // Each side's case only adds moves for its own forward direction, so
                            // the black branch is never reached for a white pawn.
                            break;

                            #endregion
                        // Black mirrors white: it moves through neighbor 1 and captures through 4
                        // and 5, looking for victims on 2 and 3.
                        case PieceColor.Black:

                            #region Black Team

                            #region Black Team South Directional check

                            // Forward for black is neighbor 1.
                            if (tile.neighbors[1] != null)
                            {
                                //Checks the tile to the south of the piece

                                //Checks to see if the next tile is empty
                                if (tile.neighbors[1].Piece == PieceType.None)
                                {
                                    //Adds tile to list of available tiles
                                    availableTiles.Add(tile.neighbors[1]);

                                    //If the piece is on the pawn starting tile it will also calculate and see if the start tile can move twice
                                    if (tile.IsBlackPawnStartingTile == true)
                                    {
                                        // Black's double step uses IsBlackPawnStartingTile, and it
                                        // also requires both tiles to be empty.
                                        if (tile.neighbors[1].neighbors[1] != null)
                                        {
                                            if (tile.neighbors[1].neighbors[1].Piece == PieceType.None)
                                            {
                                                //Adds tile to list of available tiles
                                                availableTiles.Add(tile.neighbors[1].neighbors[1]);
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Black Team South East Directional check

                            // A black capture on neighbor 4, or en passant against a white pawn
                            // found on neighbor 2.
                            if (tile.neighbors[4] != null)
                            {
                                //Checks the tile to the south east of the piece

                                //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                if (tile.neighbors[4].Piece != PieceType.None)
                                {
                                    //Checks to see if the tile has an enemy piece
                                    if (tile.neighbors[4].Side != tile.Side)
                                    {
                                        availableTiles.Add(tile.neighbors[4]);
                                    }
                                }
                                else if (tile.neighbors[4].Piece == PieceType.None)
                                {
                                    //Checks the tile if it's at the 7th file when in the White Starting Tile in Black's POV
                                    if (tile.neighbors[4].IsWhitePawnStartingTile != true)
                                    {
                                        //Checks the tile to the 3 right
                                        //If the tile has a white pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                        if (tile.neighbors[2] != null)
                                        {
                                            // The mirror of the white en passant test, with the
                                            // sides swapped.
                                            if (tile.neighbors[2].Piece == PieceType.Pawn && tile.neighbors[2].Side != tile.Side && tile.neighbors[2].PieceWasPawnOnStartingTile == true &&
                                                tile.neighbors[2].PieceHasMoved == true)
                                            {
                                                availableTiles.Add(tile.neighbors[4]);

                                                //Display special message for EnPassant move
                                                tile.WasEnPassant = true;
                                                tile.EnPassantIndex = tile.neighbors[2].IndexInArray;
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Black Team South West Directional check

                            // A black capture on neighbor 5, with the en passant victim looked for
                            // on neighbor 3.
                            if (tile.neighbors[5] != null)
                            {
                                //Checks the tile to the south west of the piece

                                //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                if (tile.neighbors[5].Piece != PieceType.None)
                                {
                                    //Checks to see if the tile has an enemy piece
                                    if (tile.neighbors[5].Side != tile.Side)
                                    {
                                        availableTiles.Add(tile.neighbors[5]);
                                    }
                                }
                                else if (tile.neighbors[5].Piece == PieceType.None)
                                {
                                    //Checks the tile if it's at the 7th file when in the White Starting Tile in Black's POV
                                    if (tile.neighbors[5].IsWhitePawnStartingTile != true)
                                    {
                                        //Checks the tile to the 3 left
                                        //If the tile has a white pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                        if (tile.neighbors[3] != null)
                                        {
                                            // The victim must be an enemy pawn that has moved and
                                            // was on its starting tile.
                                            if (tile.neighbors[3].Piece == PieceType.Pawn && tile.neighbors[3].Side != tile.Side && tile.neighbors[3].PieceWasPawnOnStartingTile == true &&
                                                tile.neighbors[3].PieceHasMoved == true)
                                            {
                                                availableTiles.Add(tile.neighbors[5]);

                                                //Display special message for EnPassant move
                                                tile.WasEnPassant = true;
                                                tile.EnPassantIndex = tile.neighbors[3].IndexInArray;
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            // This ends black's Glinsky branch.
                            break;

                        #endregion
                    }

                    // Without this break, control would fall through into the McCooey rules.
                    break;

                    #endregion

                // In McCooey, captures go to the two-link tiles (forward, then side). The double
                // step is refused on file F.
                case GameVariant.McCooey:

                    #region McCooey Variant

                    // The same side dispatch as Glinsky.
                    switch (tile.Side)
                    {
                        case PieceColor.White:

                            #region White Team

                            // Everything in McCooey hangs off the forward tile. If the forward
                            // tile is missing or occupied, the pawn has no moves at all here,
                            // captures included.
                            if (tile.neighbors[0] != null)
                            {
                                //Checks the tile to the north of the piece

                                //Checks to see if the next tile is empty
                                if (tile.neighbors[0].Piece == PieceType.None)
                                {
                                    //Adds tile to list of available tiles
                                    availableTiles.Add(tile.neighbors[0]);

                                    //If the piece is on the pawn starting tile it will also calculate and see if the start tile can move twice
                                    if (tile.IsWhitePawnStartingTile == true && tile.file != File.F)
                                    {
                                        //Checks the tiles north of the piece only if the tile exists
                                        if (tile.neighbors[0].neighbors[0] != null)
                                        {
                                            //Checks if the tile is empty
                                            if (tile.neighbors[0].neighbors[0].Piece == PieceType.None)
                                            {
                                                //Adds tile to list of available tiles
                                                availableTiles.Add(tile.neighbors[0].neighbors[0]);
                                            }
                                        }
                                    }

                                    #region White Team North West Directional Move Adder
                                    
                                    //Checks the tile west of the piece if it has an enemy piece
                                    if (tile.neighbors[0].neighbors[2] != null)
                                    {
                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[0].neighbors[2].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has an enemy piece
                                            if (tile.neighbors[0].neighbors[2].Side != tile.Side)
                                            {
                                                // The capture target is forward then neighbor 2, the
                                                // tile next to the forward one.
                                                availableTiles.Add(tile.neighbors[0].neighbors[2]);
                                            }
                                        }
                                        else if (tile.neighbors[0].neighbors[2].Piece == PieceType.None)
                                        {
                                            //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                            //POV so check the 5th file in Black's POV
                                            if (tile.neighbors[0].neighbors[2].IsBlackPawnStartingTile != true)
                                            {
                                                //Checks the tile to the 3 right
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[2] != null)
                                                {
                                                    // The en passant victim sits on neighbor 2 of the
                                                    // pawn itself, beside it, while the pawn lands on
                                                    // the tile beyond.
                                                    if (tile.neighbors[2].Piece == PieceType.Pawn && tile.neighbors[2].Side != tile.Side && tile.neighbors[2].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[2].PieceHasMoved == true)
                                                    {                                                       
                                                        //Add the available move
                                                        availableTiles.Add(tile.neighbors[0].neighbors[2]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // MovePiece reads this index to remove the captured
                                                        // pawn.
                                                        tile.EnPassantIndex = tile.neighbors[2].IndexInArray;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #endregion

                                    #region White Team North East Directional Move Adder

                                    //Checks the tile the north east of the piece if it has an enemy piece
                                    if (tile.neighbors[0].neighbors[3] != null)
                                    {
                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[0].neighbors[3].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has an enemy piece
                                            if (tile.neighbors[0].neighbors[3].Side != tile.Side)
                                            {
                                                // The second capture target is forward then neighbor
                                                // 3.
                                                availableTiles.Add(tile.neighbors[0].neighbors[3]);
                                            }
                                        }
                                        else if (tile.neighbors[0].neighbors[3].Piece == PieceType.None)
                                        {
                                            //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                            //POV so check the 5th file in Black's POV
                                            if (tile.neighbors[0].neighbors[3].IsBlackPawnStartingTile != true)
                                            {
                                                //Checks the tile to the 3 right
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[3] != null)
                                                {
                                                    // The en passant victim is on neighbor 3.
                                                    if (tile.neighbors[3].Piece == PieceType.Pawn && tile.neighbors[3].Side != tile.Side && tile.neighbors[3].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[3].PieceHasMoved == true)
                                                    {
                                                        //Add the available move
                                                        availableTiles.Add(tile.neighbors[0].neighbors[3]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // This overwrites any index set by the other
                                                        // diagonal.
                                                        tile.EnPassantIndex = tile.neighbors[3].IndexInArray;
                                                    }
                                                }
                                            }
                                        }                                                                                
                                    }

                                    #endregion
                                }
                                
                            }

                            // This ends white's McCooey branch.
                            break;

                        #endregion
                        // Black in McCooey mirrors white, using neighbor 1 forward and side links
                        // 4 and 5.
                        case PieceColor.Black:

                            #region Black Team

                            if (tile.neighbors[1] != null)
                            {
                                //Checks the tile to the south of the piece

                                //Checks to see if the next tile is empty
                                if (tile.neighbors[1].Piece == PieceType.None)
                                {
                                    //Adds tile to list of available tiles
                                    availableTiles.Add(tile.neighbors[1]);

                                    //If the piece is on the pawn starting tile it will also calculate and see if the start tile can move twice
                                    if (tile.IsBlackPawnStartingTile == true && tile.file != File.F)
                                    {
                                        //Checks the tiles south of the piece only if the tile exists
                                        if (tile.neighbors[1].neighbors[1] != null)
                                        {
                                            //Checks if the tile is empty
                                            if (tile.neighbors[1].neighbors[1].Piece == PieceType.None)
                                            {
                                                //Adds tile to list of available tiles
                                                availableTiles.Add(tile.neighbors[1].neighbors[1]);
                                            }
                                        }
                                    }

                                    #region Black Team South West Directional Move Adder

                                    //Checks the tile west of the piece if it has an enemy piece
                                    if (tile.neighbors[1].neighbors[4] != null)
                                    {
                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[1].neighbors[4].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has an enemy piece
                                            if (tile.neighbors[1].neighbors[4].Side != tile.Side)
                                            {
                                                // A black capture on forward then neighbor 4.
                                                availableTiles.Add(tile.neighbors[1].neighbors[4]);
                                            }
                                        }
                                        else if (tile.neighbors[1].neighbors[4].Piece == PieceType.None)
                                        {
                                            //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                            //POV so check the 5th file in Black's POV
                                            if (tile.neighbors[1].neighbors[4].IsWhitePawnStartingTile != true)
                                            {
                                                //Checks the tile to the left
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[4] != null)
                                                {
                                                    // The victim is on neighbor 4, beside the pawn.
                                                    if (tile.neighbors[4].Piece == PieceType.Pawn && tile.neighbors[4].Side != tile.Side && tile.neighbors[4].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[4].PieceHasMoved == true)
                                                    {
                                                        //Add the available move
                                                        availableTiles.Add(tile.neighbors[1].neighbors[4]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // This index is the one MovePiece clears on an
                                                        // off-file move.
                                                        tile.EnPassantIndex = tile.neighbors[4].IndexInArray;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #endregion

                                    #region Black Team South East Directional Move Adder

                                    //Checks the tile the north east of the piece if it has an enemy piece
                                    if (tile.neighbors[1].neighbors[5] != null)
                                    {
                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[1].neighbors[5].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has an enemy piece
                                            if (tile.neighbors[1].neighbors[5].Side != tile.Side)
                                            {
                                                // A black capture on forward then neighbor 5.
                                                availableTiles.Add(tile.neighbors[1].neighbors[5]);
                                            }
                                        }
                                        else if (tile.neighbors[1].neighbors[5].Piece == PieceType.None)
                                        {
                                            //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                            //POV so check the 5th file in Black's POV
                                            if (tile.neighbors[1].neighbors[5].IsWhitePawnStartingTile != true)
                                            {
                                                //Checks the tile to the right
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[5] != null)
                                                {
                                                    // The victim is on neighbor 5.
                                                    if (tile.neighbors[5].Piece == PieceType.Pawn && tile.neighbors[5].Side != tile.Side && tile.neighbors[5].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[5].PieceHasMoved == true)
                                                    {
                                                        //Add the available move
                                                        availableTiles.Add(tile.neighbors[1].neighbors[5]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // Only one en passant index is kept per pawn tile.
                                                        tile.EnPassantIndex = tile.neighbors[5].IndexInArray;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #endregion
                                }
                            }

                            // This ends black's McCooey branch.
                            break;

                        #endregion
                    }

                    // Without this break, control would fall through into the Shafran rules.
                    break;

                    #endregion

                // In Shafran, there is no double step on files A and I, and files D, E and F can
                // also step three. Captures use the same two-link targets as McCooey.
                case GameVariant.Shafran:

                    #region Shafrans Variant

                    // The same side dispatch as the other variants.
                    switch (tile.Side)
                    {
                        case PieceColor.White:

                            #region White Team

                            //Northern Direction
                            if (tile.neighbors[0] != null)
                            {
                                //Checks the tile to the north of the piece

                                //Checks to see if the next tile is empty
                                if (tile.neighbors[0].Piece == PieceType.None)
                                {
                                    //Adds tile to list of available tiles
                                    availableTiles.Add(tile.neighbors[0]);

                                    //Won't run this first portion if it's on the I file or A file                                    
                                    if (tile.IsWhitePawnStartingTile == true && tile.file != File.A && tile.file != File.I)
                                    {
                                        //Checks the 2 tiles north then will check the left and right and the 3 tiles north
                                        if (tile.neighbors[0].neighbors[0] != null)
                                        {
                                            // The triple step is only reachable when the first two
                                            // tiles are empty.
                                            if (tile.neighbors[0].neighbors[0].Piece == PieceType.None)
                                            {
                                                //Adds tile to list of available tiles
                                                availableTiles.Add(tile.neighbors[0].neighbors[0]);

                                                //Add the four tiles ahead for flexible options
                                                if (tile.file == File.D || tile.file == File.E || tile.file == File.F)
                                                {
                                                    // The third forward tile must exist and be empty.
                                                    // Only files D, E and F try this.
                                                    if (tile.neighbors[0].neighbors[0].neighbors[0] != null)
                                                    {
                                                        // Only empty tiles are added, so a pawn cannot
                                                        // capture forward here either.
                                                        if (tile.neighbors[0].neighbors[0].neighbors[0].Piece == PieceType.None)
                                                        {
                                                            //Adds tile to list of available tiles
                                                            availableTiles.Add(tile.neighbors[0].neighbors[0].neighbors[0]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #region White Team North West Directional Move Adder

                                    // Shafran captures go to forward then neighbor 2, as in
                                    // McCooey.
                                    if (tile.neighbors[0].neighbors[2] != null)
                                    {
                                        //Checks the tile west of the piece if it has an enemy piece

                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[0].neighbors[2].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has an enemy piece
                                            if (tile.neighbors[0].neighbors[2].Side != tile.Side)
                                            {
                                                // A normal capture needs an enemy piece on the
                                                // target.
                                                availableTiles.Add(tile.neighbors[0].neighbors[2]);
                                            }
                                        }
                                        //Validated EnPassant
                                        else if (tile.neighbors[0].neighbors[2].Piece == PieceType.None && tile.neighbors[2] != null)
                                        {
                                            //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                            //POV so check the 5th file in Black's POV
                                            if (tile.neighbors[0].neighbors[2].IsBlackPawnStartingTile != true)
                                            {
                                                //Checks the tile to the right if the enemy piece has initially moved and has the same starting tile
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[2].Piece == PieceType.Pawn && tile.neighbors[2].Side != tile.Side && tile.neighbors[2].PieceWasPawnOnStartingTile == true && 
                                                    tile.neighbors[2].PieceHasMoved == true)
                                                {
                                                    // The first en passant victim is beside the pawn on
                                                    // neighbor 2. The guard above has already checked
                                                    // that neighbor 2 is not null.
                                                    availableTiles.Add(tile.neighbors[0].neighbors[2]);

                                                    //Display special message for EnPassant move
                                                    tile.WasEnPassant = true;
                                                    // The index may be overwritten by the second test
                                                    // just below.
                                                    tile.EnPassantIndex = tile.neighbors[2].IndexInArray;
                                                }
                                                //Checks the tile to the 3 right
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[4] != null)
                                                {
                                                    // A pawn on neighbor 4 can also be taken onto the
                                                    // same target. When both qualify, the target tile is
                                                    // added twice and this index wins.
                                                    if (tile.neighbors[4].Piece == PieceType.Pawn && tile.neighbors[4].Side != tile.Side && tile.neighbors[4].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[4].PieceHasMoved == true)
                                                    {
                                                        // The same target tile can appear twice in the list.
                                                        availableTiles.Add(tile.neighbors[0].neighbors[2]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // The last match decides which pawn MovePiece
                                                        // removes.
                                                        tile.EnPassantIndex = tile.neighbors[4].IndexInArray;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #endregion

                                    #region White Team North East Directional Move Adder

                                    // A capture on forward then neighbor 3.
                                    if (tile.neighbors[0].neighbors[3] != null)
                                    {
                                        //Checks the tile the north east of the piece if it has an enemy piece

                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[0].neighbors[3].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has an enemy piece
                                            if (tile.neighbors[0].neighbors[3].Side != tile.Side)
                                            {
                                                // A normal capture.
                                                availableTiles.Add(tile.neighbors[0].neighbors[3]);
                                            }
                                        }
                                        //Validated EnPassant
                                        else if (tile.neighbors[0].neighbors[3].Piece == PieceType.None && tile.neighbors[3] != null)
                                        {
                                            //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                            //POV so check the 5th file in Black's POV
                                            if (tile.neighbors[0].neighbors[3].IsBlackPawnStartingTile != true)
                                            {
                                                //Checks the tile to the right if the enemy piece has initially moved and 
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[3].Piece == PieceType.Pawn && tile.neighbors[3].Side != tile.Side && tile.neighbors[3].PieceWasPawnOnStartingTile == true && 
                                                    tile.neighbors[3].PieceHasMoved == true)
                                                {
                                                    // The en passant victim is beside the pawn on
                                                    // neighbor 3.
                                                    availableTiles.Add(tile.neighbors[0].neighbors[3]);

                                                    //Display special message for EnPassant move
                                                    tile.WasEnPassant = true;
                                                    // This can be replaced by the neighbor 5 test below.
                                                    tile.EnPassantIndex = tile.neighbors[3].IndexInArray;
                                                }
                                                //Checks the tile to the 3 left
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[5] != null)
                                                {
                                                    // The second possible victim is on neighbor 5.
                                                    if (tile.neighbors[5].Piece == PieceType.Pawn && tile.neighbors[5].Side != tile.Side && tile.neighbors[5].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[5].PieceHasMoved == true)
                                                    {
                                                        // This can add a duplicate list entry for the same
                                                        // target.
                                                        availableTiles.Add(tile.neighbors[0].neighbors[3]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // This index takes priority when both victims
                                                        // qualify.
                                                        tile.EnPassantIndex = tile.neighbors[5].IndexInArray;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #endregion
                                }
                            }

                            // This ends white's Shafran branch.
                            break;

                        #endregion
                        // Black in Shafran mirrors white, with forward as neighbor 1.
                        case PieceColor.Black:

                            #region Black Team

                            //Southern Direction
                            if (tile.neighbors[1] != null)
                            {
                                //Checks the tile to the south of the piece

                                //Checks to see if the next tile is empty
                                if (tile.neighbors[1].Piece == PieceType.None)
                                {
                                    //Adds tile to list of available tiles
                                    availableTiles.Add(tile.neighbors[1]);

                                    //Won't run this first portion if it's on the 1 file or 9 file     
                                    if (tile.IsBlackPawnStartingTile == true && tile.file != File.A && tile.file != File.I)
                                    {
                                        //Checks the 2 tiles north then will check the left and right and the 3 tiles north
                                        if (tile.neighbors[1].neighbors[1] != null)
                                        {
                                            // Black's triple step comes after two empty tiles, on
                                            // files D, E and F only.
                                            if (tile.neighbors[1].neighbors[1].Piece == PieceType.None)
                                            {
                                                //Adds tile to list of available tiles
                                                availableTiles.Add(tile.neighbors[1].neighbors[1]);

                                                //Add the four tiles ahead for flexible options
                                                if (tile.file == File.D || tile.file == File.E || tile.file == File.F)
                                                {
                                                    // The third tile must exist.
                                                    if (tile.neighbors[1].neighbors[1].neighbors[1] != null)
                                                    {
                                                        // The third tile must be empty.
                                                        if (tile.neighbors[1].neighbors[1].neighbors[1].Piece == PieceType.None)
                                                        {
                                                            //Adds tile to list of available tiles
                                                            availableTiles.Add(tile.neighbors[1].neighbors[1].neighbors[1]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #region Black Team South West Directional Move Adder

                                    // A black capture on forward then neighbor 4.
                                    if (tile.neighbors[1].neighbors[4] != null)
                                    {
                                        //Checks the tile west of the piece if it has an enemy piece

                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[1].neighbors[4].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has enemy
                                            if (tile.neighbors[1].neighbors[4].Side != tile.Side)
                                            {
                                                // A normal capture.
                                                availableTiles.Add(tile.neighbors[1].neighbors[4]);
                                            }
                                        }
                                        //Validated EnPassant
                                        else if (tile.neighbors[1].neighbors[4].Piece == PieceType.None && tile.neighbors[4] != null)
                                        {
                                            //Checks the tile if it's at the 7th file when in the White Starting Tile in Black's POV
                                            if (tile.neighbors[1].neighbors[4].IsWhitePawnStartingTile != true)
                                            {
                                                //Checks the tile to the right if the enemy piece has initially moved and has the same starting tile
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[4].Piece == PieceType.Pawn && tile.neighbors[4].Side != tile.Side && tile.neighbors[4].PieceWasPawnOnStartingTile == true && 
                                                    tile.neighbors[4].PieceHasMoved == true)
                                                {
                                                    // The en passant victim is on neighbor 4.
                                                    availableTiles.Add(tile.neighbors[1].neighbors[4]);

                                                    //Display special message for EnPassant move
                                                    tile.WasEnPassant = true;
                                                    // This can be overwritten below.
                                                    tile.EnPassantIndex = tile.neighbors[4].IndexInArray;
                                                }
                                                //Checks the tile to the 3 right
                                                //If the tile has a white pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[2] != null)
                                                {
                                                    // A second victim can be on neighbor 2.
                                                    if (tile.neighbors[2].Piece == PieceType.Pawn && tile.neighbors[2].Side != tile.Side && tile.neighbors[2].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[2].PieceHasMoved == true)
                                                    {
                                                        // This can be a duplicate target entry.
                                                        availableTiles.Add(tile.neighbors[1].neighbors[4]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // When both victims qualify, this index wins.
                                                        tile.EnPassantIndex = tile.neighbors[2].IndexInArray;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #endregion

                                    #region Black Team South East Directional Move Adder

                                    // A black capture on forward then neighbor 5.
                                    if (tile.neighbors[1].neighbors[5] != null)
                                    {
                                        //Checks the tile the north east of the piece if it has an enemy piece

                                        //Checks to see if there is an enemy piece and if there is then add the tile to the list of available tiles
                                        if (tile.neighbors[1].neighbors[5].Piece != PieceType.None)
                                        {
                                            //Checks to see if the tile has an enemy piece
                                            if (tile.neighbors[1].neighbors[5].Side != tile.Side)
                                            {
                                                // A normal capture.
                                                availableTiles.Add(tile.neighbors[1].neighbors[5]);
                                            }
                                        }
                                        //Validated EnPassant
                                        else if (tile.neighbors[1].neighbors[5].Piece == PieceType.None && tile.neighbors[5] != null)
                                        {
                                            //Checks the tile if it's at the 7th file when in the Black Starting Tile in Whites
                                            //POV so check the 5th file in Black's POV
                                            if (tile.neighbors[1].neighbors[5].IsWhitePawnStartingTile != true)
                                            {
                                                //Checks the tile to the left if the enemy piece has initially moved and 
                                                //If the tile has a black pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[5].Piece == PieceType.Pawn && tile.neighbors[5].Side != tile.Side && tile.neighbors[5].PieceWasPawnOnStartingTile == true && 
                                                    tile.neighbors[5].PieceHasMoved == true)
                                                {
                                                    // The en passant victim is on neighbor 5.
                                                    availableTiles.Add(tile.neighbors[1].neighbors[5]);

                                                    //Display special message for EnPassant move
                                                    tile.WasEnPassant = true;
                                                    // This can be overwritten below.
                                                    tile.EnPassantIndex = tile.neighbors[5].IndexInArray;
                                                }
                                                //Checks the tile to the 3 right
                                                //If the tile has a white pawn in which the pawn starts on the 7th Rank and the pawn was moved
                                                if (tile.neighbors[3] != null)
                                                {
                                                    // A second victim can be on neighbor 3.
                                                    if (tile.neighbors[3].Piece == PieceType.Pawn && tile.neighbors[3].Side != tile.Side && tile.neighbors[3].PieceWasPawnOnStartingTile == true && 
                                                        tile.neighbors[3].PieceHasMoved == true)
                                                    {
                                                        // This can be a duplicate target entry.
                                                        availableTiles.Add(tile.neighbors[1].neighbors[5]);

                                                        //Display special message for EnPassant move
                                                        tile.WasEnPassant = true;
                                                        // This index wins when both qualify.
                                                        tile.EnPassantIndex = tile.neighbors[3].IndexInArray;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    #endregion
                                }                                
                            }

                            // This ends black's Shafran branch.
                            break;

                        #endregion
                    }

                    // A variant outside these three adds no pawn moves.
                    break;

                    #endregion
            }
        }
        /// <summary>
        /// A queen's moves are the union of the bishop and rook moves, written to the same list.
        /// </summary>
        private static void GetQueenMoves(Tile tile, ref List<Tile> availableTiles)
        {
            //Get Bishop Moves
            GetBishopMoves(tile, ref availableTiles);

            //Get Rook Moves
            GetRookMoves(tile, ref availableTiles);
        }

        /// <summary>
        /// Checks all six neighbors of the tile and adds all tiles that the piece can move towards
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="availableTiles"></param>
        private static void GetRookMoves(Tile tile, ref List<Tile> availableTiles)
        {
            //Get Rook Moves
            for (int i = 0; i < 6; i++)
            {
                // A fresh stack per direction keeps the rays separate.
                Stack<Tile> CheckTiles = new Stack<Tile>();
                
                // A null neighbor means the board edge, so this direction has no moves.
                if (tile.neighbors[i] != null)
                {
                    //Adds if the tile is empty
                    if (tile.neighbors[i].Piece == PieceType.None)
                    {
                        // An empty tile starts the slide.
                        CheckTiles.Push(tile.neighbors[i]);
                    }
                    //Adds if the tile is occupied with an enemy piece
                    else if (tile.neighbors[i].Side != tile.Side)
                    {
                        // An adjacent enemy is captured and the ray ends.
                        availableTiles.Add(tile.neighbors[i]);
                    }
                }

                //Loads all the available tile objects into the Hex Tile's stack
                while (CheckTiles.Count > 0)
                {
                    //Add all tiles on the stack
                    availableTiles.Add(CheckTiles.Pop());

                    //Adds tile to the stack if the tile is empty
                    if (availableTiles[availableTiles.Count - 1].neighbors[i] != null)
                    {
                        // The last list entry is the ray head, so nothing else may be added before
                        // this read.
                        if (availableTiles[availableTiles.Count - 1].neighbors[i].Piece == PieceType.None)
                        {
                            // The stack holds at most one tile, so each loop advances the ray one
                            // step.
                            CheckTiles.Push(availableTiles[availableTiles.Count - 1].neighbors[i]);
                        }
                        //Adds if the tile is occupied with an enemy piece
                        else if (availableTiles[availableTiles.Count - 1].neighbors[i].Side != tile.Side)
                        {
                            // The capture ends the ray because the stack is now empty.
                            availableTiles.Add(availableTiles[availableTiles.Count - 1].neighbors[i]);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Checks if the player can castle on the short side if the tile is empty but doesn't do a check if the space is empty
        /// </summary>
        /// <param name="board"></param>
        /// <param name="kingSide"></param>
        /// <param name="QueenCastle"></param>
        public static void CanCastleQueenSide(Board board, PieceColor kingSide, ref short QueenCastle)
        {
            // 0 means castling is not possible. 1 means the path is clear and safe except for the
            // last tile. 2 means the last tile is safe too. The value is reset first, so a failed
            // check always leaves 0.
            QueenCastle = 0;
            // The tile numbers below are fixed starting squares. They only hold for the board
            // whose array layout they were written for, and EndTurn calls this only for Shafran.
            switch (kingSide)
            {
                // White: king on 30 and rook on 0, with tiles 6, 13 and 21 between them empty.
                case PieceColor.White:

                    #region White Team

                    //Checks the White King First and then will check if the tiles are empty and makes checks long side
                    if (board.WhiteKing == 30 && board.Tiles[30].PieceHasMoved == false && board.Tiles[0].Piece == PieceType.Rook && board.Tiles[0].PieceHasMoved == false &&
                        board.Tiles[6].Piece == PieceType.None && board.Tiles[13].Piece == PieceType.None && board.Tiles[21].Piece == PieceType.None && board.WhiteCheck == false && 
                        BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[21]) == false && BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[13]) == false)
                    {
                        // The first level is granted when the king is not in check and tiles 21
                        // and 13 are not attacked.
                        QueenCastle += 1;

                        // The second level also needs tile 6, next to the rook, to be unattacked.
                        if (BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[6]) == false)
                        {
                            // A value of 2 means tile 6 is also safe.
                            QueenCastle += 1;
                        }
                    }

                    // Each IsKingInCheck call recalculates every move of the other side, so this
                    // condition costs up to three full generations.
                    break;

                #endregion
                // Black: king on 39 and rook on 69, with tiles 48, 56 and 63 between them.
                case PieceColor.Black:

                    #region Black Team

                    //Checks the Back King First and then will check if the tiles are empty and makes checks long side
                    if (board.BlackKing == 39 && board.Tiles[39].PieceHasMoved == false && board.Tiles[69].Piece == PieceType.Rook && board.Tiles[69].PieceHasMoved == false &&
                        board.Tiles[48].Piece == PieceType.None && board.Tiles[56].Piece == PieceType.None && board.Tiles[63].Piece == PieceType.None && board.BlackCheck == false &&
                        BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[48]) == false && BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[56]) == false)
                    {
                        // Tiles 48 and 56 are safe.
                        QueenCastle += 1;

                        // Tile 63, next to the rook, decides the second level.
                        if (BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[63]) == false)
                        {
                            // A value of 2 means the whole path is unattacked.
                            QueenCastle += 1;
                        }
                    }

                    // Any other colour leaves the value at 0.
                    break;

                #endregion
            }
        }

        /// <summary>
        /// Checks if the player can castle on the long side if the tiles are empty but doesn't do a check if the space is empty
        /// </summary>
        /// <param name="board"></param>
        /// <param name="kingSide"></param>
        /// <param name="BishopCastle"></param>
        public static void CanCastleBishopSide(Board board, PieceColor kingSide, ref short BishopCastle)
        {
            // The same 0, 1 or 2 scale as the queen side.
            BishopCastle = 0;
            // Fixed tile indexes again, for the Shafran layout.
            switch (kingSide)
            {
                // White: king on 30 and rook on 64, with tiles 40, 49 and 57 between them.
                case PieceColor.White:

                    #region White Team

                    //Checks the White King First and then will check if the tiles are empty and makes checks long side
                    if (board.WhiteKing == 30 && board.Tiles[30].PieceHasMoved == false && board.Tiles[64].Piece == PieceType.Rook && board.Tiles[64].PieceHasMoved == false &&
                        board.Tiles[40].Piece == PieceType.None && board.Tiles[49].Piece == PieceType.None && board.Tiles[57].Piece == PieceType.None && board.WhiteCheck == false &&
                        BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[40]) == false && BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[49]) == false)
                    {
                        // Tiles 40 and 49 are unattacked.
                        BishopCastle += 1;

                        // Tile 57 decides the second level.
                        if (BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[57]) == false)
                        {
                            // A value of 2 means all three tiles are safe.
                            BishopCastle += 1;
                        }                        
                    }

                    // This ends the white case.
                    break;

                #endregion
                // Black: king on 39 and rook on 5, with tiles 12, 20 and 29 between them.
                case PieceColor.Black:

                    #region Black Team

                    //Checks the Black King First and then will check if the tiles are empty and makes checks long side
                    if (board.BlackKing == 39 && board.Tiles[39].PieceHasMoved == false && board.Tiles[5].Piece == PieceType.Rook && board.Tiles[5].PieceHasMoved == false &&
                        board.Tiles[12].Piece == PieceType.None && board.Tiles[20].Piece == PieceType.None && board.Tiles[29].Piece == PieceType.None && board.BlackCheck == false &&
                        BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[29]) == false && BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[20]) == false)
                    {
                        // Tiles 29 and 20 are unattacked.
                        BishopCastle += 1;

                        // Tile 12, nearest the rook, decides the second level.
                        if (BoardSupport.IsKingInCheck(board, kingSide, board.Tiles[12]) == false)
                        {
                            // A value of 2 means the whole path is clear.
                            BishopCastle += 1;
                        }
                    }

                    // This ends the black case.
                    break;

                #endregion
            }
        }

        /// <summary>
        /// Checks to see if the tile can be attacked by the opposing side if not then return false
        /// </summary>
        /// <param name="board"></param>
        /// <param name="kingSide"></param>
        /// <param name="tile"></param>
        /// <returns></returns>
        public static bool IsKingInCheck(Board board, PieceColor kingSide, Tile tile)
        {
            // This tests whether the other side attacks the given tile, so it works for any tile,
            // not only the king's.
            PieceColor oppositeSide = kingSide == PieceColor.White ? PieceColor.Black : PieceColor.White;
            
            // This overwrites the AvailableMoves of every opposing piece on the board passed in,
            // as a side effect. The tile holds a piece of the king's side meanwhile, so pawns list
            // it as a capture even when it is empty.
            PieceType tilePiece = tile.Piece;
            PieceColor tileSide = tile.Side;
            tile.Piece = PieceType.King;
            tile.Side = kingSide;
            BoardSupport.GetAllSideAvailableMoves(board, oppositeSide, false);
            tile.Piece = tilePiece;
            tile.Side = tileSide;

            //Gets all the opposing moves and adds it to the opposing moves of the king                            
            for (int l = 0; l < board.Tiles.Length; l++)
            {
                // The test stops at the first attacker found.
                if (board.Tiles[l].Piece != PieceType.None && board.Tiles[l].Side == oppositeSide)
                {
                    //Special rules for pawns checking the king move
                    if (board.Tiles[l].Piece == PieceType.Pawn)
                    {
                        // A pawn's forward moves stay on its own file and cannot capture, so only
                        // its off-file targets count as attacks.
                        if (board.Tiles[l].AvailableMoves.Contains(tile) == true && tile.file != board.Tiles[l].file)
                        {
                            // A pawn attack was found.
                            return true;
                        }
                    }
                    //Other moves checking the king move
                    else if (board.Tiles[l].AvailableMoves.Contains(tile) == true)
                    {
                        // Any listed move of another piece counts as an attack, including slides
                        // onto empty tiles.
                        return true;
                    }                    
                }
            }

            // No opposing piece reaches the tile.
            return false;
        }

        /// <summary>
        /// Moves piece from one tile to another
        /// </summary>
        /// <param name="SourceTile"></param>
        /// <param name="DestTile"></param>
        public static void MovePiece(ref Board board, ref Tile SourceTile, ref Tile DestTile)
        {
            //Only the last en passant victim found is stored, so when it stands by the other diagonal the
            //victim is the first en passant pawn beside the source on the destination's file
            if (SourceTile.Piece == PieceType.Pawn && SourceTile.WasEnPassant == true && SourceTile.file != DestTile.file && board.Tiles[SourceTile.EnPassantIndex].file != DestTile.file)
            {
                foreach (Tile neighbor in SourceTile.neighbors)
                {
                    if (neighbor != null && neighbor.file == DestTile.file && neighbor.Piece == PieceType.Pawn && neighbor.Side != SourceTile.Side && neighbor.PieceWasPawnOnStartingTile == true && neighbor.PieceHasMoved == true)
                    {
                        SourceTile.EnPassantIndex = neighbor.IndexInArray;
                        break;
                    }
                }
            }

            //Creates a move based on the original source tile and Destination tile
            Move move = new Move(SourceTile.Piece, SourceTile.Side, SourceTile.IndexInArray, DestTile.IndexInArray, DestTile.Piece, SourceTile.WasEnPassant, SourceTile.EnPassantIndex, SourceTile.PieceHasMoved,
                SourceTile.PieceWasPawnOnStartingTile, board.RepeatedMoveCount, board.FiftyMoveCount, 0);
            //Keeps the captured piece's flags so undo can give them back
            move.DestTilePieceHasMoved = DestTile.PieceHasMoved;
            move.DestTilePieceWasPawnOnStartingTile = DestTile.PieceWasPawnOnStartingTile;

            //Adds a move to the list of moves
            board.Moves.Add(move);

            //Counts up the 50 move rule unless a piece is captured or a pawn moves
            if (DestTile.Piece == PieceType.None && SourceTile.Piece != PieceType.Pawn)
            {
                // Example: a quiet knight move raises the count from 12 to 13, while any capture
                // or pawn move resets it to 0.
                board.FiftyMoveCount += 1;
            }
            else
            {
                // The test uses the tiles before they change, so the capture and pawn checks still
                // see the original pieces.
                board.FiftyMoveCount = 0;
            }

            //Moved the piece and all the other pieces
            #region Added dead piece to dead list

            //Adds dead piece to list of dead pieces        
            if (DestTile.Piece != PieceType.None)
            {
                // A captured piece goes on the list of its own colour.
                if (DestTile.Side == PieceColor.White)
                {
                    // Undo takes the last entry off this list, so entries must stay in move order.
                    board.WhitePiecesDead.Add(DestTile.Piece);
                }
                else
                {
                    // A captured black piece goes here.
                    board.BlackPiecesDead.Add(DestTile.Piece);
                }
            }
            //Add dead piece on EnPassant rule
            else if (SourceTile.Piece == PieceType.Pawn && SourceTile.WasEnPassant == true && SourceTile.file != DestTile.file)
            {
                // An en passant capture lands on an empty tile, so the victim is recorded as Dead
                // rather than by its type. The victim is the opposite colour of the mover.
                if (SourceTile.Side == PieceColor.Black)
                {
                    // A black pawn captured a white pawn.
                    board.WhitePiecesDead.Add(PieceType.Dead);
                }
                else
                {
                    // A white pawn captured a black pawn.
                    board.BlackPiecesDead.Add(PieceType.Dead);
                }

                //Deletes the tile that was on enpassant as it is now dead
                board.Tiles[SourceTile.EnPassantIndex].Piece = PieceType.None;
            }

            #endregion

            #region Sets Tile Variables

            //Sets a special variable for checking if the pawn moved off the starting tile
            if (SourceTile.PieceHasMoved == true)
            {
                //Sets the tiles to for future EnPassant validations
                DestTile.PieceWasPawnOnStartingTile = false;
            }
            else
            {
                //Sets the tiles to for future EnPassant validations
                DestTile.PieceWasPawnOnStartingTile = true;
            }

            //Sets the destination tiles information to how it should be (does not erase dead pieces)
            DestTile.PieceHasMoved = true;
            // The destination's old piece is overwritten here. It was already stored in the Move
            // and in the dead lists.
            DestTile.Piece = SourceTile.Piece;
            // The side must be copied, because an empty tile's Side is stale.
            DestTile.Side = SourceTile.Side;
            // Fresh en passant state is computed the next time pawn moves are generated.
            DestTile.WasEnPassant = false;
            // -1 marks that no en passant victim is stored.
            DestTile.EnPassantIndex = -1;
            // This repeats the assignment above.
            DestTile.PieceHasMoved = true;

            //Sets the source tiles information to be blank (does not delete dead pieces from the game)
            SourceTile.Piece = PieceType.None;
            // The source keeps its Side, and later code guards against that by checking Piece
            // first.
            SourceTile.WasEnPassant = false;
            // This clears the victim index so a stale en passant index is not reused.
            SourceTile.EnPassantIndex = -1;

            //Sets the static kings
            if (DestTile.Piece == PieceType.King)
            {
                // The king indexes are cached here because check detection looks the king up by
                // index instead of searching the board.
                if (DestTile.Side == PieceColor.White)
                {
                    // WhiteKing must follow every white king move.
                    board.WhiteKing = DestTile.IndexInArray;
                }
                else
                {
                    // BlackKing must follow every black king move.
                    board.BlackKing = DestTile.IndexInArray;
                }
            }            

            #endregion

            #region Adds board to the list of saved boards

            // The key lists each occupied tile as index, first letter of the side, first two
            // letters of the piece, and E for a pawn that has en passant state. Example: a white
            // pawn on tile 7 gives "7WPa".
            String BoardPosition = "";

            //Adds these variables together to use as a key for the saved boards for checking threefold repetition rule and stalemates
            for (int i = 0; i < board.Tiles.Length; i++)
            {
                // Empty tiles add nothing, so the key only depends on the occupied tiles.
                if (board.Tiles[i].Piece != PieceType.None)
                {
                    // The first two letters of the piece name are assumed to keep the piece types
                    // apart.
                    BoardPosition += i.ToString() + board.Tiles[i].Side.ToString().Substring(0, 1) + board.Tiles[i].Piece.ToString().Substring(0, 2);
                    // Pawns with en passant state make the key different, so the same layout with
                    // and without that state counts as two positions.
                    if (board.Tiles[i].Piece == PieceType.Pawn && board.Tiles[i].WasEnPassant == true)
                    {
                        // The letter E marks that state in the key.
                        BoardPosition += "E";
                    }
                }
            }

            //Loads the key into the list of board positions
            board.BoardPositions.Add(BoardPosition);

            #endregion

            #region Checks for repeated moves

            //Sets the variable for repeated move count to 0
            board.RepeatedMoveCount = 0;

            //Compares what tiles are the same and if one of them has the same variables as the one before outer count
            for (int i = 0; i < board.BoardPositions.Count; i++)
            {
                // The list already holds the position just added, so this count is always at least
                // 1. Example: a third occurrence gives 3.
                if (board.BoardPositions[i] == BoardPosition)
                {
                    //Increments move count
                    board.RepeatedMoveCount += 1;
                }
            }

            #endregion
        }

        /// <summary>
        /// Deletes latest index in moves and excecutes reverse of the Pair
        /// </summary>
        public static void MovePieceUndoLatest(ref Board board)
        {
            //Process of deleting last move and executing it in reverse of what it originally does
            if (board.Moves.Count > 0)
            {
                //Gets variables about the latest move then removes it from the move heirarchy
                Move latestMove = board.Moves[board.Moves.Count - 1];
                // Undo only works on the most recent move. Removing it first keeps the Moves list
                // in step with BoardPositions.
                board.Moves.RemoveAt(board.Moves.Count - 1);

                //Gets the side opposite to the piece that was moved
                PieceColor CurrentTurn;
                // CurrentTurn here means the side that did not move, which is the colour of any
                // captured piece.
                if (latestMove.SourceTileSide == PieceColor.White)
                {
                    // White moved, so anything captured was black.
                    CurrentTurn = PieceColor.Black;
                }
                else
                {
                    // Black moved, so anything captured was white.
                    CurrentTurn = PieceColor.White;
                }

                #region Boards

                //Deletes the last saved board as we are deleting it as well
                if (board.BoardPositions.Count > 0)
                {
                    // Each MovePiece adds exactly one position, so one is removed here.
                    board.BoardPositions.RemoveAt(board.BoardPositions.Count - 1);
                }

                // The counters come back from the values stored before the move, not by
                // recounting.
                board.RepeatedMoveCount = latestMove.BoardRepeatCount;

                // This restores the fifty-move count as it was before the move.
                board.FiftyMoveCount = latestMove.BoardFiftyMoveCount;

                #endregion                

                #region EndTurn() Checks

                // The king index is restored before the tiles are reset.
                if (latestMove.SourceTilePiece == PieceType.King)
                {
                    if (latestMove.SourceTileSide == PieceColor.White)
                    {
                        // WhiteKing goes back to the source tile.
                        board.WhiteKing = latestMove.SourceTileIndex;
                    }
                    else
                    {
                        // BlackKing goes back to the source tile.
                        board.BlackKing = latestMove.SourceTileIndex;
                    }
                }

                #endregion

                #region Sets Tile Variables

                //Resets the variables
                board.Tiles[latestMove.SourceTileIndex].Piece = latestMove.SourceTilePiece;
                // Restoring the mover's flags lets the en passant and castling tests see the
                // earlier state again.
                board.Tiles[latestMove.SourceTileIndex].Side = latestMove.SourceTileSide;
                // The castling test reads PieceHasMoved.
                board.Tiles[latestMove.SourceTileIndex].PieceHasMoved = latestMove.SourceTilePieceHasMoved;
                // The en passant tests read this flag.
                board.Tiles[latestMove.SourceTileIndex].PieceWasPawnOnStartingTile = latestMove.SourceTilePieceWasPawnOnStartingTile;
                board.Tiles[latestMove.SourceTileIndex].WasEnPassant = latestMove.WasEnPassant;
                board.Tiles[latestMove.SourceTileIndex].EnPassantIndex = latestMove.EnPassantIndex;

                //Moves the tile back to its original position
                board.Tiles[latestMove.DestTileIndex].Piece = latestMove.DestTilePiece;
                // The restored destination always gets the non-moving side. For an empty tile this
                // is only a stale Side, since Piece is None.
                board.Tiles[latestMove.DestTileIndex].Side = CurrentTurn;
                board.Tiles[latestMove.DestTileIndex].PieceHasMoved = latestMove.DestTilePieceHasMoved;
                board.Tiles[latestMove.DestTileIndex].PieceWasPawnOnStartingTile = latestMove.DestTilePieceWasPawnOnStartingTile;

                //Replaced the piece on the tile if it was ate by enpassant as it can't be removed unlike the other ones
                //Checks if the piece was a pawn with moved to a empty tile
                if (latestMove.SourceTilePiece == PieceType.Pawn && latestMove.DestTilePiece == PieceType.None && latestMove.WasEnPassant == true)
                {
                    //Check to see if the pawn was on a different column if it was, then the hex tile was en passant
                    if (board.Tiles[latestMove.SourceTileIndex].file != board.Tiles[latestMove.DestTileIndex].file)
                    {
                        //Replaces the en passant piece to where it was before human got to it then removes a peice from the dead team
                        board.Tiles[latestMove.EnPassantIndex].Piece = PieceType.Pawn;
                        // The pawn goes back on the tile that MovePiece cleared.
                        board.Tiles[latestMove.EnPassantIndex].Side = CurrentTurn;

                        // This removes the Dead entry that MovePiece added.
                        switch (CurrentTurn)
                        {
                            // The victim was white.
                            case PieceColor.White:
                                //Removes a piece from the white team
                                board.WhitePiecesDead.RemoveAt(board.WhitePiecesDead.Count - 1);
                                // The method returns early, so the capture branch below does not
                                // run a second time.
                                break;
                            // The victim was black.
                            case PieceColor.Black:
                                //Removes a piece from the black team
                                board.BlackPiecesDead.RemoveAt(board.BlackPiecesDead.Count - 1);
                                // This ends the black case.
                                break;
                        }

                        // The dead lists only ever hold one entry per capture, so returning here
                        // prevents a second removal.
                        return;
                    }
                }

                //Replaces the destinations with prior replacement
                if (latestMove.DestTilePiece != PieceType.None)
                {
                    // An ordinary capture adds one entry to the captured colour's list, and that
                    // entry is removed here.
                    switch (CurrentTurn)
                    {
                        // The captured piece was white.
                        case PieceColor.White:
                            //Removes a piece from the white team
                            board.WhitePiecesDead.RemoveAt(board.WhitePiecesDead.Count - 1);
                            // This ends the white case.
                            break;
                        // The captured piece was black.
                        case PieceColor.Black:

                            //Removes a piece from the black team
                            board.BlackPiecesDead.RemoveAt(board.BlackPiecesDead.Count - 1);
                            // This ends the black case.
                            break;
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Executes when player changes pieces
        /// </summary>
        /// <param name="board"></param>
        /// <param name="type"></param>
        public static void EndTurn(ref Board board, PieceType type)
        {
            //Sets the current turn to the next piece
            board.CurrentTurn = board.CurrentTurn == PieceColor.White ? PieceColor.Black : PieceColor.White;

            //Will change the pawn once the gets to the end of the board if the chess variant allows to do so
            if (type != PieceType.None)
            {
                // The promotion happens after the turn changes and before the move generation
                // below, so the new piece's moves are included.
                UpgradePawns(ref board, type);
            }

            //Updates the available moves of all tiles
            GetAllSideAvailableMoves(board, board.CurrentTurn, true);

            //Determines if it is a Shafran Variant, then activate calculations
            if (board.Variant == GameVariant.Shafran)
            {
                //Checks to see if either side can castle per turn
                switch (board.CurrentTurn)
                {
                    // Castling is evaluated only for the side about to move, after its legal moves
                    // are known, so WhiteCheck or BlackCheck is current.
                    case PieceColor.White:

                        // The bishop side is checked first. Each call recalculates the opposing
                        // moves.
                        BoardSupport.CanCastleBishopSide(board, PieceColor.White, ref board.CanCastleWhiteBishop);
                        // The queen side is checked next.
                        BoardSupport.CanCastleQueenSide(board, PieceColor.White, ref board.CanCastleWhiteQueen);
                        // This ends the white case.
                        break;

                    // The black case mirrors white.
                    case PieceColor.Black:

                        // The bishop side for black.
                        BoardSupport.CanCastleBishopSide(board, PieceColor.Black, ref board.CanCastleBlackBishop);
                        // The queen side for black.
                        BoardSupport.CanCastleQueenSide(board, PieceColor.Black, ref board.CanCastleBlackQueen);
                        // This ends the black case.
                        break;
                }                
            }
            
            //Resets check after turn ends
            if (board.CurrentTurn == PieceColor.White)
            {
                // The side that just moved cannot be left in check, because its moves were
                // filtered, so its flag is cleared.
                board.BlackCheck = false;
            }
            else
            {
                // The same rule for black.
                board.WhiteCheck = false;
            }
        }

        /// <summary>
        /// Checks the step before going onto the next turn and determines if the player will be in check
        /// Also determines if one wants to revert a turn.
        /// </summary>
        /// <param name="availableMoves"></param>
        /// <param name="repeatedMoveCount"></param>
        /// <param name="CurrentTurn"></param>
        /// <param name="WhiteCheck"></param>
        /// <param name="BlackCheck"></param>
        /// <returns></returns>
        public static void SearchForBoardVariables(Board board, ref bool WhiteCheck, ref bool BlackCheck, ref bool WhiteMate, ref bool BlackMate, ref bool Stalemate)
        {
            //Determine whose turn it is
            PieceColor CurrentTeam = board.CurrentTurn == PieceColor.White ? PieceColor.Black : PieceColor.White;           

            //Gets all available moves of the opposing team
            BoardSupport.GetAllSideAvailableMoves(board, CurrentTeam, false);

            //Resets the checks
            WhiteCheck = BlackCheck = false;

            //Determines if you're in check
            for (int i = 0; i < board.Tiles.Length; i++)
            {
                //Checks all tiles if they are available
                if (board.Tiles[i] != null)
                {
                    //Checks all tiles if they contain a piece
                    if (board.Tiles[i].Piece != PieceType.None)
                    {
                        //Checks which team currently plays
                        if (board.Tiles[i].Side == CurrentTeam)
                        {
                            // The attacking side is the opposite of CurrentTurn. Its moves were
                            // regenerated just above, so the check test uses fresh lists.
                            switch (CurrentTeam)
                            {
                                // White is attacking the black king.
                                case PieceColor.White:

                                    //Ceases the tile if they are not available
                                    if (board.Tiles[i].AvailableMoves.Contains(board.Tiles[board.BlackKing]) == true)
                                    {
                                        // Black's king is in check.
                                        BlackCheck = true;

                                        //Ceases for loop
                                        i = board.Tiles.Length;
                                    }

                                    // This ends the white case.
                                    break;

                                // Black is attacking the white king.
                                case PieceColor.Black:

                                    //Ceases the tile if they are not available
                                    if (board.Tiles[i].AvailableMoves.Contains(board.Tiles[board.WhiteKing]) == true)
                                    {
                                        // White's king is in check.
                                        WhiteCheck = true;

                                        //Ceases for loop
                                        i = board.Tiles.Length;
                                    }

                                    // This ends the black case.
                                    break;
                            }
                        }
                    }
                }
            }

            //Turns on stalemate
            //Assuming stalemate and that it is false
            Stalemate = true;

            //Determine if it's a check mate if in check
            if (WhiteCheck == true)
            {
                //Initializes variable for checkmate
                WhiteMate = true;

                //Assumes that it's not stalemate
                Stalemate = false;
            }
            // Mate starts as true for the side in check and is cleared below if any of its pieces
            // has a move. When neither side is in check, Stalemate stays true until a move is
            // found.
            if (BlackCheck == true)
            {
                //Initializes variable for checkmate
                BlackMate = true;

                //Assumes that it's not stalemate
                Stalemate = false;
            }

            //Determines if someone is in checkmate            
            for (int i = 0; i < board.Tiles.Length; i++)
            {
                //Checks all tiles if they are available
                if (board.Tiles[i] != null)
                {
                    //Checks all tiles if they contain a piece
                    if (board.Tiles[i].Piece != PieceType.None)
                    {
                        //Checks which team currently plays
                        if (board.Tiles[i].Side == board.CurrentTurn)
                        {
                            // The side to move needs non-empty AvailableMoves. These lists only
                            // exist after a legality pass, so if the lists are stale the result is
                            // stale too.
                            switch (board.CurrentTurn)
                            {
                                // One legal white move clears both mate and stalemate.
                                case PieceColor.White:

                                    //Ceases the tile if they are available
                                    if (board.Tiles[i].AvailableMoves.Count > 0)
                                    {
                                        // White has at least one legal move.
                                        WhiteMate = false;
                                        // Having a move also rules out stalemate.
                                        Stalemate = false;

                                        //Ceases for loop
                                        i = board.Tiles.Length;
                                    }

                                    // This ends the white case.
                                    break;

                                // The black case.
                                case PieceColor.Black:

                                    //Ceases the tile if they are available
                                    if (board.Tiles[i].AvailableMoves.Count > 0)
                                    {
                                        // Black has at least one legal move.
                                        BlackMate = false;
                                        // Having a move rules out stalemate.
                                        Stalemate = false;

                                        //Ceases for loop
                                        i = board.Tiles.Length;
                                    }

                                    // This ends the black case.
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the six sidelined sections of the board and sees if there is a pawn that is in the position to upgrade
        /// </summary>
        /// <param name="board"></param>
        public static bool CanUpgradePawns(Board board)
        {
            // These are fixed last-rank tile indexes for each layout. The Glinsky and McCooey
            // boards share the same edge tiles.
            switch (board.Variant)
            {
                // Both of these variants use the same board shape.
                case GameVariant.Glinsky:
                // They fall through to the shared checks.
                case GameVariant.McCooey:

                    #region Glinsky and McCooey Board
                    //Checks the ranks first
                    //West
                    if (board.Tiles[5].Side == PieceColor.White && board.Tiles[5].Piece == PieceType.Pawn)
                    {
                        // White pawns promote on these tiles.
                        return true;
                    }
                    else if (board.Tiles[12].Side == PieceColor.White && board.Tiles[12].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[20].Side == PieceColor.White && board.Tiles[20].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[29].Side == PieceColor.White && board.Tiles[29].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[39].Side == PieceColor.White && board.Tiles[39].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[50].Side == PieceColor.White && board.Tiles[50].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[60].Side == PieceColor.White && board.Tiles[60].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[69].Side == PieceColor.White && board.Tiles[69].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[77].Side == PieceColor.White && board.Tiles[77].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[84].Side == PieceColor.White && board.Tiles[84].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[90].Side == PieceColor.White && board.Tiles[90].Piece == PieceType.Pawn)
                    {
                        // This is the last white promotion tile for this shape.
                        return true;
                    }

                    //East
                    else if (board.Tiles[0].Side == PieceColor.Black && board.Tiles[0].Piece == PieceType.Pawn)
                    {
                        // Black pawns promote on these tiles.
                        return true;
                    }
                    else if (board.Tiles[6].Side == PieceColor.Black && board.Tiles[6].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[13].Side == PieceColor.Black && board.Tiles[13].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[21].Side == PieceColor.Black && board.Tiles[21].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[30].Side == PieceColor.Black && board.Tiles[30].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[40].Side == PieceColor.Black && board.Tiles[40].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[51].Side == PieceColor.Black && board.Tiles[51].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[61].Side == PieceColor.Black && board.Tiles[61].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[70].Side == PieceColor.Black && board.Tiles[70].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[78].Side == PieceColor.Black && board.Tiles[78].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[85].Side == PieceColor.Black && board.Tiles[85].Piece == PieceType.Pawn)
                    {
                        // This is the last black promotion tile.
                        return true;
                    }

                    // This ends the shared branch.
                    break;

                #endregion

                // Shafran uses a different set of edge tiles, with nine on each side.
                case GameVariant.Shafran:

                    #region Shafran Board
                    //Checks the ranks first
                    //West
                    if (board.Tiles[5].Side == PieceColor.White && board.Tiles[5].Piece == PieceType.Pawn)
                    {
                        // White promotion tiles for Shafran.
                        return true;
                    }
                    else if (board.Tiles[12].Side == PieceColor.White && board.Tiles[12].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[20].Side == PieceColor.White && board.Tiles[20].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[29].Side == PieceColor.White && board.Tiles[29].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[39].Side == PieceColor.White && board.Tiles[39].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[48].Side == PieceColor.White && board.Tiles[48].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[56].Side == PieceColor.White && board.Tiles[56].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[63].Side == PieceColor.White && board.Tiles[63].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[69].Side == PieceColor.White && board.Tiles[69].Piece == PieceType.Pawn)
                    {
                        // This is the last white tile for Shafran.
                        return true;
                    }

                    //East
                    else if (board.Tiles[0].Side == PieceColor.Black && board.Tiles[0].Piece == PieceType.Pawn)
                    {
                        // Black promotion tiles for Shafran.
                        return true;
                    }
                    else if (board.Tiles[6].Side == PieceColor.Black && board.Tiles[6].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[13].Side == PieceColor.Black && board.Tiles[13].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[21].Side == PieceColor.Black && board.Tiles[21].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[30].Side == PieceColor.Black && board.Tiles[30].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[40].Side == PieceColor.Black && board.Tiles[40].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[49].Side == PieceColor.Black && board.Tiles[49].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[57].Side == PieceColor.Black && board.Tiles[57].Piece == PieceType.Pawn)
                    {
                        return true;
                    }
                    else if (board.Tiles[64].Side == PieceColor.Black && board.Tiles[64].Piece == PieceType.Pawn)
                    {
                        // This is the last black tile for Shafran.
                        return true;
                    }

                    // An unknown variant returns false.
                    break;

                #endregion
            }            

            // No pawn is on a promotion tile.
            return false;
        }

        /// <summary>
        /// Executes the process of upgrading pawns
        /// </summary>
        /// <param name="board"></param>
        /// <param name="type"></param>
        public static void UpgradePawns(ref Board board, PieceType type)
        {
            // The tile scan matches CanUpgradePawns. At most one white pawn and one black pawn are
            // promoted per call, the first found in each list.
            switch (board.Variant)
            {
                // The same shared layout as above.
                case GameVariant.Glinsky:
                // Falls through to the shared code.
                case GameVariant.McCooey:
                    #region Glinsky and McCooey Board

                    //Checks the ranks first
                    //West
                    if (board.Tiles[5].Side == PieceColor.White && board.Tiles[5].Piece == PieceType.Pawn)
                    {
                        // Only the piece type changes. Side and the moved flags stay, so
                        // MovePieceUndoLatest does not turn the piece back into a pawn.
                        board.Tiles[5].Piece = type;
                    }
                    else if (board.Tiles[12].Side == PieceColor.White && board.Tiles[12].Piece == PieceType.Pawn)
                    {
                        board.Tiles[12].Piece = type;
                    }
                    else if (board.Tiles[20].Side == PieceColor.White && board.Tiles[20].Piece == PieceType.Pawn)
                    {
                        board.Tiles[20].Piece = type;
                    }
                    else if (board.Tiles[29].Side == PieceColor.White && board.Tiles[29].Piece == PieceType.Pawn)
                    {
                        board.Tiles[29].Piece = type;
                    }
                    else if (board.Tiles[39].Side == PieceColor.White && board.Tiles[39].Piece == PieceType.Pawn)
                    {
                        board.Tiles[39].Piece = type;
                    }
                    else if (board.Tiles[50].Side == PieceColor.White && board.Tiles[50].Piece == PieceType.Pawn)
                    {
                        board.Tiles[50].Piece = type;
                    }
                    else if (board.Tiles[60].Side == PieceColor.White && board.Tiles[60].Piece == PieceType.Pawn)
                    {
                        board.Tiles[60].Piece = type;
                    }
                    else if (board.Tiles[69].Side == PieceColor.White && board.Tiles[69].Piece == PieceType.Pawn)
                    {
                        board.Tiles[69].Piece = type;
                    }
                    else if (board.Tiles[77].Side == PieceColor.White && board.Tiles[77].Piece == PieceType.Pawn)
                    {
                        board.Tiles[77].Piece = type;
                    }
                    else if (board.Tiles[84].Side == PieceColor.White && board.Tiles[84].Piece == PieceType.Pawn)
                    {
                        board.Tiles[84].Piece = type;
                    }
                    else if (board.Tiles[90].Side == PieceColor.White && board.Tiles[90].Piece == PieceType.Pawn)
                    {
                        board.Tiles[90].Piece = type;
                    }

                    //East
                    if (board.Tiles[0].Side == PieceColor.Black && board.Tiles[0].Piece == PieceType.Pawn)
                    {
                        board.Tiles[0].Piece = type;
                    }
                    else if (board.Tiles[6].Side == PieceColor.Black && board.Tiles[6].Piece == PieceType.Pawn)
                    {
                        board.Tiles[6].Piece = type;
                    }
                    else if (board.Tiles[13].Side == PieceColor.Black && board.Tiles[13].Piece == PieceType.Pawn)
                    {
                        board.Tiles[13].Piece = type;
                    }
                    else if (board.Tiles[21].Side == PieceColor.Black && board.Tiles[21].Piece == PieceType.Pawn)
                    {
                        board.Tiles[21].Piece = type;
                    }
                    else if (board.Tiles[30].Side == PieceColor.Black && board.Tiles[30].Piece == PieceType.Pawn)
                    {
                        board.Tiles[30].Piece = type;
                    }
                    else if (board.Tiles[40].Side == PieceColor.Black && board.Tiles[40].Piece == PieceType.Pawn)
                    {
                        board.Tiles[40].Piece = type;
                    }
                    else if (board.Tiles[51].Side == PieceColor.Black && board.Tiles[51].Piece == PieceType.Pawn)
                    {
                        board.Tiles[51].Piece = type;
                    }
                    else if (board.Tiles[61].Side == PieceColor.Black && board.Tiles[61].Piece == PieceType.Pawn)
                    {
                        board.Tiles[61].Piece = type;
                    }
                    else if (board.Tiles[70].Side == PieceColor.Black && board.Tiles[70].Piece == PieceType.Pawn)
                    {
                        board.Tiles[70].Piece = type;
                    }
                    else if (board.Tiles[78].Side == PieceColor.Black && board.Tiles[78].Piece == PieceType.Pawn)
                    {
                        board.Tiles[78].Piece = type;
                    }
                    else if (board.Tiles[85].Side == PieceColor.Black && board.Tiles[85].Piece == PieceType.Pawn)
                    {
                        board.Tiles[85].Piece = type;
                    }

                    // This ends the shared branch.
                    break;

                #endregion

                // Shafran promotion tiles, the same as in CanUpgradePawns.
                case GameVariant.Shafran:
                    #region Shafran Board

                    //Checks the ranks first
                    //West
                    if (board.Tiles[5].Side == PieceColor.White && board.Tiles[5].Piece == PieceType.Pawn)
                    {
                        board.Tiles[5].Piece = type;
                    }
                    else if (board.Tiles[12].Side == PieceColor.White && board.Tiles[12].Piece == PieceType.Pawn)
                    {
                        board.Tiles[12].Piece = type;
                    }
                    else if (board.Tiles[20].Side == PieceColor.White && board.Tiles[20].Piece == PieceType.Pawn)
                    {
                        board.Tiles[20].Piece = type;
                    }
                    else if (board.Tiles[29].Side == PieceColor.White && board.Tiles[29].Piece == PieceType.Pawn)
                    {
                        board.Tiles[29].Piece = type;
                    }
                    else if (board.Tiles[39].Side == PieceColor.White && board.Tiles[39].Piece == PieceType.Pawn)
                    {
                        board.Tiles[39].Piece = type;
                    }
                    else if (board.Tiles[48].Side == PieceColor.White && board.Tiles[48].Piece == PieceType.Pawn)
                    {
                        board.Tiles[48].Piece = type;
                    }
                    else if (board.Tiles[56].Side == PieceColor.White && board.Tiles[56].Piece == PieceType.Pawn)
                    {
                        board.Tiles[56].Piece = type;
                    }
                    else if (board.Tiles[63].Side == PieceColor.White && board.Tiles[63].Piece == PieceType.Pawn)
                    {
                        board.Tiles[63].Piece = type;
                    }
                    else if (board.Tiles[69].Side == PieceColor.White && board.Tiles[69].Piece == PieceType.Pawn)
                    {
                        board.Tiles[69].Piece = type;
                    }

                    //East
                    if (board.Tiles[0].Side == PieceColor.Black && board.Tiles[0].Piece == PieceType.Pawn)
                    {
                        board.Tiles[0].Piece = type;
                    }
                    else if (board.Tiles[6].Side == PieceColor.Black && board.Tiles[6].Piece == PieceType.Pawn)
                    {
                        board.Tiles[6].Piece = type;
                    }
                    else if (board.Tiles[13].Side == PieceColor.Black && board.Tiles[13].Piece == PieceType.Pawn)
                    {
                        board.Tiles[13].Piece = type;
                    }
                    else if (board.Tiles[21].Side == PieceColor.Black && board.Tiles[21].Piece == PieceType.Pawn)
                    {
                        board.Tiles[21].Piece = type;
                    }
                    else if (board.Tiles[30].Side == PieceColor.Black && board.Tiles[30].Piece == PieceType.Pawn)
                    {
                        board.Tiles[30].Piece = type;
                    }
                    else if (board.Tiles[40].Side == PieceColor.Black && board.Tiles[40].Piece == PieceType.Pawn)
                    {
                        board.Tiles[40].Piece = type;
                    }
                    else if (board.Tiles[49].Side == PieceColor.Black && board.Tiles[49].Piece == PieceType.Pawn)
                    {
                        board.Tiles[49].Piece = type;
                    }
                    else if (board.Tiles[57].Side == PieceColor.Black && board.Tiles[57].Piece == PieceType.Pawn)
                    {
                        board.Tiles[57].Piece = type;
                    }
                    else if (board.Tiles[64].Side == PieceColor.Black && board.Tiles[64].Piece == PieceType.Pawn)
                    {
                        board.Tiles[64].Piece = type;
                    }

                    // This ends the Shafran branch.
                    break;

                #endregion
            }
        }
    }
}
