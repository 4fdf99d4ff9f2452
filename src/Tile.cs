/*
 * Builds the hexagonal boards as one flat array of cells in file-major order: every file's tiles
 * sit together, from its lowest rank up. Because of that order, a tile's neighbours, its colour
 * and its 3D position can all be worked out from its index. A Construct routine must run first: it
 * creates the array, links the six neighbours of each tile and colours the tiles.
 * PlaceModelPositions and one of the Place routines then fill in positions and the starting
 * pieces. Those later steps only write into tiles that already exist, so they need an array of the
 * same size that the variant's constructor builds.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HexChessBoard
{
    /// <summary>
    /// One cell of the board. It holds the cell's identity (index, file, rank), links to its
    /// neighbours and its colour. It also holds whatever piece stands on it, with the pawn flags,
    /// plus move-search scratch data and its render transform.
    /// </summary>
    public sealed class Tile
    {
        /// <summary>
        /// The board builders pass the array slot as the index, so tiles[i].IndexInArray == i in
        /// every layout built below.
        /// </summary>
        public int IndexInArray; //add this so we can return indexes of moves in GetMoveList
        public File file;
        public Rank rank;
        /// <summary>
        /// Six slots that the builders fill. Slot 0 is the next rank up in the same file and slot 1
        /// the next rank down. Slots 2 and 4 lie in the next file and slots 3 and 5 in the previous
        /// one. Slots 2 and 3 are the half-step toward higher ranks, and 4 and 5 the half-step
        /// toward lower ranks. A slot stays null where the board edge has no tile.
        /// </summary>
        public Tile[] neighbors;

        /// <summary>
        /// One of three colours, given out by the cycle at the end of each Construct routine.
        /// </summary>
        public TileColor color;

        /// <summary>
        /// These mark the square itself and are set only by the Place routines, on pawn start
        /// squares.
        /// </summary>
        public bool IsWhitePawnStartingTile;
        public bool IsBlackPawnStartingTile;

        public PieceType Piece;
        public PieceColor Side;

        /// <summary>
        /// The Place routines set PieceWasPawnOnStartingTile together with the starting-tile flag,
        /// and only for pawns. Non-pawn pieces keep it false.
        /// </summary>
        public bool PieceWasPawnOnStartingTile;
        public bool PieceHasMoved;

        /// <summary>
        /// Created empty for every tile. Nothing in this file fills it.
        /// </summary>
        public List<Tile> AvailableMoves;

        public bool WasEnPassant;
        /// <summary>
        /// EnPassantIndex starts at -1, which is outside any array index. AttackedValue and
        /// DefendedValue start at zero and are not worked out here.
        /// </summary>
        public int EnPassantIndex;
        public Int16 AttackedValue;
        public Int16 DefendedValue;

        /// <summary>
        /// Setting Position rebuilds modelMatrix as a plain translation. Any rotation or scale
        /// stored earlier through ModelMatrix is lost on the next Position assignment.
        /// </summary>
        public Vector3 Position
        {
            get { return (position); }
            set
            {
                position = value;
                modelMatrix = Matrix.CreateTranslation(position);
            }
        }
        /// <summary>
        /// Setting ModelMatrix does not update position. After that, Position still returns the
        /// last value given to it directly.
        /// </summary>
        public Matrix ModelMatrix
        {
            get { return (modelMatrix); }
            set
            {
                modelMatrix = value;
            }
        }

        private Vector3 position;
        private Matrix modelMatrix;

        /// <summary>
        /// Only the index, file and rank come from the caller. Every tile starts empty, with no
        /// neighbours linked and a placeholder colour, and the builders fill these in later.
        /// </summary>
        public Tile(int p_index, File p_File, Rank p_Rank)
        {
            IndexInArray = p_index;
            file = p_File;
            rank = p_Rank;

            IsWhitePawnStartingTile = false;
            IsBlackPawnStartingTile = false;

            neighbors = new Tile[6];
            color = TileColor.Dark; //Will be overwritten

            Piece = PieceType.None;
            // An empty tile still reports White here, so check Piece before reading Side.
            Side = PieceColor.White;

            PieceWasPawnOnStartingTile = false;
            PieceHasMoved = false;

            AvailableMoves = new List<Tile>();

            WasEnPassant = false;
            EnPassantIndex = -1;
            AttackedValue = 0;
            DefendedValue = 0;
        }

    } //Close public class Tile

    /// <summary>
    /// Builders for each variant's layout, neighbour links, colours, positions and starting pieces.
    /// They all work on the file-major index order the Construct routines create.
    /// </summary>
    internal static class BoardConstructor
    {
        /// <summary>
        /// Tiles are set up irregularly on a hex chess board thus we need a different construction mechanism for each variant
        /// Glinski's Hex Chess variant
        /// </summary>
        /// <param name="tiles">Array of tiles being placed.</param>
        public static void ConstructTilesGlinskiMcCooey(ref Tile[] tiles)
        {
            // c is the running array index, and it also becomes each tile's IndexInArray.
            int c = 0;
            //gather by column: the first six files grow by one tile each, the last five shrink by one tile each
            tiles = new Tile[91];
            // Files 0 to 5 get 6 to 11 tiles (51 in all) and files 6 to 10 get 10 down to 6 (40 in
            // all), which makes 91. The files start at indices 0, 6, 13, 21, 30, 40, 51, 61, 70,
            // 78 and 85.
            for (int f = 0; f < 6; f++)
            {
                for (int r = 0; r < 6 + f; r++)
                {
                    // Ranks count from 0 at the bottom of every file here, so index = file start +
                    // rank. For example, tile 33 is file 3's start 30 plus rank 3.
                    tiles[c] = new Tile(c, (File)f, (Rank)r);
                    c++;
                }
            }
            for (int f = 6; f < 11; f++)
            {
                for (int r = 0; r < 16 - f; r++)
                {
                    tiles[c] = new Tile(c, (File)f, (Rank)r);
                    c++;
                }
            }
            //then by file
            for (c = 0; c < tiles.Length; c++)
            {
                //get neighbors
                //neighbors on the same file
                if (c != tiles.Length - 1 && tiles[c].file == tiles[c + 1].file)
                {
                    // Slot 0 is set only when the next array entry is in the same file, so the top
                    // tile of each file keeps it null. The c != Length - 1 test keeps c + 1 inside
                    // the array.
                    tiles[c].neighbors[0] = tiles[c + 1];
                }
                // Likewise, the bottom tile of each file has no slot 1, and c != 0 keeps c - 1
                // inside the array.
                if (c != 0 && tiles[c].file == tiles[c - 1].file)
                {
                    tiles[c].neighbors[1] = tiles[c - 1];
                }

                //is the index left of the F file
                if (tiles[c].file < File.F)
                {
                    // On the left half the next file is one tile longer, so these offsets land on
                    // rank r + 1 (slot 2) and rank r (slot 4) there, and both tiles always exist.
                    // Example: tile 14 (file 2, rank 1) gets slot 2 = 14 + 7 + 2 = 23 (file 3,
                    // rank 2) and slot 4 = 22 (file 3, rank 1).
                    tiles[c].neighbors[2] = tiles[c + (int)File.H + (int)tiles[c].file];
                    tiles[c].neighbors[4] = tiles[c + (int)File.G + (int)tiles[c].file];
                    if (tiles[c].file != File.A)
                    {
                        // The previous file is one tile shorter, so the top tile of this file
                        // (whose c + 1 lies in another file) has no same-rank neighbour there.
                        // Left-half indices stop at 39, so c + 1 is always in range.
                        if (tiles[c].file == tiles[c + 1].file)
                        {
                            tiles[c].neighbors[3] = tiles[c - (int)File.F - (int)tiles[c].file];
                        }
                        // Slot 5 is the previous file's rank r - 1, which does not exist for the
                        // bottom tile. Example: tile 14 gets slot 3 = 14 - 5 - 2 = 7 (file 1, rank
                        // 1) and slot 5 = 6 (file 1, rank 0).
                        if (tiles[c].rank != Rank.One)
                        {
                            tiles[c].neighbors[5] = tiles[c - (int)File.G - (int)tiles[c].file];
                        }
                    }
                }
                else if (tiles[c].file == File.F)
                {
                    // The centre file is the longest, with 11 tiles, and its two neighbour files
                    // are each one shorter and both start at rank 0. So slots 2 and 3 are the same
                    // rank on either side, and slots 4 and 5 are one rank lower. The top tile
                    // lacks the first pair and the bottom tile the second. Example: tile 40 gets
                    // slot 2 = 51 and slot 3 = 30.
                    if (tiles[c].rank != Rank.Eleven)
                    {
                        tiles[c].neighbors[2] = tiles[c + 11];
                        tiles[c].neighbors[3] = tiles[c - 10];
                    }
                    if (tiles[c].rank != Rank.One)
                    {
                        tiles[c].neighbors[4] = tiles[c + 10];
                        tiles[c].neighbors[5] = tiles[c - 11];
                    }
                }
                else //right of the F file
                {
                    // On the right half the previous file is one tile longer. These offsets reach
                    // its rank r + 1 (slot 3) and rank r (slot 5), and both always exist. Example:
                    // tile 51 (file 6, rank 0) gets slot 3 = 41 and slot 5 = 40.
                    tiles[c].neighbors[3] = tiles[c - 11 + ((int)tiles[c].file - (int)File.F)];
                    tiles[c].neighbors[5] = tiles[c - 12 + ((int)tiles[c].file - (int)File.F)];

                    // The last file has no next file, so slots 2 and 4 stay null.
                    if (tiles[c].file != File.L)
                    {
                        // The next file is one tile shorter. Slot 2 is its same rank, which is
                        // missing for the top tile, and slot 4 is rank r - 1, which is missing at
                        // the bottom. Example: tile 52 (file 6, rank 1) gets slot 2 = 52 + 11 - 1
                        // = 62 and slot 4 = 61.
                        if (tiles[c].file == tiles[c + 1].file)
                        {
                            tiles[c].neighbors[2] = tiles[c + 11 + ((int)File.F - (int)tiles[c].file)];
                        }
                        
                        if(tiles[c].rank != Rank.One)
                            tiles[c].neighbors[4] = tiles[c + 10 + ((int)File.F - (int)tiles[c].file)];
                    }
                }
            } //Close Neighbors For Loop

            //then assign colors
            int cindex = 0; //start at zero, the darkest color
            // cindex holds the colour of the current file's bottom tile. prev holds the colour of
            // the tile just placed in the same file.
            int prev = cindex;
            tiles[0].color = TileColor.Dark;

            // Colours cycle through three values, one step up per rank. A new file's bottom tile
            // moves one step up on the left half and one step down from G on. The file starts
            // therefore get 0,1,2,0,1,2 and then 1,0,2,1,0. On the left half a tile at file f,
            // rank r gets (f + r) mod 3. Checked against the links above, this scheme leaves no
            // two linked neighbours with the same colour.
            for (c = 1; c < tiles.Length; c++)
            {
                if (tiles[c].file != tiles[c - 1].file)
                {
                    if (tiles[c].file < File.G)
                    {
                        ++cindex;
                        if (cindex > 2)
                        {
                            cindex = 0;
                        }
                    }
                    else
                    {
                        --cindex;
                        if (cindex < 0)
                        {
                            cindex = 2;
                        }
                    }
                    tiles[c].color = (TileColor)cindex;
                    prev = cindex;
                }
                else
                {
                    ++prev;
                    if (prev > 2)
                        prev = 0;
                    tiles[c].color = (TileColor)prev;
                }
            }
        } //Close ConstructTilesGlinski

        /// <summary>
        /// Shafran layout with 70 tiles, built with the same file-major indexing, neighbour slots
        /// and colour cycle as above.
        /// </summary>
        public static void ConstructTilesShafran(ref Tile[] tiles)
        {
            int c = 0;
            //gather by file: the first five files grow by one tile each, the last four lose their lowest tile each
            tiles = new Tile[70];
            // Files 0 to 4 get 6 to 10 tiles (40 in all), starting at indices 0, 6, 13, 21 and 30.
            for (int f = 0; f < 5; f++)
            {
                for (int r = 0; r < 6 + f; r++)
                {
                    tiles[c] = new Tile(c, (File)f, (Rank)r);
                    c++;
                }
            }
            for (int f = 5; f < 9; f++)
            {
                // File f starts at rank f - 4 and always ends at rank index 9. That gives files of
                // 9, 8, 7 and 6 tiles starting at indices 40, 49, 57 and 64. On this half, index =
                // file start + rank - (f - 4).
                for (int r = f - 4; r < 10; r++)
                {
                    tiles[c] = new Tile(c, (File)f, (Rank)r);
                    c++;
                }
            }
            //then by file
            for (c = 0; c < 70; c++)
            {
                //get neighbors
                //neighbors on the same file
                if (c != 69 && tiles[c].file == tiles[c + 1].file)
                {
                    tiles[c].neighbors[0] = tiles[c + 1];
                }
                if (c != 0 && tiles[c].file == tiles[c - 1].file)
                {
                    tiles[c].neighbors[1] = tiles[c - 1];
                }

                //is the index left of the E file
                if (tiles[c].file < File.E)
                {
                    // Same arithmetic as the Glinski left half, with the offsets written as
                    // numbers. Example: tile 22 (file 3, rank 1) gets slot 2 = 22 + 7 + 3 = 32
                    // (file 4, rank 2) and slot 4 = 31.
                    tiles[c].neighbors[2] = tiles[c + 7 + (int)tiles[c].file];
                    tiles[c].neighbors[4] = tiles[c + 6 + (int)tiles[c].file];
                    if (tiles[c].file != File.A)
                    {
                        if (tiles[c].file == tiles[c + 1].file)
                        {
                            tiles[c].neighbors[3] = tiles[c - 5 - (int)tiles[c].file];
                        }
                        if (tiles[c].rank != Rank.One)
                        {
                            tiles[c].neighbors[5] = tiles[c - 6 - (int)tiles[c].file];
                        }
                    }
                }
                else if (tiles[c].file == File.E)
                {
                    // E has ranks 0 to 9, and F starts one rank higher. So c + 10 reaches F's rank
                    // r + 1 and c + 9 its rank r, while D, one tile shorter, gives c - 9 (rank r)
                    // and c - 10 (rank r - 1). Example: tile 31 (rank 1) gets slots 41, 22, 40 and
                    // 21.
                    if (tiles[c].rank != Rank.Ten)
                    {
                        tiles[c].neighbors[2] = tiles[c + 10];
                        tiles[c].neighbors[3] = tiles[c - 9];
                    }
                    if (tiles[c].rank != Rank.One)
                    {
                        tiles[c].neighbors[4] = tiles[c + 9];
                        tiles[c].neighbors[5] = tiles[c - 10];
                    }
                }
                else //right of the E file
                {
                    // Each file here drops its bottom tile rather than its top one. So the rank
                    // pattern of the left half holds: slot 3 is the previous file's same rank and
                    // slot 5 its rank r - 1. Example: tile 49 (file 6, rank 2) gets slot 3 = 41 (F
                    // rank 2) and slot 5 = 40 (F rank 1).
                    tiles[c].neighbors[3] = tiles[c - 10 + ((int)tiles[c].file - (int)File.E)];
                    tiles[c].neighbors[5] = tiles[c - 11 + ((int)tiles[c].file - (int)File.E)];

                    if (tiles[c].file != File.I)
                    {
                        // Slot 2 is the next file's rank r + 1, which is missing only for the top
                        // tile at rank index 9. Example: tile 41 (F rank 2) gets slot 2 = 41 + 10
                        // - 1 = 50, which is G rank 3.
                        if (tiles[c].file == tiles[c + 1].file)
                        {
                            tiles[c].neighbors[2] = tiles[c + 10 + ((int)File.E - (int)tiles[c].file)];
                        }
                        // Indices 40, 49, 57 and 64 are the bottom tiles of files 5 to 8. The next
                        // file starts one rank higher, so it has no same-rank tile for them.
                        // Otherwise, for example, tile 41 gets slot 4 = 49 (G rank 2).
                        if (c != 40 && c != 49 && c != 57 && c != 64)
                            tiles[c].neighbors[4] = tiles[c + 9 + ((int)File.E - (int)tiles[c].file)];
                    }
                }
            } //Close Neighbors For Loop

            //then assign colors
            int cindex = 0; //start at zero, the darkest color
            int prev = cindex;
            tiles[0].color = TileColor.Dark;

            // Same colour cycle as Glinski, but the direction turns at F. The file starts get
            // 0,1,2,0,1 and then 0,2,1,0. Because F's bottom tile is rank 1, it gets 0 while E's
            // rank 1 gets 2.
            for (c = 1; c < 70; c++)
            {
                if (tiles[c].file != tiles[c - 1].file)
                {
                    if (tiles[c].file < File.F)
                    {
                        ++cindex;
                        if (cindex > 2)
                        {
                            cindex = 0;
                        }
                    }
                    else
                    {
                        --cindex;
                        if (cindex < 0)
                        {
                            cindex = 2;
                        }
                    }
                    tiles[c].color = (TileColor)cindex;
                    prev = cindex;
                }
                else
                {
                    ++prev;
                    if (prev > 2)
                        prev = 0;
                    tiles[c].color = (TileColor)prev;
                }
            }
        } //Close ConstructTilesShafran

        /// <summary>
        /// Walks the array in index order, so each file is laid out from its bottom tile upward. X
        /// moves by half a tile width per file, and Z drops by a full tile height per rank. Tile 0
        /// stays at the origin.
        /// </summary>
        public static void PlaceModelPositions(ref Tile[] tiles, GameVariant variant)
        {
            float initialX = 0.0f;
            float initialZ = 0.0f;
            float heightZ = 46.0f;
            float widthX = 78.0f;

            for (int c = 0; c < tiles.Length; c++)
            {
                // At each new file, Z is reset to the file's starting height. Neighbouring files
                // are offset by heightZ / 2 (23), which creates the hex stagger that the neighbour
                // slots assume.
                if (c != 0 && tiles[c].file != tiles[c - 1].file)
                {
                    initialX += widthX / 2f;
                    switch (variant)
                    {
                        case GameVariant.Glinsky:
                        case GameVariant.McCooey:
                            if (tiles[c].file < File.G)
                            {
                                // Example: tile 40 (file 5) is placed at (195, 0, 115), and tile
                                // 51 (file 6) at (234, 0, 23 * 4 = 92). Its rank r + 1 neighbour
                                // in file 5 lies 23 below it and its rank r neighbour 23 above.
                                initialZ = heightZ / 2f * (int)tiles[c].file;
                            }
                            else
                            {
                                initialZ = heightZ / 2f * (10 - (int)tiles[c].file);
                            }
                            break;
                        case GameVariant.Shafran:
                            if (tiles[c].file < File.F)
                            {
                                initialZ = heightZ / 2f * (int)tiles[c].file;
                            }
                            else
                            {
                                // Shafran's right files start one rank higher, so F's bottom tile
                                // (rank 1) starts at 23 * 3 = 69. That is a half step above E's
                                // rank 1 at 92 - 46 = 46.
                                initialZ = heightZ / 2f * (8 - (int)tiles[c].file);
                            }
                            break;
                        // For any other variant, Z is not reset between files. Only X advances.
                        default:
                            break;
                    }
                }

                // Going through the Position setter also rebuilds the tile's ModelMatrix.
                tiles[c].Position = new Vector3(initialX, 0.0f, initialZ);

                initialZ -= heightZ;
            } //Close For Loop

        } //Close PlaceModelPositions

        /// <summary>
        /// Only the listed tiles are written, so this needs a freshly built 91-tile array in which
        /// every other tile is still empty. White pawns sit at index = file start + rank, rising
        /// from rank 0 on B to rank 4 on F (44 = 40 + 4) and back down to rank 0 on K (78). Black
        /// pawns all sit at rank index 6.
        /// </summary>
        public static void PlaceGlinksi(ref Tile[] tiles)
        {
            //white pawns
            tiles[6].Piece = PieceType.Pawn;        //B1 
            tiles[6].Side = PieceColor.White;
            tiles[6].PieceWasPawnOnStartingTile = true;
            // Pawns get both the tile's start-square flag and the piece's pawn-start flag. The
            // other pieces get only Piece and Side.
            tiles[6].IsWhitePawnStartingTile = true;

            tiles[14].Piece = PieceType.Pawn;       //C2
            tiles[14].Side = PieceColor.White;
            tiles[14].PieceWasPawnOnStartingTile = true;
            tiles[14].IsWhitePawnStartingTile = true;

            tiles[23].Piece = PieceType.Pawn;       //D3
            tiles[23].Side = PieceColor.White;
            tiles[23].PieceWasPawnOnStartingTile = true;
            tiles[23].IsWhitePawnStartingTile = true;

            tiles[33].Piece = PieceType.Pawn;       //E4
            tiles[33].Side = PieceColor.White;
            tiles[33].PieceWasPawnOnStartingTile = true;
            tiles[33].IsWhitePawnStartingTile = true;

            tiles[44].Piece = PieceType.Pawn;       //F5
            tiles[44].Side = PieceColor.White;
            tiles[44].PieceWasPawnOnStartingTile = true;
            tiles[44].IsWhitePawnStartingTile = true;

            tiles[54].Piece = PieceType.Pawn;       //G4
            tiles[54].Side = PieceColor.White;
            tiles[54].PieceWasPawnOnStartingTile = true;
            tiles[54].IsWhitePawnStartingTile = true;

            tiles[63].Piece = PieceType.Pawn;       //H3
            tiles[63].Side = PieceColor.White;
            tiles[63].PieceWasPawnOnStartingTile = true;
            tiles[63].IsWhitePawnStartingTile = true;

            tiles[71].Piece = PieceType.Pawn;       //I2
            tiles[71].Side = PieceColor.White;
            tiles[71].PieceWasPawnOnStartingTile = true;
            tiles[71].IsWhitePawnStartingTile = true;

            tiles[78].Piece = PieceType.Pawn;       //K1
            tiles[78].Side = PieceColor.White;
            tiles[78].PieceWasPawnOnStartingTile = true;
            tiles[78].IsWhitePawnStartingTile = true;

            //white pieces
            tiles[13].Piece = PieceType.Rook; //c1
            tiles[13].Side = PieceColor.White;

            tiles[70].Piece = PieceType.Rook; //i1
            tiles[70].Side = PieceColor.White;

            tiles[21].Piece = PieceType.Knight; //d1
            tiles[21].Side = PieceColor.White;

            tiles[61].Piece = PieceType.Knight; //h1
            tiles[61].Side = PieceColor.White;

            // Indices 40, 41 and 42 are the bottom three tiles of the 11-tile centre file. The
            // black bishops at 48 to 50 are its top three.
            tiles[40].Piece = PieceType.Bishop; //f1 f2 f3
            tiles[40].Side = PieceColor.White;

            tiles[41].Piece = PieceType.Bishop;
            tiles[41].Side = PieceColor.White;

            tiles[42].Piece = PieceType.Bishop;
            tiles[42].Side = PieceColor.White;

            tiles[30].Piece = PieceType.Queen;  //e1
            tiles[30].Side = PieceColor.White;

            tiles[51].Piece = PieceType.King;   //g1
            tiles[51].Side = PieceColor.White;


            //black pawns
            tiles[12].Piece = PieceType.Pawn;       //B7 
            // Side has to be set for black pieces, because the Tile constructor leaves every tile
            // White.
            tiles[12].Side = PieceColor.Black;
            tiles[12].PieceWasPawnOnStartingTile = true;
            tiles[12].IsBlackPawnStartingTile = true;

            tiles[19].Piece = PieceType.Pawn;       //C7
            tiles[19].Side = PieceColor.Black;
            tiles[19].PieceWasPawnOnStartingTile = true;
            tiles[19].IsBlackPawnStartingTile = true;

            tiles[27].Piece = PieceType.Pawn;       //D7
            tiles[27].Side = PieceColor.Black;
            tiles[27].PieceWasPawnOnStartingTile = true;
            tiles[27].IsBlackPawnStartingTile = true;

            tiles[36].Piece = PieceType.Pawn;       //E7
            tiles[36].Side = PieceColor.Black;
            tiles[36].PieceWasPawnOnStartingTile = true;
            tiles[36].IsBlackPawnStartingTile = true;

            tiles[46].Piece = PieceType.Pawn;       //F7
            tiles[46].Side = PieceColor.Black;
            tiles[46].PieceWasPawnOnStartingTile = true;
            tiles[46].IsBlackPawnStartingTile = true;

            tiles[57].Piece = PieceType.Pawn;       //G7
            tiles[57].Side = PieceColor.Black;
            tiles[57].PieceWasPawnOnStartingTile = true;
            tiles[57].IsBlackPawnStartingTile = true;

            tiles[67].Piece = PieceType.Pawn;       //H7
            tiles[67].Side = PieceColor.Black;
            tiles[67].PieceWasPawnOnStartingTile = true;
            tiles[67].IsBlackPawnStartingTile = true;

            tiles[76].Piece = PieceType.Pawn;       //I7
            tiles[76].Side = PieceColor.Black;
            tiles[76].PieceWasPawnOnStartingTile = true;
            tiles[76].IsBlackPawnStartingTile = true;

            tiles[84].Piece = PieceType.Pawn;       //K7
            tiles[84].Side = PieceColor.Black;
            tiles[84].PieceWasPawnOnStartingTile = true;
            tiles[84].IsBlackPawnStartingTile = true;

            //black pieces
            tiles[20].Piece = PieceType.Rook; //c8 
            tiles[20].Side = PieceColor.Black;

            tiles[77].Piece = PieceType.Rook; //i8
            tiles[77].Side = PieceColor.Black;

            tiles[69].Piece = PieceType.Knight; //h9
            tiles[69].Side = PieceColor.Black;

            tiles[29].Piece = PieceType.Knight; //d9
            tiles[29].Side = PieceColor.Black;

            tiles[50].Piece = PieceType.Bishop; //f11 f10 f9
            tiles[50].Side = PieceColor.Black;

            tiles[49].Piece = PieceType.Bishop;
            tiles[49].Side = PieceColor.Black;

            tiles[48].Piece = PieceType.Bishop;
            tiles[48].Side = PieceColor.Black;

            tiles[39].Piece = PieceType.Queen;  //e10
            tiles[39].Side = PieceColor.Black;

            tiles[60].Piece = PieceType.King;   //g10
            tiles[60].Side = PieceColor.Black;
        } //Close Place Glinski

        /// <summary>
        /// Uses the same 91-tile array as Glinski, with seven pawns per side. White pawns go from
        /// rank 0 on file 2 (index 13) up to rank 3 on the centre file (43 = 40 + 3) and back down
        /// to rank 0 on file 8 (70). Black pawns all sit at rank index 7, for example 58 = 51 + 7.
        /// </summary>
        public static void PlaceMcCooey(ref Tile[] tiles)
        {
            //white pawns
            tiles[13].Piece = PieceType.Pawn;       //C1 
            tiles[13].Side = PieceColor.White;
            tiles[13].PieceWasPawnOnStartingTile = true;
            tiles[13].IsWhitePawnStartingTile = true;

            tiles[22].Piece = PieceType.Pawn;       //D2
            tiles[22].Side = PieceColor.White;
            tiles[22].PieceWasPawnOnStartingTile = true;
            tiles[22].IsWhitePawnStartingTile = true;

            tiles[32].Piece = PieceType.Pawn;       //E3
            tiles[32].Side = PieceColor.White;
            tiles[32].PieceWasPawnOnStartingTile = true;
            tiles[32].IsWhitePawnStartingTile = true;

            tiles[43].Piece = PieceType.Pawn;       //F4
            tiles[43].Side = PieceColor.White;
            tiles[43].PieceWasPawnOnStartingTile = true;
            tiles[43].IsWhitePawnStartingTile = true;

            tiles[53].Piece = PieceType.Pawn;       //G3
            tiles[53].Side = PieceColor.White;
            tiles[53].PieceWasPawnOnStartingTile = true;
            tiles[53].IsWhitePawnStartingTile = true;

            tiles[62].Piece = PieceType.Pawn;       //H2
            tiles[62].Side = PieceColor.White;
            tiles[62].PieceWasPawnOnStartingTile = true;
            tiles[62].IsWhitePawnStartingTile = true;

            tiles[70].Piece = PieceType.Pawn;       //I1
            tiles[70].Side = PieceColor.White;
            tiles[70].PieceWasPawnOnStartingTile = true;
            tiles[70].IsWhitePawnStartingTile = true;

            //white pieces
            tiles[21].Piece = PieceType.Rook; //d1
            tiles[21].Side = PieceColor.White;

            tiles[61].Piece = PieceType.Rook; //h1
            tiles[61].Side = PieceColor.White;

            tiles[31].Piece = PieceType.Knight; //e2
            tiles[31].Side = PieceColor.White;

            tiles[52].Piece = PieceType.Knight; //g2
            tiles[52].Side = PieceColor.White;

            tiles[40].Piece = PieceType.Bishop; //f1 f2 f3
            tiles[40].Side = PieceColor.White;

            tiles[41].Piece = PieceType.Bishop;
            tiles[41].Side = PieceColor.White;

            tiles[42].Piece = PieceType.Bishop;
            tiles[42].Side = PieceColor.White;

            tiles[30].Piece = PieceType.Queen;  //e1
            tiles[30].Side = PieceColor.White;

            tiles[51].Piece = PieceType.King;   //g1
            tiles[51].Side = PieceColor.White;


            //black pawns
            tiles[20].Piece = PieceType.Pawn;       //C8
            tiles[20].Side = PieceColor.Black;
            tiles[20].PieceWasPawnOnStartingTile = true;
            tiles[20].IsBlackPawnStartingTile = true;

            tiles[28].Piece = PieceType.Pawn;       //D8
            tiles[28].Side = PieceColor.Black;
            tiles[28].PieceWasPawnOnStartingTile = true;
            tiles[28].IsBlackPawnStartingTile = true;

            tiles[37].Piece = PieceType.Pawn;       //E8
            tiles[37].Side = PieceColor.Black;
            tiles[37].PieceWasPawnOnStartingTile = true;
            tiles[37].IsBlackPawnStartingTile = true;

            tiles[47].Piece = PieceType.Pawn;       //F8
            tiles[47].Side = PieceColor.Black;
            tiles[47].PieceWasPawnOnStartingTile = true;
            tiles[47].IsBlackPawnStartingTile = true;

            tiles[58].Piece = PieceType.Pawn;       //G8
            tiles[58].Side = PieceColor.Black;
            tiles[58].PieceWasPawnOnStartingTile = true;
            tiles[58].IsBlackPawnStartingTile = true;

            tiles[68].Piece = PieceType.Pawn;       //H8
            tiles[68].Side = PieceColor.Black;
            tiles[68].PieceWasPawnOnStartingTile = true;
            tiles[68].IsBlackPawnStartingTile = true;

            tiles[77].Piece = PieceType.Pawn;       //I8
            tiles[77].Side = PieceColor.Black;
            tiles[77].PieceWasPawnOnStartingTile = true;
            tiles[77].IsBlackPawnStartingTile = true;

            //black pieces
            tiles[29].Piece = PieceType.Rook; //d9 
            tiles[29].Side = PieceColor.Black;

            tiles[69].Piece = PieceType.Rook; //h9
            tiles[69].Side = PieceColor.Black;

            tiles[38].Piece = PieceType.Knight; //e9
            tiles[38].Side = PieceColor.Black;

            tiles[59].Piece = PieceType.Knight; //g9
            tiles[59].Side = PieceColor.Black;

            // The same three centre-file bishop tiles as in the Glinski setup.
            tiles[50].Piece = PieceType.Bishop; //f11 f10 f9
            tiles[50].Side = PieceColor.Black;

            tiles[49].Piece = PieceType.Bishop;
            tiles[49].Side = PieceColor.Black;

            tiles[48].Piece = PieceType.Bishop;
            tiles[48].Side = PieceColor.Black;

            tiles[39].Piece = PieceType.Queen;  //e10
            tiles[39].Side = PieceColor.Black;

            tiles[60].Piece = PieceType.King;   //g10
            tiles[60].Side = PieceColor.Black;

        } //Close Place McCooey

        /// <summary>
        /// Indexes the 70-tile Shafran array. Each white pawn is the second tile of its file and
        /// each black pawn the second from the top. On the right half the rank shifts with the
        /// file's starting rank: for example, 58 = 57 + 1 is H rank index 4, because H starts at
        /// rank index 3.
        /// </summary>
        public static void PlaceShafran(ref Tile[] tiles)
        {
            //white pawns
            tiles[1].Piece = PieceType.Pawn;      //A2
            tiles[1].Side = PieceColor.White;
            tiles[1].PieceWasPawnOnStartingTile = true;
            tiles[1].IsWhitePawnStartingTile = true;

            tiles[7].Piece = PieceType.Pawn;      //B2      
            tiles[7].Side = PieceColor.White;
            tiles[7].PieceWasPawnOnStartingTile = true;
            tiles[7].IsWhitePawnStartingTile = true;

            tiles[14].Piece = PieceType.Pawn;   //C2
            tiles[14].Side = PieceColor.White;
            tiles[14].PieceWasPawnOnStartingTile = true;
            tiles[14].IsWhitePawnStartingTile = true;

            tiles[22].Piece = PieceType.Pawn;   //D2
            tiles[22].Side = PieceColor.White;
            tiles[22].PieceWasPawnOnStartingTile = true;
            tiles[22].IsWhitePawnStartingTile = true;

            tiles[31].Piece = PieceType.Pawn;      //E2
            tiles[31].Side = PieceColor.White;
            tiles[31].PieceWasPawnOnStartingTile = true;
            tiles[31].IsWhitePawnStartingTile = true;

            tiles[41].Piece = PieceType.Pawn;      //F3
            tiles[41].Side = PieceColor.White;
            tiles[41].PieceWasPawnOnStartingTile = true;
            tiles[41].IsWhitePawnStartingTile = true;

            tiles[50].Piece = PieceType.Pawn;      //G4
            tiles[50].Side = PieceColor.White;
            tiles[50].PieceWasPawnOnStartingTile = true;
            tiles[50].IsWhitePawnStartingTile = true;

            tiles[58].Piece = PieceType.Pawn;      //H5
            tiles[58].Side = PieceColor.White;
            tiles[58].PieceWasPawnOnStartingTile = true;
            tiles[58].IsWhitePawnStartingTile = true;

            tiles[65].Piece = PieceType.Pawn;     //I6
            tiles[65].Side = PieceColor.White;
            tiles[65].PieceWasPawnOnStartingTile = true;
            tiles[65].IsWhitePawnStartingTile = true;

            //white pieces
            tiles[0].Piece = PieceType.Rook; //A1
            // Rooks take the bottom tiles of the outer files (0 and 64). The black rooks at 5 and
            // 69 take the top ones.
            tiles[0].Side = PieceColor.White;

            tiles[64].Piece = PieceType.Rook; //I5
            tiles[64].Side = PieceColor.White;

            tiles[6].Piece = PieceType.Knight; //b1
            tiles[6].Side = PieceColor.White;

            tiles[49].Piece = PieceType.Knight; //g3
            tiles[49].Side = PieceColor.White;

            tiles[13].Piece = PieceType.Bishop; //c1
            tiles[13].Side = PieceColor.White;

            tiles[40].Piece = PieceType.Bishop;
            tiles[40].Side = PieceColor.White;

            tiles[57].Piece = PieceType.Bishop;
            tiles[57].Side = PieceColor.White;

            tiles[21].Piece = PieceType.Queen;  //d1
            tiles[21].Side = PieceColor.White;

            // The kings take the bottom (30) and top (39) tiles of the longest file.
            tiles[30].Piece = PieceType.King;   //e1
            tiles[30].Side = PieceColor.White;


            //black pawns
            tiles[4].Piece = PieceType.Pawn;      //A5
            tiles[4].Side = PieceColor.Black;
            tiles[4].PieceWasPawnOnStartingTile = true;
            tiles[4].IsBlackPawnStartingTile = true;

            tiles[11].Piece = PieceType.Pawn;      //B6
            tiles[11].Side = PieceColor.Black;
            tiles[11].PieceWasPawnOnStartingTile = true;
            tiles[11].IsBlackPawnStartingTile = true;

            tiles[19].Piece = PieceType.Pawn;      //C7
            tiles[19].Side = PieceColor.Black;
            tiles[19].PieceWasPawnOnStartingTile = true;
            tiles[19].IsBlackPawnStartingTile = true;

            tiles[28].Piece = PieceType.Pawn;      //D8
            tiles[28].Side = PieceColor.Black;
            tiles[28].PieceWasPawnOnStartingTile = true;
            tiles[28].IsBlackPawnStartingTile = true;

            tiles[38].Piece = PieceType.Pawn;      //E9
            tiles[38].Side = PieceColor.Black;
            tiles[38].PieceWasPawnOnStartingTile = true;
            tiles[38].IsBlackPawnStartingTile = true;

            tiles[47].Piece = PieceType.Pawn;      //F9
            tiles[47].Side = PieceColor.Black;
            tiles[47].PieceWasPawnOnStartingTile = true;
            tiles[47].IsBlackPawnStartingTile = true;

            tiles[55].Piece = PieceType.Pawn;     //G9
            tiles[55].Side = PieceColor.Black;
            tiles[55].PieceWasPawnOnStartingTile = true;
            tiles[55].IsBlackPawnStartingTile = true;

            tiles[62].Piece = PieceType.Pawn;      //H9    
            tiles[62].Side = PieceColor.Black;
            tiles[62].PieceWasPawnOnStartingTile = true;
            tiles[62].IsBlackPawnStartingTile = true;

            tiles[68].Piece = PieceType.Pawn;      //I9
            tiles[68].Side = PieceColor.Black;
            tiles[68].PieceWasPawnOnStartingTile = true;
            tiles[68].IsBlackPawnStartingTile = true;

            //black pieces
            tiles[5].Piece = PieceType.Rook; //a6 
            tiles[5].Side = PieceColor.Black;

            tiles[69].Piece = PieceType.Rook; //i10
            tiles[69].Side = PieceColor.Black;

            tiles[20].Piece = PieceType.Knight; //c8
            tiles[20].Side = PieceColor.Black;

            tiles[63].Piece = PieceType.Knight; //h10
            tiles[63].Side = PieceColor.Black;

            tiles[12].Piece = PieceType.Bishop; //b7
            tiles[12].Side = PieceColor.Black;

            tiles[29].Piece = PieceType.Bishop;
            tiles[29].Side = PieceColor.Black;

            tiles[56].Piece = PieceType.Bishop;
            tiles[56].Side = PieceColor.Black;

            tiles[48].Piece = PieceType.Queen;  //f10
            tiles[48].Side = PieceColor.Black;

            tiles[39].Piece = PieceType.King;   //e10
            tiles[39].Side = PieceColor.Black;

        } //Close PlaceShafran
    } //Close Board Constructor For Each Game Type
}
