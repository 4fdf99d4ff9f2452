/*
 * Plays positions on the shared game through key and button presses, so each rule is checked along
 * the path a player's input takes: game, then board, then the player whose turn it is. Most tests
 * start a two-player Glinski board, set out a few pieces with the fixture's Setup and steer each
 * side's cursor with the number pad. Cursor steps follow each side's own view: NumPad5 takes White
 * from 44 to 45 but Black from 57 to 56. Only ComputerAnswers lets a one-player game's search run,
 * and it polls until the search ends.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using HexChessBoard.PlayerComponents;
using Xunit;

namespace HexChessBoard.Tests
{
    /// <summary>
    /// The play jobs, each through the board, its players and the input as the game joins them.
    /// On the Glinski board White's cursor starts on tile 44 and Black's on tile 46.
    /// </summary>
    [Collection("Game")]
    public sealed class PlayTests
    {
        private const PieceColor White = PieceColor.White, Black = PieceColor.Black;
        /// <summary>
        /// Shared with the other test classes in the Game collection, so every test here drives one
        /// window and one game.
        /// </summary>
        private readonly GameFixture fixture;

        public PlayTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Selects the piece under the cursor, steps the cursor and plays the move.
        /// </summary>
        private void Move(params Keys[] steps)
        {
            // The cursor stays on the destination after the move, and later Move calls in the same
            // test start from there.
            fixture.Press(Keys.Enter);
            foreach (Keys step in steps)
            {
                fixture.Press(step);
            }
            fixture.Press(Keys.Enter);
        }

        [Fact]
        public void LocalPlayerMovesTheCursorSelectsDeselectsMovesAndCaptures()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            Player white = GameFixture.Players(board)[0];

            // NumPad5 steps White's cursor from 44 to 45 and NumPad2 brings it back, so Enter then
            // selects the pawn on 44.
            fixture.Press(Keys.NumPad5);
            Assert.Same(board.Tiles[45], white.SelectedTile);
            fixture.Press(Keys.NumPad2);
            fixture.Press(Keys.Enter);
            Assert.Same(board.Tiles[44], white.SourceTile);
            fixture.Game.RunOneFrame();
            // Back clears the selection, so Move below can pick the same pawn afresh.
            fixture.Press(Keys.Back);
            Assert.Null(white.SourceTile);

            // Move leaves White's cursor on 45, where the pawn now stands.
            Move(Keys.NumPad5);
            Assert.Equal(PieceType.Pawn, board.Tiles[45].Piece);
            Assert.Equal(PieceType.None, board.Tiles[44].Piece);
            Assert.Equal(Black, board.CurrentTurn);

            // Black's pawn on tile 46 takes a knight put on its lower-left neighbour.
            board.Tiles[35].Piece = PieceType.Knight;
            board.Tiles[35].Side = White;
            // The knight was set out by hand, so Black's moves are worked out again before the
            // capture can be offered.
            BoardSupport.GetAllSideAvailableMoves(board, Black, true);
            // Black's cursor has not moved yet, so it is still on 46 and NumPad6 reaches 35.
            Move(Keys.NumPad6);
            Assert.Equal(PieceType.Pawn, board.Tiles[35].Piece);
            Assert.Equal(Black, board.Tiles[35].Side);
            Assert.Equal(new[] { PieceType.Knight }, board.WhitePiecesDead);
        }

        /// <summary>
        /// Plays White's move with the keys, lets the game loop start the computer's search and
        /// waits for its answer; returns Black's legal moves before it.
        /// </summary>
        private (int, int)[] ComputerAnswers(Board board, params Keys[] steps)
        {
            // White's move ends the turn, which works out Black's moves; they are read here,
            // before the search changes the board.
            Move(steps);
            (int, int)[] legal = board.Tiles.Where(t => t.Piece != PieceType.None && t.Side == Black)
                .SelectMany(t => t.AvailableMoves.Select(d => (t.IndexInArray, d.IndexInArray))).ToArray();

            // One board update is what starts the computer's search; the search runs on another
            // thread, so the loop below polls its flag.
            board.Update(fixture.Time);
            Assert.True(board.isAIThinking);
            Stopwatch clock = Stopwatch.StartNew();
            // Sixty seconds bounds the wait, and the assert after it fails if the search is still
            // running.
            while (board.isAIThinking && clock.Elapsed < TimeSpan.FromSeconds(60))
            {
                Thread.Sleep(50);
            }
            Assert.False(board.isAIThinking);
            return legal;
        }

        [Fact]
        public void ComputerAnswersWithALegalMove()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 1);
            (int, int)[] legal = ComputerAnswers(board, Keys.NumPad5);

            // Once the search has played, the turn is White's again and the last recorded move is
            // Black's, one of those read before the search.
            Assert.Equal(White, board.CurrentTurn);
            Move last = board.Moves.Last();
            Assert.Equal(Black, last.SourceTileSide);
            Assert.Contains((last.SourceTileIndex, last.DestTileIndex), legal);
        }

        [Fact]
        public void ComputerSearchesDeeperWhenFewMovesAreLeft()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 1);
            // White's queen steps from 44 to 45, leaving Black a lone king on 90 with few moves to
            // choose from.
            GameFixture.Setup(board, White, (0, PieceType.King, White), (44, PieceType.Queen, White), (90, PieceType.King, Black));
            (int, int)[] legal = ComputerAnswers(board, Keys.NumPad5);

            // A one-ply search on Easy tries each of Black's moves once and no more.
            Assert.True(legal.Length < 10);
            Assert.True(Evaluation.branchCount > legal.Length);
        }

        [Fact]
        public void TwoPlayersTakeInputAndViewInTurn()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            Player[] players = GameFixture.Players(board);
            // A frame runs so the board picks the player it draws for; at the start that player is
            // White.
            fixture.Game.RunOneFrame();
            Assert.Same(players[0], GameFixture.DrawnPlayer(board));

            // Only the player whose turn it is reads its own pad, so pad Two's A does nothing
            // while White is to move.
            fixture.PressButton(PlayerIndex.Two, Buttons.A);
            Assert.Null(players[0].SourceTile);
            Assert.Null(players[1].SourceTile);
            fixture.PressButton(PlayerIndex.One, Buttons.A);
            Assert.Same(board.Tiles[44], players[0].SourceTile);
            // The fixture sets the keyboard on every index, so these keys act for White as the
            // player to move.
            fixture.Press(Keys.NumPad5);
            fixture.Press(Keys.Enter);

            // After the move a frame hands the view to Black; now pad One's A is ignored while pad
            // Two's selects Black's pawn on 46.
            fixture.Game.RunOneFrame();
            Assert.Same(players[1], GameFixture.DrawnPlayer(board));
            fixture.PressButton(PlayerIndex.One, Buttons.A);
            Assert.Null(players[1].SourceTile);
            fixture.PressButton(PlayerIndex.Two, Buttons.A);
            Assert.Same(board.Tiles[46], players[1].SourceTile);
        }

        /// <summary>
        /// A white pawn steps onto the last rank of file F; the turn waits for the promotion.
        /// </summary>
        private Board PawnToLastRank()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // The lone pawn stands on 49, one step short of 50, the last tile of file F.
            GameFixture.Setup(board, White, (0, PieceType.King, White), (85, PieceType.King, Black), (49, PieceType.Pawn, White));
            // Five steps take White's cursor from 44 up to the pawn on 49.
            for (int i = 0; i < 5; i++)
            {
                fixture.Press(Keys.NumPad5);
            }
            Move(Keys.NumPad5);
            // The player waits for a promotion choice, so the turn stays with White until a piece
            // is picked.
            Assert.True(GameFixture.Players(board)[0].UpgradingPieces);
            Assert.Equal(White, board.CurrentTurn);
            return board;
        }

        [Fact]
        public void PromotionByKeyTurnsThePawnIntoTheChosenPiece()
        {
            Board board = PawnToLastRank();
            // Choosing the rook completes the held turn.
            fixture.Press(Keys.X);

            Assert.Equal(PieceType.Rook, board.Tiles[50].Piece);
            Assert.Equal(Black, board.CurrentTurn);
        }

        [Fact]
        public void PromotionByButtonTurnsThePawnIntoTheChosenPiece()
        {
            Board board = PawnToLastRank();
            // On a pad, B picks the bishop.
            fixture.PressButton(PlayerIndex.One, Buttons.B);

            Assert.Equal(PieceType.Bishop, board.Tiles[50].Piece);
            Assert.Equal(Black, board.CurrentTurn);
        }

        [Fact]
        public void EnPassantTakesThePawnThatStepsPast()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // The black pawn on 34 has made its first step, so 45 may also take it on the other diagonal.
            GameFixture.Setup(board, Black, (0, PieceType.King, White), (90, PieceType.King, Black), (45, PieceType.Pawn, White), (57, PieceType.Pawn, Black), (34, PieceType.Pawn, Black));
            // The pawn on 34 is still there at the end, which shows the en passant capture removes
            // only the pawn that stepped past.
            board.Tiles[34].PieceHasMoved = true;
            // NumPad1 takes Black's cursor from 46 to its pawn on 57.
            fixture.Press(Keys.NumPad1);
            Move(Keys.NumPad5, Keys.NumPad5);       // Black: 57 to 55, past 56
            Assert.Equal(PieceType.Pawn, board.Tiles[55].Piece);

            // White's cursor is still on 44, so one step brings it to the pawn on 45.
            fixture.Press(Keys.NumPad5);
            Move(Keys.NumPad6);                     // White: 45 takes on 56

            Assert.Equal(PieceType.Pawn, board.Tiles[56].Piece);
            Assert.Equal(White, board.Tiles[56].Side);
            Assert.Equal(PieceType.None, board.Tiles[55].Piece);
            Assert.Equal(PieceType.Pawn, board.Tiles[34].Piece);
            Assert.Equal(new[] { PieceType.Dead }, board.BlackPiecesDead);
        }

        [Fact]
        public void ShafranKingsCastleWhereTheOverlayOffers()
        {
            Board board = fixture.Start(GameVariant.Shafran, 2);
            // Setup ends Black's turn, so EndTurn works out White's castling flags from these
            // unmoved kings and rooks.
            GameFixture.Setup(board, White, (30, PieceType.King, White), (0, PieceType.Rook, White), (64, PieceType.Rook, White),
                (39, PieceType.King, Black), (69, PieceType.Rook, Black), (5, PieceType.Rook, Black));
            Assert.Equal(2, board.CanCastleWhiteQueen);
            Assert.Equal(2, board.CanCastleWhiteBishop);

            // With the flag set, X castles at once with no piece selected; during a promotion the
            // same key picks a rook.
            fixture.Press(Keys.X);                  // Castle short, queen side
            Assert.Equal(13, board.WhiteKing);
            Assert.Equal(PieceType.King, board.Tiles[13].Piece);
            Assert.Equal(PieceType.Rook, board.Tiles[21].Piece);
            Assert.Equal(Black, board.CurrentTurn);

            // Black's flag was worked out when White's castling ended the turn.
            Assert.Equal(2, board.CanCastleBlackQueen);
            fixture.Press(Keys.L);                  // Castle long, queen side
            Assert.Equal(63, board.BlackKing);
            Assert.Equal(PieceType.Rook, board.Tiles[56].Piece);
            Assert.Equal(Black, board.Tiles[56].Side);
            Assert.Equal(White, board.CurrentTurn);

            // A black pawn on 32 attacks the empty tile 21 that the king would cross.
            GameFixture.Setup(board, White, (30, PieceType.King, White), (0, PieceType.Rook, White), (39, PieceType.King, Black), (32, PieceType.Pawn, Black));
            // King and rook are both unmoved here, yet the attacked path alone drops the flag to
            // 0.
            Assert.Equal(0, board.CanCastleWhiteQueen);
        }

        [Fact]
        public void CheckCheckmateAndStalemateAreFoundAfterTheMove()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // The queen from 44 to 45 checks the black king on 36, which still has a move.
            GameFixture.Setup(board, White, (90, PieceType.King, White), (36, PieceType.King, Black), (44, PieceType.Queen, White));
            Move(Keys.NumPad5);
            Assert.True(board.BlackCheck);
            Assert.False(board.BlackCheckmate);

            board = fixture.Start(GameVariant.Glinsky, 2);
            // Adding a white rook on 18 leaves the king no move, so the same queen step mates.
            GameFixture.Setup(board, White, (90, PieceType.King, White), (36, PieceType.King, Black), (44, PieceType.Queen, White), (18, PieceType.Rook, White));
            Move(Keys.NumPad5);
            Assert.True(board.BlackCheckmate);
            Assert.DoesNotContain(board.Tiles, t => t.Piece != PieceType.None && t.Side == Black && t.AvailableMoves.Count > 0);
            // One frame runs with the game over, so the ended board is updated and drawn.
            fixture.Game.RunOneFrame();

            board = fixture.Start(GameVariant.Glinsky, 2);
            // The black king on 1 is not in check after the queen's step, but it has no legal
            // move, which is stalemate.
            GameFixture.Setup(board, White, (90, PieceType.King, White), (1, PieceType.King, Black), (44, PieceType.Queen, White), (9, PieceType.Rook, White));
            Move(Keys.NumPad5);
            Assert.True(board.Stalemate);
            Assert.False(board.BlackCheck);
            // Enter on an ended game restarts it with a new board.
            fixture.Press(Keys.Enter);
            Assert.NotSame(board, fixture.Game.Board);
        }

        [Fact]
        public void RepetitionAndFiftyMovesEndTheGame()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // Each side shuffles its rook one tile and back: NumPad2 takes White from 44 to 43 and
            // NumPad5 returns it, while Black's rook does the same in Black's own view.
            GameFixture.Setup(board, White, (0, PieceType.King, White), (90, PieceType.King, Black), (44, PieceType.Rook, White), (46, PieceType.Rook, Black));
            for (int i = 0; i < 4; i++)
            {
                Move(i % 2 == 0 ? Keys.NumPad2 : Keys.NumPad5);
                Move(i % 2 == 0 ? Keys.NumPad2 : Keys.NumPad5);
            }
            // Eight moves, two full round trips, leave the count at 2; the ninth repeats White's
            // first step again and makes it 3.
            Assert.Equal(2, board.RepeatedMoveCount);
            Move(Keys.NumPad2);
            Assert.Equal(3, board.RepeatedMoveCount);
            // The fifty-move count has gone up by one for each of the nine rook moves.
            Assert.Equal(9, board.FiftyMoveCount);
            // Three repeats end the game, so Enter restarts it.
            fixture.Press(Keys.Enter);
            Assert.NotSame(board, fixture.Game.Board);

            board = fixture.Game.Board;
            // The restarted board puts White's cursor back on 44, where this Setup places the rook
            // again.
            GameFixture.Setup(board, White, (0, PieceType.King, White), (90, PieceType.King, Black), (44, PieceType.Rook, White), (46, PieceType.Rook, Black));
            // Set by hand one short of the end test's limit, so a single rook move reaches 100.
            board.FiftyMoveCount = 99;
            Move(Keys.NumPad2);
            Assert.Equal(100, board.FiftyMoveCount);
            fixture.Press(Keys.Enter);
            Assert.NotSame(board, fixture.Game.Board);
        }

        [Fact]
        public void ViewTurnsWhileHeldAndComesBackOnRelease()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            SimpleCamera camera = GameFixture.Players(board)[0].PlayerCamera;
            Vector3 root = camera.DesiredPosition;

            // Holding the key moves the camera's target at once, one board update moves the camera
            // itself, and releasing the key puts the target back where it started.
            fixture.Press(Keys.OemPeriod);
            Assert.NotEqual(root, camera.DesiredPosition);
            board.Update(fixture.Time);
            Assert.NotEqual(root, camera.CameraPosition);
            fixture.Release(Keys.OemPeriod);
            Assert.Equal(root, camera.DesiredPosition);
        }

        [Fact]
        public void UpAndDownCycleTheOverlayModes()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            Player white = GameFixture.Players(board)[0];

            // Up steps displayAvailable through three values, wrapping from 2 back to 0.
            fixture.Press(Keys.Up);
            fixture.Press(Keys.Up);
            Assert.Equal(2, white.displayAvailable);
            fixture.Press(Keys.Up);
            Assert.Equal(0, white.displayAvailable);
            // Down changes displayMode, a setting apart from the one Up cycles.
            fixture.Press(Keys.Down);
            Assert.Equal(1, white.displayMode);
        }
    }
}
