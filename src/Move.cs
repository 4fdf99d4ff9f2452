#region File Description

// Filename: Move.cs 
// Date Created: 20 Nov 2011
// Description: Provides Details of the Move

#endregion

namespace HexChessBoard
{
    /// <summary>
    ///     Captures a Move's Details
    /// </summary>
    public struct Move
    {
        #region Public Properties

        /// <summary>
        /// Piece type and side that stood on the source tile when this move record was built;
        /// SourceTileIndex and DestTileIndex are the board tile indices the piece moves between.
        /// </summary>
        public PieceType SourceTilePiece;
        public PieceColor SourceTileSide;
        public int SourceTileIndex;
        public int DestTileIndex;
        /// <summary>
        /// Piece type that stood on the destination tile before the move, kept so the record still
        /// holds what was there.
        /// </summary>
        public PieceType DestTilePiece;
        /// <summary>
        /// WasEnPassant and EnPassantIndex are stored together; the index is an int tile index
        /// carried alongside the flag.
        /// </summary>
        public bool WasEnPassant;
        public int EnPassantIndex;
        /// <summary>
        /// State flags of the moving piece as they stood before the move.
        /// </summary>
        public bool SourceTilePieceHasMoved;
        public bool SourceTilePieceWasPawnOnStartingTile;
        public bool DestTilePieceHasMoved;
        public bool DestTilePieceWasPawnOnStartingTile;
        /// <summary>
        /// Board counters copied into the record when the move is built, alongside the int Score.
        /// </summary>
        public short BoardRepeatCount;
        public short BoardFiftyMoveCount;
        public int Score;

        #endregion

        #region Constructor

        /// <summary>
        /// Copies each argument into the field of the same name; no parameter here sets
        /// DestTilePieceHasMoved or DestTilePieceWasPawnOnStartingTile.
        /// </summary>
        public Move(PieceType p_SourceTilePiece, PieceColor p_SourceTileSide, int p_SourceTileIndex, int p_DestTileIndex, PieceType p_DestTilePiece, bool p_WasEnPassant, int p_EnPassantIndex, bool p_SourceTilePieceHasMoved, bool p_SourceTilePieceWasPawnOnStartingTile, short p_BoardRepeatCount, short p_BoardFiftyMoveCount, int p_Score)
        {
            SourceTilePiece = p_SourceTilePiece;
            SourceTileSide = p_SourceTileSide;
            SourceTileIndex = p_SourceTileIndex;
            DestTileIndex = p_DestTileIndex;
            DestTilePiece = p_DestTilePiece;
            WasEnPassant = p_WasEnPassant;
            EnPassantIndex = p_EnPassantIndex;
            SourceTilePieceHasMoved = p_SourceTilePieceHasMoved;
            SourceTilePieceWasPawnOnStartingTile = p_SourceTilePieceWasPawnOnStartingTile;
            BoardRepeatCount = p_BoardRepeatCount;
            BoardFiftyMoveCount = p_BoardFiftyMoveCount;
            Score = p_Score;
        }

        #endregion
    }
}
