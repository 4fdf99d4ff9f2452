using System.Reflection;
using Xunit;

namespace HexChessBoard.Tests
{
    /// <summary>
    /// Rules the play jobs rest on: the undo the search and the check filter use, that filter, en passant and the computer's score.
    /// </summary>
    [Collection("Game")]
    public sealed class RulesTests
    {
        private const PieceColor White = PieceColor.White, Black = PieceColor.Black;
        private readonly GameFixture fixture;

        public RulesTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void UndoRestoresACaptureAndAnEnPassantCapture()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            GameFixture.Setup(board, White, (0, PieceType.King, White), (90, PieceType.King, Black), (44, PieceType.Rook, White), (46, PieceType.Queen, Black));
            BoardSupport.MovePiece(ref board, ref board.Tiles[44], ref board.Tiles[46]);
            BoardSupport.MovePieceUndoLatest(ref board);

            Assert.Equal(PieceType.Rook, board.Tiles[44].Piece);
            Assert.Equal((PieceType.Queen, Black), (board.Tiles[46].Piece, board.Tiles[46].Side));
            Assert.Equal((false, false), (board.Tiles[46].PieceHasMoved, board.Tiles[46].PieceWasPawnOnStartingTile));
            Assert.Empty(board.BlackPiecesDead);
            Assert.Empty(board.Moves);

            // A black pawn that has made its first step stands beside a white pawn.
            GameFixture.Setup(board, White, (0, PieceType.King, White), (90, PieceType.King, Black), (45, PieceType.Pawn, White), (55, PieceType.Pawn, Black));
            board.Tiles[55].PieceHasMoved = true;
            BoardSupport.GetAllSideAvailableMoves(board, White, true);
            BoardSupport.MovePiece(ref board, ref board.Tiles[45], ref board.Tiles[56]);
            Assert.Equal(PieceType.None, board.Tiles[55].Piece);
            BoardSupport.MovePieceUndoLatest(ref board);

            Assert.Equal((PieceType.Pawn, Black), (board.Tiles[55].Piece, board.Tiles[55].Side));
            Assert.Equal((PieceType.Pawn, White), (board.Tiles[45].Piece, board.Tiles[45].Side));
            Assert.Equal(PieceType.None, board.Tiles[56].Piece);
            Assert.Empty(board.BlackPiecesDead);
        }

        [Fact]
        public void EnPassantMayTakeThePawnThatGivesCheck()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // White king b4, white pawn b5 that has moved before, black pawn c7, black king l1.
            GameFixture.Setup(board, Black, (9, PieceType.King, White), (10, PieceType.Pawn, White), (19, PieceType.Pawn, Black), (85, PieceType.King, Black));
            board.Tiles[10].PieceHasMoved = true;
            board.Tiles[10].PieceWasPawnOnStartingTile = false;
            BoardSupport.MovePiece(ref board, ref board.Tiles[19], ref board.Tiles[17]);    // c7-c5, check
            BoardSupport.EndTurn(ref board, PieceType.None);
            Assert.True(board.WhiteCheck);
            Assert.Contains(board.Tiles[18], board.Tiles[10].AvailableMoves);

            BoardSupport.MovePiece(ref board, ref board.Tiles[10], ref board.Tiles[18]);    // b5xc6 en passant
            BoardSupport.EndTurn(ref board, PieceType.None);

            Assert.Equal(PieceType.None, board.Tiles[17].Piece);
            Assert.False(board.WhiteCheck);
        }

        [Fact]
        public void APawnThatHasMadeThreeStepsIsNotTakenEnPassant()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // White king a1, white pawn b4 that has moved before, black pawn c7, black king l1.
            GameFixture.Setup(board, Black, (0, PieceType.King, White), (9, PieceType.Pawn, White), (19, PieceType.Pawn, Black), (85, PieceType.King, Black));
            board.Tiles[9].PieceHasMoved = true;
            board.Tiles[9].PieceWasPawnOnStartingTile = false;
            foreach ((int from, int to) in new[] { (19, 18), (0, 1), (18, 17), (1, 0), (17, 16) })   // c6, Ka2, c5, Ka1, c4
            {
                BoardSupport.MovePiece(ref board, ref board.Tiles[from], ref board.Tiles[to]);
                BoardSupport.EndTurn(ref board, PieceType.None);
            }

            Assert.Equal(new[] { board.Tiles[10] }, board.Tiles[9].AvailableMoves);
        }

        [Fact]
        public void TheComputerScoresAMirroredPositionEven()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 1);
            // Tile 90 - i mirrors tile i through the board's centre: kings a1 and l6, pawns f5 and f7,
            // each pawn without a defender.
            GameFixture.Setup(board, White, (0, PieceType.King, White), (90, PieceType.King, Black), (44, PieceType.Pawn, White), (46, PieceType.Pawn, Black));
            BoardSupport.GetAllSideAvailableMoves(board, Black, false);

            Assert.Equal(0, typeof(Evaluation).GetMethod("BoardScore", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { board }));
        }

        [Fact]
        public void AMoveThatLeavesTheOwnKingInCheckIsNotOffered()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // The white rook on 1 stands between its king on 0 and a black rook on 3, all on file A.
            GameFixture.Setup(board, White, (0, PieceType.King, White), (1, PieceType.Rook, White), (3, PieceType.Rook, Black), (90, PieceType.King, Black));

            Assert.Contains(board.Tiles[2], board.Tiles[1].AvailableMoves);
            Assert.Contains(board.Tiles[3], board.Tiles[1].AvailableMoves);
            Assert.DoesNotContain(board.Tiles[8], board.Tiles[1].AvailableMoves);
        }
    }
}
