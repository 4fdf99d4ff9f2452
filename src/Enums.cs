namespace HexChessBoard
{
    /// <summary>
    /// The three board set-ups. Hex names the 91-tile Glinski layout that Evaluation's pawn
    /// defence rule reads, so it shares Glinsky's value.
    /// </summary>
    public enum GameVariant
    {
        Glinsky = 0, Hex = Glinsky, McCooey = 1, Shafran = 2
    }

    public enum PieceColor
    {
        White, Black
    }

    /// <summary>
    /// None, Empty and Null all mean an empty tile. Pawn to King are numbered upward from 1 in the
    /// order of Evaluation's base values, which MoveScore uses to rank captures. Dead records a
    /// pawn taken en passant.
    /// </summary>
    public enum PieceType
    {
        None = 0, Empty = None, Null = None,
        Pawn = 1, Knight = 2, Rook = 3, Bishop = 4, Queen = 5, King = 6,
        Dead = 7
    }

    /// <summary>
    /// BoardConstructor casts 0 to 2 to these, 0 being the darkest.
    /// </summary>
    public enum TileColor
    {
        Dark = 0, Grey = 1, Light = 2
    }

    /// <summary>
    /// The neighbour code uses these values as index offsets (G = 6, H = 7), so they must stay 0
    /// to 10.
    /// </summary>
    public enum File
    {
        A, B, C, D, E, F, G, H, I, K, L
    }

    public enum Rank
    {
        One, Two, Three, Four, Five, Six, Seven, Eight, Nine, Ten, Eleven
    }
}
