/*
 * Defines a 30-floor dungeon as four sectors of five mini-sectors, where some floor numbers also
 * carry named areas that must land in a different mini-sector. Matching relies on list order. Two
 * mini-sectors use a custom check that rejects the named areas, so lookup falls through to a later
 * mini-sector that covers them by range. FLOOR_NOS lists every floor number and named variant, and
 * FLOOR_COUNT holds its length.
 */
using System;
using System.Collections.Generic;

namespace MyTestOpenCV3.Dungeons
{
    /// <summary>
    /// テーブルマウンテン
    /// </summary>
    public class DungeonSectorTableMountain : DungeonSectorBase
    {
        /// <summary>
        /// Every mini-sector keeps the default Size of 1, so AllNo runs 1 to 20 without gaps, five
        /// per sector, and sector No runs 1 to 4.
        /// </summary>
        public DungeonSectorTableMountain() : base(new List<Sector>()
        {
            new Sector
            (
                dungeon: ScanStatus.Dungeon.TM,
                sectorName: $"開始～7F",
                new List<MiniSector>()
                {
                    new MiniSector 
                    { 
                        // Every FloorNumberFrom here is no greater than its FloorNumberTo, so the
                        // range test alone decides each match, and the FloorName values do not
                        // narrow it. Floors 1 and 2 of any name land here. The 3F～4F check below
                        // rejects "竹林の村", so (4, "竹林の村") falls through to 竹林, whose range accepts
                        // any floor 4 but is only reached for that name. Without the check, the
                        // earlier entry would take it. "山頂の町" needs no check, because 7F～山頂の町
                        // covers floor 7 with any name.
                        Name = $"1F～2F", 
                        FloorNumberFrom = 1,
                        FloorNumberTo = 2,
                        FloorNameFrom = "杉並の旧街道",
                        FloorNameTo = "杉並の旧街道",
                    },
                    new MiniSector 
                    { 
                        Name = $"3F～4F", 
                        FloorNumberFrom = 3,
                        FloorNumberTo = 4,
                        FloorNameFrom = "山間渓流",
                        FloorNameTo = "山間渓流",
                        CustomCheck = (floorNo, floorName) => 
                            3 <= floorNo && floorNo <= 4 && floorName != "竹林の村",
                    },
                    new MiniSector 
                    { 
                        Name = $"竹林", 
                        FloorNumberFrom = 4,
                        FloorNumberTo = 4,
                        FloorNameFrom = "竹林の村",
                        FloorNameTo = "竹林の村",
                    },
                    new MiniSector
                    {
                        Name = $"5F～6F",
                        FloorNumberFrom = 5,
                        FloorNumberTo = 6,
                        FloorNameFrom = "天馬峠",
                        FloorNameTo = "天馬峠",
                    },
                    new MiniSector
                    {
                        Name = $"7F～山頂の町",
                        FloorNumberFrom = 7,
                        FloorNumberTo = 7,
                        FloorNameFrom = "山頂の森林",
                        FloorNameTo = "山頂の町",
                    },
                }
            ),
            new Sector
            (
                dungeon: ScanStatus.Dungeon.TM,
                sectorName: $"8F～14F",
                new List<MiniSector>()
                {
                    new MiniSector
                    {
                        // 8F～二面地蔵の谷 spans floors 8 and 9 by range, so both plain floor 9 and (9,
                        // "二面地蔵の谷") map to it. 10F and 11F share a floor name, as do 12F and
                        // 13F～14F, but their numbers alone separate them. (14, "奇岩谷") maps to
                        // 13F～14F.
                        Name = $"8F～二面地蔵の谷",
                        FloorNumberFrom = 8,
                        FloorNumberTo = 9,
                        FloorNameFrom = "ネブリ山廃坑",
                        FloorNameTo = "二面地蔵の谷",
                    },
                    new MiniSector
                    {
                        Name = $"10F",
                        FloorNumberFrom = 10,
                        FloorNumberTo = 10,
                        FloorNameFrom = "断崖の岩屋",
                        FloorNameTo = "断崖の岩屋",
                    },
                    new MiniSector
                    {
                        Name = $"11F",
                        FloorNumberFrom = 11,
                        FloorNumberTo = 11,
                        FloorNameFrom = "断崖の岩屋",
                        FloorNameTo = "断崖の岩屋",
                    },
                    new MiniSector
                    {
                        Name = $"12F",
                        FloorNumberFrom = 12,
                        FloorNumberTo = 12,
                        FloorNameFrom = "山霊の洞窟",
                        FloorNameTo = "山霊の洞窟",
                    },
                    new MiniSector
                    {
                        Name = $"13F～14F",
                        FloorNumberFrom = 13,
                        FloorNumberTo = 14,
                        FloorNameFrom = "山霊の洞窟",
                        FloorNameTo = "山霊の洞窟",
                    },
                }
            ),
            new Sector
            (
                dungeon: ScanStatus.Dungeon.TM,
                sectorName: $"15F～21F",
                new List<MiniSector>()
                {
                    new MiniSector
                    {
                        // 15F and 16F share one floor name, and 17F to 21F share another, so only
                        // the number ranges split them. 21F～地下水脈の村 covers floor 21 only, taking
                        // both plain floor 21 and (21, "地下水脈の村").
                        Name = $"15F",
                        FloorNumberFrom = 15,
                        FloorNumberTo = 15,
                        FloorNameFrom = "瀑布湿原",
                        FloorNameTo = "瀑布湿原",
                    },
                    new MiniSector
                    {
                        Name = $"16F",
                        FloorNumberFrom = 16,
                        FloorNumberTo = 16,
                        FloorNameFrom = "瀑布湿原",
                        FloorNameTo = "瀑布湿原",
                    },
                    new MiniSector
                    {
                        Name = $"17F～18F",
                        FloorNumberFrom = 17,
                        FloorNumberTo = 18,
                        FloorNameFrom = "テーブルマウンテン",
                        FloorNameTo = "テーブルマウンテン",
                    },
                    new MiniSector
                    {
                        Name = $"19F～20F",
                        FloorNumberFrom = 19,
                        FloorNumberTo = 20,
                        FloorNameFrom = "テーブルマウンテン",
                        FloorNameTo = "テーブルマウンテン",
                    },
                    new MiniSector
                    {
                        Name = $"21F～地下水脈の村",
                        FloorNumberFrom = 21,
                        FloorNumberTo = 21,
                        FloorNameFrom = "テーブルマウンテン",
                        FloorNameTo = "地下水脈の村",
                    },
                }
            ),
            new Sector
            (
                dungeon: ScanStatus.Dungeon.TM,
                sectorName: $"22F～クリア",
                new List<MiniSector>()
                {
                    new MiniSector
                    {
                        // The 26F～27F range stops at 27, so floors 28 and 29 reach the 28F～29F
                        // check, which rejects "太陽の大地", "黄金都市" and "虹の根もと". Those three on floor
                        // 29 then fall to the last mini-sector, whose range of 29 to 30 matches
                        // them by number. A plain floor 29 stops at 28F～29F because that entry
                        // comes first, and floor 30 can only match the last mini-sector. Floor 31
                        // or higher matches nothing and returns null.
                        Name = $"22F～23F",
                        FloorNumberFrom = 22,
                        FloorNumberTo = 23,
                        FloorNameFrom = "テーブルマウンテン",
                        FloorNameTo = "テーブルマウンテン",
                    },
                    new MiniSector
                    {
                        Name = $"24F～25F",
                        FloorNumberFrom = 24,
                        FloorNumberTo = 25,
                        FloorNameFrom = "テーブルマウンテン",
                        FloorNameTo = "テーブルマウンテン",
                    },
                    new MiniSector
                    {
                        Name = $"26F～27F",
                        FloorNumberFrom = 26,
                        FloorNumberTo = 27,
                        FloorNameFrom = "ムゲン幽谷",
                        FloorNameTo = "幻魔の試練",
                    },
                    new MiniSector
                    {
                        Name = $"28F～29F",
                        FloorNumberFrom = 28,
                        FloorNumberTo = 29,
                        FloorNameFrom = "竜哭の試練",
                        FloorNameTo = "最後の試練",
                        CustomCheck = (floorNo, floorName) =>
                            28 <= floorNo && floorNo <= 29
                                && floorName != "太陽の大地"
                                && floorName != "黄金都市"
                                && floorName != "虹の根もと",
                    },
                    new MiniSector
                    {
                        Name = $"太陽の大地～クリアまで",
                        FloorNumberFrom = 29,
                        FloorNumberTo = 30,
                        FloorNameFrom = "太陽の大地",
                        FloorNameTo = "太陽の大地",
                    },
                }
            ),
        })
        { }

