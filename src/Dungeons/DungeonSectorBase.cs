/*
 * Models a dungeon as an ordered list of sectors, each split into mini-sectors, and finds the
 * mini-sector for a given floor number and name. A subclass passes its sector list to the base
 * constructor. Each Sector constructor has already linked its mini-sectors to it; the base
 * constructor then numbers the sectors and mini-sectors and links each sector back to its owner.
 * Lookup walks the mini-sectors in that same order and returns the first one that matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyTestOpenCV3.Dungeons
{
    public abstract class DungeonSectorBase 
    {
        /// <summary>
        /// NONE is -1 and NOW_RUNNING is 0, so OVER, UNDER_SEASON and UNDER_MY_BEST take 1, 2 and
        /// 3.
        /// </summary>
        public enum SectorColor
        {
            NONE = -1,
            NOW_RUNNING = 0,
            OVER,
            UNDER_SEASON,
            UNDER_MY_BEST
        }

        public class Sector
        {
            public Sector
            (
                ScanStatus.Dungeon dungeon, 
                string sectorName, 
                List<MiniSector> miniSectors
            )
            {
                Dungeon = dungeon;
                SectorName = sectorName;
                MiniSectors = miniSectors;

                // Mini-sector No counts from 1 in list order within this sector only. Sector.No is
                // left for the DungeonSectorBase constructor to set.
                int miniSectorCount = 1;
                MiniSectors.ForEach(ms => ms.Sector = this);
                MiniSectors.ForEach(ms => ms.No = miniSectorCount++);
            }

            public int No { get; set; }
            public DungeonSectorBase DungeonSector { get; set; }
            public ScanStatus.Dungeon Dungeon { get; set; }
            public string SectorName { get; set; }
            public List<MiniSector> MiniSectors { get; set; } = new List<MiniSector>();
            public TimeSpan? SeasonBestTtime { get; set; } = new TimeSpan(99, 0, 0);
            public TimeSpan? MyBestTime { get; set; }
        }

        public class MiniSector
        {
            public int AllNo { get; set; } = 0;
            public int No { get; set; } = 0;
            public Sector Sector { get; set; }
            public string Name { get; set; }
            public int FloorNumberFrom { get; set; } = 0;
            public string FloorNameFrom { get; set; }
            public int FloorNumberTo { get; set; } = 0;
            public string FloorNameTo { get; set; }
            public Func<int, string, bool> CustomCheck { get; set; } = null;
            public int Size { get; set; } = 1;
            public TimeSpan? SeasonBestTtime { get; set; } = new TimeSpan(99,0,0);
            public TimeSpan? MyBestTime { get; set; } = new TimeSpan(99,0,0);
        }

        public long SectorVersionNo { get; set; } = 1;
        public List<Sector> Sectors { get; set; } = new List<Sector>();

        public DungeonSectorBase
        (
            List<Sector> sectors
        )
        {
            int sectorNo = 1;
            // AllNo runs across all sectors and advances by Size, so a Size 2 mini-sector takes
            // two numbers. With sizes 1, 1, 1, 2, 1 the AllNo values are 1, 2, 3, 4 and 6.
            int allMinisectorNo = 1;
            Sectors = sectors;
            Sectors.ForEach(s =>
            {
                s.MiniSectors.ForEach(ms => 
                {
                    ms.AllNo = allMinisectorNo;
                    allMinisectorNo += ms.Size;
                });
                s.DungeonSector = this;
                s.No = sectorNo++;
            });
        }

        public MiniSector CurrentMiniSector { get; set; }
        
        public MiniSector GetMiniSectorByFloorNumber(int floorNumber, string floorName)
        {
            // Flattens the mini-sectors in sector order and returns the first match, or null if
            // none matches, so an earlier entry wins over a later one that overlaps it. A
            // CustomCheck that returns false skips the entry even when the floor lies in its
            // range. The range test ignores the name, so any floor number inside
            // FloorNumberFrom..FloorNumberTo matches whatever name is passed.
            return Sectors
                .SelectMany(s => s.MiniSectors)
                .FirstOrDefault(ms => 
                {
                    if (ms.CustomCheck != null)
                    {
                        //カスタムチェック関数がある場合はこちらを優先
                        return ms.CustomCheck(floorNumber, floorName);
                    }
                    else 
                    {
                        //階層入り口表現でいずれかが合致するか
                        return (ms.FloorNumberFrom == floorNumber && ms.FloorNameFrom == floorName)
                            || (ms.FloorNumberTo   == floorNumber && ms.FloorNameTo   == floorName)
                            || (ms.FloorNumberFrom <= floorNumber && floorNumber <= ms.FloorNumberTo);
                    }
                });
        }
    }
}
