/*
 * Passes DungeonSectorBase an empty sector list, giving a layout with no sectors, mini-sectors or
 * floors.
 */
using System.Collections.Generic;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.Utils;

namespace MyTestOpenCV3.Dungeons
{
    public class DungeonSectorNone : DungeonSectorBase
    {
        public DungeonSectorNone() : base(new List<Sector> {
        })
        {
        }
    }
}
