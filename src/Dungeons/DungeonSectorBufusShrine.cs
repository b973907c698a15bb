/*
 * Defines a fixed 25-floor layout for one dungeon and passes it to DungeonSectorBase as four
 * sectors of five mini-sectors each, all tagged ScanStatus.Dungeon.SYOKU. The mini-sectors cover
 * floors 1 through 25 in order with no gaps or overlaps, so any floor in that range falls in
 * exactly one mini-sector. The class adds no behaviour of its own; everything beyond the table
 * comes from the base class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.Utils;

namespace MyTestOpenCV3.Dungeons
{
    public class DungeonSectorBufusShrine : DungeonSectorBase
    {
        /// <summary>
        /// Highest floor number in the table; the last mini-sector, the one labelled 25F～クリアまで,
        /// ends at this value.
        /// </summary>
        public static readonly int FLOOR_COUNT = 25;
        /// <summary>
        /// One (floor, label) pair per floor with empty labels, built from 1 upward: index 0 holds
        /// (1, "") and index 24 holds (25, "").
        /// </summary>
        public static readonly (int, string)[] FLOOR_NOS = Enumerable.Range(1, FLOOR_COUNT).Select(i => (i, "")).ToArray();

        /// <summary>
        /// Sectors are listed in floor order. Single-floor mini-sectors are mixed with two-floor
        /// ones such as 5～6F, 10～11F, 12～13F, 17～18F and 19～20F, yet every entry keeps Size 1, so
        /// Size does not follow the number of floors a mini-sector spans.
        /// </summary>
        public DungeonSectorBufusShrine() : base(new List<Sector> {
            new Sector(ScanStatus.Dungeon.SYOKU, "1F～6F", new List<MiniSector>() {
                new MiniSector() { Name = "1F",    FloorNumberFrom = 1,  FloorNumberTo = 1,  Size = 1 },
                new MiniSector() { Name = "2F",    FloorNumberFrom = 2,  FloorNumberTo = 2,  Size = 1 },
                new MiniSector() { Name = "3F",    FloorNumberFrom = 3,  FloorNumberTo = 3,  Size = 1 },
                new MiniSector() { Name = "4F",    FloorNumberFrom = 4,  FloorNumberTo = 4,  Size = 1 },
                new MiniSector() { Name = "5～6F", FloorNumberFrom = 5,  FloorNumberTo = 6,  Size = 1 },
            }),
            new Sector(ScanStatus.Dungeon.SYOKU, "7F～13F", new List<MiniSector>() {
                new MiniSector() { Name = "7F",     FloorNumberFrom = 7,  FloorNumberTo = 7,   Size = 1 },
                new MiniSector() { Name = "8F",     FloorNumberFrom = 8,  FloorNumberTo = 8,   Size = 1 },
                new MiniSector() { Name = "9F",     FloorNumberFrom = 9,  FloorNumberTo = 9,   Size = 1 },
                new MiniSector() { Name = "10～11F",FloorNumberFrom = 10, FloorNumberTo = 11,  Size = 1 },
                new MiniSector() { Name = "12～13F",FloorNumberFrom = 12, FloorNumberTo = 13,  Size = 1 },
            }),
            new Sector(ScanStatus.Dungeon.SYOKU, "14F～20F", new List<MiniSector>() {
                new MiniSector() { Name = "14F",    FloorNumberFrom = 14,  FloorNumberTo = 14,   Size = 1 },
                new MiniSector() { Name = "15F",    FloorNumberFrom = 15,  FloorNumberTo = 15,   Size = 1 },
                new MiniSector() { Name = "16F",    FloorNumberFrom = 16,  FloorNumberTo = 16,   Size = 1 },
                new MiniSector() { Name = "17～18F",FloorNumberFrom = 17,  FloorNumberTo = 18,   Size = 1 },
                new MiniSector() { Name = "19～20F",FloorNumberFrom = 19,  FloorNumberTo = 20,   Size = 1 },
            }),
            new Sector(ScanStatus.Dungeon.SYOKU, "21F～25F以降クリアまで", new List<MiniSector>() {
                new MiniSector() { Name = "21F",    FloorNumberFrom = 21,  FloorNumberTo = 21,   Size = 1 },
                new MiniSector() { Name = "22F",    FloorNumberFrom = 22,  FloorNumberTo = 22,   Size = 1 },
                new MiniSector() { Name = "23F",    FloorNumberFrom = 23,  FloorNumberTo = 23,   Size = 1 },
                new MiniSector() { Name = "24F",    FloorNumberFrom = 24,  FloorNumberTo = 24,   Size = 1 },
                new MiniSector() { Name = "25F～クリアまで",FloorNumberFrom = 25,  FloorNumberTo = 25,   Size = 1 },
            }),
        })
        {
        }
    }
}
