/*
 * Defines the 99-floor layout for another dungeon and passes it to DungeonSectorBase as four
 * sectors of five mini-sectors each, all tagged ScanStatus.Dungeon.FEI. The mini-sectors run
 * contiguously from floor 1 with no gaps or overlaps. Unlike the 25-floor layout, no Size is set
 * here, so each mini-sector keeps whatever default MiniSector gives it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.Utils;

namespace MyTestOpenCV3.Dungeons
{
    public class DungeonSectorFeisFinalPuzzle : DungeonSectorBase
    {
        public static readonly int FLOOR_COUNT = 99;
        /// <summary>
        /// Built the same way as the 25-floor list: one (floor, empty label) pair per floor, 99
        /// entries from (1, "") to (99, "").
        /// </summary>
        public static readonly (int, string)[] FLOOR_NOS = Enumerable.Range(1, FLOOR_COUNT).Select(i => (i, "")).ToArray();

        /// <summary>
        /// Mini-sector width changes from sector to sector: five floors each up to 25F, two floors
        /// each from 26F to 35F, five floors each from 36F (the last, 56～59F, has only four), then
        /// eight floors each from 60F, with the final entry stretching from 92 to 100.
        /// </summary>
        public DungeonSectorFeisFinalPuzzle() : base(new List<Sector> {
            new Sector(ScanStatus.Dungeon.FEI, "1F～25F", new List<MiniSector>() {
                new MiniSector() { Name = "1F～5F",   FloorNumberFrom = 1,  FloorNumberTo = 5 },
                new MiniSector() { Name = "6F～10F",  FloorNumberFrom = 6,  FloorNumberTo = 10 },
                new MiniSector() { Name = "11F～15F", FloorNumberFrom = 11, FloorNumberTo = 15 },
                new MiniSector() { Name = "16F～20F", FloorNumberFrom = 16, FloorNumberTo = 20 },
                new MiniSector() { Name = "21F～25F", FloorNumberFrom = 21, FloorNumberTo = 25 },
            }),
            new Sector(ScanStatus.Dungeon.FEI, "26F～35F", new List<MiniSector>() {
                new MiniSector() { Name = "26F～27F",  FloorNumberFrom = 26, FloorNumberTo = 27 },
                new MiniSector() { Name = "28F～29F",  FloorNumberFrom = 28, FloorNumberTo = 29 },
                new MiniSector() { Name = "30F～31F",  FloorNumberFrom = 30, FloorNumberTo = 31 },
                new MiniSector() { Name = "32F～33F",  FloorNumberFrom = 32, FloorNumberTo = 33 },
                new MiniSector() { Name = "34F～35F",  FloorNumberFrom = 34, FloorNumberTo = 35 },
            }),
            new Sector(ScanStatus.Dungeon.FEI, "36F～59F", new List<MiniSector>() {
                new MiniSector() { Name = "36F～40F", FloorNumberFrom = 36, FloorNumberTo = 40 },
                new MiniSector() { Name = "41F～45F", FloorNumberFrom = 41, FloorNumberTo = 45 },
                new MiniSector() { Name = "46F～50F", FloorNumberFrom = 46, FloorNumberTo = 50 },
                new MiniSector() { Name = "51F～55F", FloorNumberFrom = 51, FloorNumberTo = 55 },
                new MiniSector() { Name = "56F～59F", FloorNumberFrom = 56, FloorNumberTo = 59 },
            }),
            new Sector(ScanStatus.Dungeon.FEI, "60F～クリアまで", new List<MiniSector>() {
                new MiniSector() { Name = "60F～67F", FloorNumberFrom = 60, FloorNumberTo = 67 },
                new MiniSector() { Name = "68F～75F", FloorNumberFrom = 68, FloorNumberTo = 75 },
                new MiniSector() { Name = "76F～83F", FloorNumberFrom = 76, FloorNumberTo = 83 },
                new MiniSector() { Name = "84F～91F", FloorNumberFrom = 84, FloorNumberTo = 91 },
                new MiniSector() { Name = "92F～クリアまで", FloorNumberFrom = 92, FloorNumberTo = 100 },
            }),
        })
        {
        }
    }
}
