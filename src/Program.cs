using System;

namespace HexChessBoard
{
    /// <summary>
    /// The program's start: runs the game until its window closes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (HexChessGame game = new HexChessGame())
            {
                game.Run();
            }
        }
    }
}