        /// <summary>
        /// Equals the 38 entries of FLOOR_NOS: 30 plain floors plus 8 named variants. Nothing here
        /// derives one value from the other, so adding or removing an entry means changing this
        /// count too.
        /// </summary>
        public static readonly int FLOOR_COUNT = 38;

        /// <summary>
        /// Entries are ordered by floor number, with each named variant after its plain floor.
        /// Passing an entry's number and name to GetMiniSectorByFloorNumber resolves to one
        /// mini-sector, as traced in the constructor, while plain entries match by range only.
        /// </summary>
        public static readonly (int Number, string Name)[] FLOOR_NOS =
        {
            new ValueTuple<int, string>(1, ""),
            new ValueTuple<int, string>(2, ""),
            new ValueTuple<int, string>(3, ""),
            new ValueTuple<int, string>(4, ""),
            new ValueTuple<int, string>(4, "竹林の村"),
            new ValueTuple<int, string>(5, ""),
            new ValueTuple<int, string>(6, ""),
            new ValueTuple<int, string>(7, ""),
            new ValueTuple<int, string>(7, "山頂の町"),
            new ValueTuple<int, string>(8, ""),
            new ValueTuple<int, string>(9, ""),
            new ValueTuple<int, string>(9, "二面地蔵の谷"),
            new ValueTuple<int, string>(10, ""),
            new ValueTuple<int, string>(11, ""),
            new ValueTuple<int, string>(12, ""),
            new ValueTuple<int, string>(13, ""),
            new ValueTuple<int, string>(14, ""),
            new ValueTuple<int, string>(14, "奇岩谷"),
            new ValueTuple<int, string>(15, ""),
            new ValueTuple<int, string>(16, ""),
            new ValueTuple<int, string>(17, ""),
            new ValueTuple<int, string>(18, ""),
            new ValueTuple<int, string>(19, ""),
            new ValueTuple<int, string>(20, ""),
            new ValueTuple<int, string>(21, ""),
            new ValueTuple<int, string>(21, "地下水脈の村"),
            new ValueTuple<int, string>(22, ""),
            new ValueTuple<int, string>(23, ""),
            new ValueTuple<int, string>(24, ""),
            new ValueTuple<int, string>(25, ""),
            new ValueTuple<int, string>(26, ""),
            new ValueTuple<int, string>(27, ""),
            new ValueTuple<int, string>(28, ""),
            new ValueTuple<int, string>(29, ""),
            new ValueTuple<int, string>(29, "太陽の大地"),
            new ValueTuple<int, string>(29, "黄金都市"),
            new ValueTuple<int, string>(29, "虹の根もと"),
            new ValueTuple<int, string>(30, ""),
        };

    }

}
