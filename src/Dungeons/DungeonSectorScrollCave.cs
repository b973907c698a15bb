/*
 * Defines a 16-floor dungeon as four sectors of four single-floor mini-sectors, which the base
 * class numbers and searches. No mini-sector sets a floor name or a custom check, so lookup picks
 * the mini-sector by floor number alone, through the range test. FLOOR_NOS lists floors 1 to 16 as
 * number and name pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyTestOpenCV3.Dungeons
{
    public class DungeonSectorScrollCave : DungeonSectorBase
    {
        /// <summary>
        /// The base constructor sets sector No 1 to 4 and assigns AllNo. Before that, each Sector
        /// constructor has numbered its own mini-sectors 1 to 4.
        /// </summary>
        public DungeonSectorScrollCave() : base(new List<Sector>()
        {
            new Sector
            (
                dungeon: ScanStatus.Dungeon.KAKEJIKU,
                sectorName: $"1F～4F",
                new List<MiniSector>()
                {
                    new MiniSector 
                    { 
                        // AllNo here runs 1, 2, 3, 4. The 4F mini-sector has Size 2, so it takes
                        // numbers 4 and 5, and the next sector starts at 6.
                        Name = $"1F", 
                        FloorNumberFrom = 1,
                        FloorNumberTo = 1
                    },
                    new MiniSector 
                    { 
                        Name = $"2F", 
                        FloorNumberFrom = 2,
                        FloorNumberTo = 2
                    },
                    new MiniSector
                    {
                        Name = $"3F",
                        FloorNumberFrom = 3,
                        FloorNumberTo = 3
                    },
                    new MiniSector
                    {
                        Name = $"4F",
                        FloorNumberFrom = 4,
                        FloorNumberTo = 4,
                        Size = 2,
                    },
                }
            ),
            new Sector
            (
                dungeon: ScanStatus.Dungeon.KAKEJIKU,
                sectorName: $"5F～8F",
                new List<MiniSector>()
                {
                    new MiniSector
                    {
                        // AllNo runs 6 to 9 here, and the Size 2 on 8F moves the next sector's
                        // start to 11.
                        Name = $"5F",
                        FloorNumberFrom = 5,
                        FloorNumberTo = 5
                    },
                    new MiniSector
                    {
                        Name = $"6F",
                        FloorNumberFrom = 6,
                        FloorNumberTo = 6
                    },
                    new MiniSector
                    {
                        Name = $"7F",
                        FloorNumberFrom = 7,
                        FloorNumberTo = 7
                    },
                    new MiniSector
                    {
                        Name = $"8F",
                        FloorNumberFrom = 8,
                        FloorNumberTo = 8,
                        Size = 2,
                    },
                }
            ),
            new Sector
            (
                dungeon: ScanStatus.Dungeon.KAKEJIKU,
                sectorName: $"9F～12F",
                new List<MiniSector>()
                {
                    new MiniSector
                    {
                        // AllNo runs 11 to 14 here, and the Size 2 on 12F moves the next sector's
                        // start to 16.
                        Name = $"9F",
                        FloorNumberFrom = 9,
                        FloorNumberTo = 9
                    },
                    new MiniSector
                    {
                        Name = $"10F",
                        FloorNumberFrom = 10,
                        FloorNumberTo = 10
                    },
                    new MiniSector
                    {
                        Name = $"11F",
                        FloorNumberFrom = 11,
                        FloorNumberTo = 11
                    },
                    new MiniSector
                    {
                        Name = $"12F",
                        FloorNumberFrom = 12,
                        FloorNumberTo = 12,
                        Size = 2,
                    },
                }
            ),
            new Sector
            (
                dungeon: ScanStatus.Dungeon.KAKEJIKU,
                sectorName: $"13F～16F以降クリアまで",
                new List<MiniSector>()
                {
                    new MiniSector
                    {
                        // AllNo runs 16 to 19 here, and with the Size 2 on the last mini-sector
                        // the numbers used reach 20. Its FloorNumberTo is 16, so lookup for floor
                        // 17 or above returns null.
                        Name = $"13F",
                        FloorNumberFrom = 13,
                        FloorNumberTo = 13
                    },
                    new MiniSector
                    {
                        Name = $"14F",
                        FloorNumberFrom = 14,
                        FloorNumberTo = 14
                    },
                    new MiniSector
                    {
                        Name = $"15F",
                        FloorNumberFrom = 15,
                        FloorNumberTo = 15
                    },
                    new MiniSector
                    {
                        Name = $"16F以降クリアまで",
                        FloorNumberFrom = 16,
                        FloorNumberTo = 16,
                        Size = 2,
                    },
                }
            ),
        })
        { }

        /// <summary>
        /// Must stay above FLOOR_NOS, because static fields initialise in text order. If it were
        /// moved below, FLOOR_COUNT would still be 0 when Range runs, and FLOOR_NOS would be empty.
        /// </summary>
        public static readonly int FLOOR_COUNT = 16;
        /// <summary>
        /// Generated from FLOOR_COUNT as pairs numbered 1 to 16, all with the same name string and
        /// no extra named entries. Each number maps through lookup to the single-floor mini-sector
        /// of that number.
        /// </summary>
        public static readonly (int Number, string Name)[] FLOOR_NOS
            = Enumerable
                .Range(1, FLOOR_COUNT)
                .Select(i => new ValueTuple<int, string>(i, ""))
                .ToArray();
    }
}
