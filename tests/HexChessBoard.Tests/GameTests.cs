/*
 * Drives the program's own game through the shared fixture, pressing keys as a player would and
 * then reading the menu or board state that results. Each test begins with the fixture's Start, so
 * each one works on a newly started board whatever the test before it left open. The tests cover
 * menu settings reaching the new board, each variant's starting layout, the restart and quit
 * choices once a game has ended, and leaving a game with pause.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace HexChessBoard.Tests
{
    /// <summary>
    /// The start: the setup menu, a board of each variant, the end of a game and pausing.
    /// </summary>
    [Collection("Game")]
    public sealed class GameTests
    {
        private readonly GameFixture fixture;

        public GameTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void MenuStartsAGameWithTheChosenSettings()
        {
            // Start fixes the menu at Glinsky, one player, White and Easy, and leaving the game
            // keeps those values, so each Enter below steps on from a known setting.
            Board board = fixture.Start(GameVariant.Glinsky, 1);
            fixture.Press(Keys.Escape);
            Assert.Null(fixture.Game.Board);

            fixture.Game.SelectedEntry = 0;
            fixture.Press(Keys.Enter);              // Variant: McCooey
            fixture.Press(Keys.Enter);              // Variant: Shafran
            fixture.Press(Keys.Down);
            fixture.Press(Keys.Enter);              // Players: 2
            fixture.Press(Keys.Down);
            fixture.Press(Keys.Enter);              // Difficulty: Medium
            fixture.Press(Keys.Down);
            fixture.Press(Keys.Enter);              // Player 1: Black
            // Up then two Downs shows the cursor moves both ways before it lands on Start Game at
            // entry 4.
            fixture.Press(Keys.Up);
            fixture.Press(Keys.Down);
            fixture.Press(Keys.Down);
            fixture.Press(Keys.Enter);              // Start Game

            board = fixture.Game.Board;
            Assert.NotNull(board);
            Assert.Equal(GameVariant.Shafran, board.Variant);
            Assert.Equal(2, board.numPlayers);
            Assert.Equal(Difficulty.Medium, board.difficulty);
            Assert.Equal(PieceColor.Black, board.player1Color);
        }

        [Theory]
        [InlineData(GameVariant.Glinsky, 91, 18)]
        [InlineData(GameVariant.McCooey, 91, 16)]
        [InlineData(GameVariant.Shafran, 70, 18)]
        public void EachVariantSetsOutItsBoardWithWhiteToMove(GameVariant variant, int tiles, int piecesASide)
        {
            // McCooey has the same 91 tiles as Glinsky but sets out two fewer pieces a side.
            Board board = fixture.Start(variant, 2);

            Assert.Equal(tiles, board.Tiles.Length);
            Assert.Equal(piecesASide, board.Tiles.Count(t => t.Piece != PieceType.None && t.Side == PieceColor.White));
            Assert.Equal(piecesASide, board.Tiles.Count(t => t.Piece != PieceType.None && t.Side == PieceColor.Black));
            Assert.Equal(PieceType.King, board.Tiles[board.WhiteKing].Piece);
            Assert.Equal(PieceType.King, board.Tiles[board.BlackKing].Piece);
            Assert.Equal(PieceColor.White, board.CurrentTurn);
            // A white piece with moves shows that the opening moves are worked out while the board
            // is built, before any input.
            Assert.Contains(board.Tiles, t => t.Piece != PieceType.None && t.Side == PieceColor.White && t.AvailableMoves.Count > 0);
        }

        [Fact]
        public void AtTheEndRestartBeginsAfreshAndQuitReturnsToTheMenu()
        {
            Board board = fixture.Start(GameVariant.McCooey, 2);
            // Setting any one end flag is enough, because the game's end test reads it, so Enter
            // restarts instead of reaching the board.
            board.Stalemate = true;
            fixture.Press(Keys.Enter);

            Board restarted = fixture.Game.Board;
            Assert.NotSame(board, restarted);
            // The left board's sounds are disposed, since leaving unloads the content manager that
            // loaded them.
            Assert.True(board.moveSound.IsDisposed);
            // The menu settings outlive the board, so the restart plays the same variant.
            Assert.Equal(GameVariant.McCooey, restarted.Variant);
            Assert.False(restarted.Stalemate);

            // A fifty-move count of 100 also ends the game, and Back in that state leaves for the
            // menu without starting a new board.
            restarted.FiftyMoveCount = 100;
            fixture.Press(Keys.Back);
            Assert.Null(fixture.Game.Board);
        }

        [Fact]
        public void PauseLeavesTheGameForTheMenu()
        {
            Board board = fixture.Start(GameVariant.Glinsky, 2);
            // Escape in a game that has not ended leaves for the menu and unloads the board's
            // content, as quitting from the end screen does.
            fixture.Press(Keys.Escape);

            Assert.Null(fixture.Game.Board);
            Assert.True(board.moveSound.IsDisposed);
        }
    }
}
