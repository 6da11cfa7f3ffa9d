using System.Collections.Generic;
using System.Linq;

namespace TDMSLibrary2DSoC
{
    /// <summary>A scheduled test and the island it is grouped by.</summary>
    public class Measurement
    {
        public int DetectorId { get; set; }
        public cRectangle test { get; set; }
    }

    /// <summary>A floorplan block and the group it is drawn in.</summary>
    public class cMeasurement
    {
        public int DetectorId { get; set; }
        public cRectangle core { get; set; }
    }

    /// <summary>Groups the rectangles of a schedule or a floorplan for the charts.</summary>
    public static class IP2DSoCData
    {
        /// <summary>Schedule tests, grouped by their island (numbered from 1).</summary>
        public static List<Measurement> GetData(List<cRectangle> tests)
        {
            return tests.Select(t => new Measurement { DetectorId = t.island, test = t }).ToList();
        }

        /// <summary>Floorplan blocks, each in its own group: the number of its name (C3 gives 3).</summary>
        public static List<cMeasurement> GetCoreData(List<cRectangle> cores)
        {
            return cores.Select(c => new cMeasurement { DetectorId = CoreNumber(c), core = c }).ToList();
        }

        /// <summary>
        /// The steady thermal view: the coloured cells (group -1) and the block outlines (group of
        /// each block). Without a grid the cells are the blocks themselves.
        /// </summary>
        public static List<cMeasurement> GetCoreData(List<cRectangle> cores, List<cRectangle> cells)
        {
            List<cMeasurement> data = cells.Select(c => new cMeasurement { DetectorId = -1, core = c }).ToList();
            data.AddRange(GetCoreData(cores));
            return data;
        }

        /// <summary>
        /// Floorplan blocks grouped by voltage island, numbered from 0. islands holds the island of
        /// each core in core order (ISLAND_ASSIGN of the .soc file, e.g. "I2"); without it every
        /// block is in island 0.
        /// </summary>
        public static List<cMeasurement> GetCoreDataAndIsland(List<cRectangle> cores, string[] islands)
        {
            return cores.Select(c =>
            {
                int index = CoreNumber(c) - 1;
                int island = islands != null && index >= 0 && index < islands.Length && islands[index] != null ? int.Parse(islands[index].Substring(1)) - 1 : 0;
                return new cMeasurement { DetectorId = island, core = c };
            }).ToList();
        }

        private static int CoreNumber(cRectangle core)
        {
            int number;
            return core.core.Length > 1 && int.TryParse(core.core.Substring(1), out number) ? number : 0;
        }
    }
}
