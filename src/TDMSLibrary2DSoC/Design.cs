using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using _2DTDMScheduler.TabViewModel;

namespace TDMSLibrary2DSoC
{
    /// <summary>The data of one core type, read from its core data file (.cdf), in SI units.</summary>
    internal class CoreData
    {
        public string Type;
        public string Folder;
        public double Width, Height;
        public double[] F, V;
        public double[,] TestTime, Power;
        public double[] RetentionTime, StaticPower;
        public string WrapperPP;

        public static CoreData Read(string path, GetMetricUnit mu)
        {
            var file = new DesignFile(path);
            var core = new CoreData { Type = Path.GetFileNameWithoutExtension(path), Folder = Path.GetDirectoryName(path) };
            double[] geometry = Regex.Matches(file.Raw("GEOMETRY"), @"\d+(\.\d+)?").Cast<Match>().Select(m => DesignFile.Parse(m.Value)).ToArray();
            double length = mu.unitsByAbrev[file.Unit("GEOMETRY")].c;
            core.Width = geometry[2] * length;
            core.Height = geometry[3] * length;
            core.F = Vector(file, "FQ", mu);
            core.V = Vector(file, "V_LEVEL", mu);
            core.TestTime = Table(file, "TI_TIME", core.F.Length, core.V.Length, mu);
            core.Power = file.Has("P_CORE") ? Table(file, "P_CORE", core.F.Length, core.V.Length, mu) : null;
            core.RetentionTime = file.Has("SR_TIME") ? Vector(file, "SR_TIME", mu) : null;
            core.StaticPower = file.Has("SP_CORE") ? Vector(file, "SP_CORE", mu) : null;
            core.WrapperPP = file.Has("CORE_WRAPPER_PP") ? file.Raw("CORE_WRAPPER_PP") : null;
            return core;
        }

        private static double Unit(DesignFile file, string key, GetMetricUnit mu)
        {
            return file.Unit(key).Length > 0 ? mu.unitsByAbrev[file.Unit(key)].c : 1;
        }

        private static double[] Vector(DesignFile file, string key, GetMetricUnit mu)
        {
            return file.Entries(key).Select(e => DesignFile.Parse(e.Value) * Unit(file, key, mu)).ToArray();
        }

        /// <summary>A (F, V) table such as TI_TIME, indexed by the labels of its entries.</summary>
        private static double[,] Table(DesignFile file, string key, int frequencies, int voltages, GetMetricUnit mu)
        {
            var table = new double[frequencies, voltages];
            foreach (var entry in file.Entries(key))
            {
                int[] index = DesignFile.Indexes(entry.Key);
                table[index[0] - 1, index[1] - 1] = DesignFile.Parse(entry.Value) * Unit(file, key, mu);
            }
            return table;
        }

        public int Nearest(double[] levels, double value)
        {
            int best = 0;
            for (int i = 1; i < levels.Length; i++)
                if (Math.Abs(levels[i] - value) < Math.Abs(levels[best] - value)) best = i;
            return best;
        }
    }

    /// <summary>
    /// A design derived from an .init2D file and its cores' data, until its files are written:
    /// the messages of the derivation, the hotfloorplan run, and the design's files.
    /// </summary>
    public class IP2DSoC
    {
        /// <summary>Messages "source:text:severity", such as "CDF:No core data file for dsp.:Error".</summary>
        public List<string> COREMESSAGE = new List<string>();
        /// <summary>The hotfloorplan run that lays out the floorplan (four options).</summary>
        public ProcessStartInfo StartInfo;
        internal string SoCPath;
        internal bool FloorplanByTool;
        internal List<string> SoCLines = new List<string>();
        internal List<string> TAMLines = new List<string>();
        internal List<string> FloorplanLines = new List<string>();
        internal List<string> CoreTraces = new List<string>();

        /// <summary>Empties it for the next design.</summary>
        public void clear()
        {
            COREMESSAGE.Clear();
            StartInfo = null;
            SoCPath = null;
            FloorplanByTool = false;
            SoCLines.Clear();
            TAMLines.Clear();
            FloorplanLines.Clear();
            CoreTraces.Clear();
        }
    }

    /// <summary>Creates a design (.soc, .tam, .flp and the cores' power traces) from an .init2D file.</summary>
    public class createSoC
    {
        /// <summary>"Default" for a benchmark (the cores' .cdf files beside the .init2D), else the chosen .cdf files.</summary>
        public string[] CoreDataFiles = new string[] { "Default" };
        private readonly GetMetricUnit mu = new GetMetricUnit();

        /// <summary>
        /// Derives the design to be written at socPath from the .init2D file and the cores' data,
        /// and writes the inputs of hotfloorplan (.desc and .p) into the design's folder.
        /// hotspotParams is SyntaxCheckerResults.HOTSPOTPARAMETERS.
        /// </summary>
        public IP2DSoC Derive2DIPSoCWFP(string socPath, string init2DPath, string hotspotPath, string[] hotspotParams)
        {
            var soc = new IP2DSoC { SoCPath = socPath, FloorplanByTool = hotspotParams[2] == "true" };
            var init = new DesignFile(init2DPath);
            var islands = init.Islands.Select(i => Regex.Matches(i, @"(\w+)\s+(\d+)").Cast<Match>().Select(m => new KeyValuePair<string, int>(m.Groups[1].Value, int.Parse(m.Groups[2].Value))).ToList()).ToList();

            var coreTypes = new Dictionary<string, CoreData>();
            foreach (string type in islands.SelectMany(i => i.Select(c => c.Key)).Distinct())
            {
                string cdf = CoreDataFiles[0] == "Default" ? Path.Combine(Path.GetDirectoryName(init2DPath), type + ".cdf")
                    : CoreDataFiles.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == type);
                if (cdf == null || !File.Exists(cdf))
                {
                    soc.COREMESSAGE.Add("CDF:No core data file for " + type + ".:Error");
                    continue;
                }
                string[] check = new SoCSyntaxChecker().checkCoreDataFileSyntax(new FileViewModel { FilePath = cdf });
                string text = type + ": " + check[1].Split(':')[1];
                if (check[0].EndsWith("FAIL"))
                    soc.COREMESSAGE.Add("CDF:" + (text + " " + string.Join(" ", check.Skip(2))).Replace(":", " ") + ":Error");
                else
                {
                    if (check[1].StartsWith("Warning")) soc.COREMESSAGE.Add("CDF:" + text.Replace(":", " ") + ":Warning");
                    coreTypes[type] = CoreData.Read(cdf, mu);
                }
            }
            if (soc.COREMESSAGE.Any(m => m.EndsWith(":Error"))) return soc;

            // Cores C1..Cn in island order.
            var cores = new List<CoreData>();
            var coreIslands = new List<int>();
            for (int i = 0; i < islands.Count; i++)
                foreach (var type in islands[i])
                    for (int k = 0; k < type.Value; k++) { cores.Add(coreTypes[type.Key]); coreIslands.Add(i + 1); }

            double[] voltages = init.Entries("V_LEVEL").Select(e => DesignFile.Parse(e.Value) * mu.unitsByAbrev[init.Unit("V_LEVEL")].c).ToArray();
            double fqUnit = mu.unitsByAbrev[init.Unit("TDM_FQ")].c;
            double[] frequencies = init.Entries("TDM_FQ").Select(e => DesignFile.Parse(e.Value) * fqUnit).ToArray();
            var islandVoltages = init.Entries("V_ASSIGN").Select(e => new { Island = DesignFile.Indexes(e.Key)[0], Voltage = DesignFile.Indexes(e.Value)[0] }).ToList();
            string Cores(Func<int, string> entry) { return "[" + string.Join(" ", cores.Select((c, i) => "(C" + (i + 1) + ") " + entry(i))) + "]"; }
            string PerCore(Func<CoreData, double, double, double> value)
            {
                var entries = new List<string>();
                for (int c = 0; c < cores.Count; c++)
                    for (int f = 0; f < frequencies.Length; f++)
                        for (int v = 0; v < voltages.Length; v++)
                            entries.Add("(C" + (c + 1) + ",F" + (f + 1) + ",V" + (v + 1) + ") " + DesignFile.Format(value(cores[c], frequencies[f], voltages[v])));
                return "[" + string.Join(" ", entries) + "]";
            }

            var lines = soc.SoCLines;
            lines.Add("ISLAND:[" + string.Join(" ", islands.Select((x, i) => "I" + (i + 1))) + "]");
            lines.Add("C:[" + string.Join(" ", cores.Select((x, i) => "C" + (i + 1))) + "]");
            lines.Add("CORETYPE:" + Cores(i => cores[i].Type));
            lines.Add("ISLAND_ASSIGN:" + Cores(i => "I" + coreIslands[i]));
            lines.Add("V_LEVEL:" + init.Raw("V_LEVEL") + ":" + init.Unit("V_LEVEL"));
            lines.Add("TDM_FQ:" + init.Raw("TDM_FQ") + ":" + init.Unit("TDM_FQ"));
            // An island runs at a voltage V_ASSIGN gives it, at the highest TDM frequency that all its
            // cores reach; at other voltages its frequency is 0.
            var islandFrequencies = new List<string>();
            for (int i = 1; i <= islands.Count; i++)
            {
                double reach = cores.Where((c, k) => coreIslands[k] == i).Min(c => c.F.Max());
                double frequency = frequencies.Where(f => f <= reach).DefaultIfEmpty(frequencies.Min()).Max();
                for (int v = 1; v <= voltages.Length; v++)
                    islandFrequencies.Add("(I" + i + ",V" + v + ") " + DesignFile.Format(islandVoltages.Any(a => a.Island == i && a.Voltage == v) ? frequency / fqUnit : 0));
            }
            lines.Add("F_ISLAND:[" + string.Join(" ", islandFrequencies) + "]:" + init.Unit("TDM_FQ"));
            // A core keeps its test cycles: the test time at its nearest frequency level scales
            // with that level over the TDM frequency; its dynamic power scales the other way.
            double us = mu.unitsByAbrev["us"].c;
            lines.Add("TI_TIME:" + PerCore((c, f, v) => c.TestTime[c.Nearest(c.F, f), c.Nearest(c.V, v)] * c.F[c.Nearest(c.F, f)] / f / us) + ":us");
            if (cores.All(c => c.RetentionTime != null))
                lines.Add("SR_TIME:[" + string.Join(" ", cores.SelectMany((c, i) => voltages.Select((v, j) => "(C" + (i + 1) + ",V" + (j + 1) + ") " + DesignFile.Format(c.RetentionTime[c.Nearest(c.V, v)] / us)))) + "]:us");
            if (cores.All(c => c.Power != null && c.StaticPower != null))
            {
                lines.Add("P_CORE:" + PerCore((c, f, v) => c.Power[c.Nearest(c.F, f), c.Nearest(c.V, v)] * f / c.F[c.Nearest(c.F, f)]) + ":W");
                lines.Add("SP_CORE:" + PerCore((c, f, v) => c.StaticPower[c.Nearest(c.V, v)]) + ":W");
            }
            if (init.Has("P_ISLAND")) lines.Add("P_ISLAND:" + init.Raw("P_ISLAND") + ":" + init.Unit("P_ISLAND"));

            int buses = (int)init.Number("MAX_TAM_BUS_No");
            soc.TAMLines.Add("MAX_ATE_F:" + init.Raw("MAX_ATE_F") + ":" + init.Unit("MAX_ATE_F"));
            soc.TAMLines.Add("BUS:[" + string.Join(" ", Enumerable.Range(1, buses).Select(b => "B" + b)) + "]");
            soc.TAMLines.Add("BUS_ASSIGN:" + Cores(i => "B" + (i % buses + 1)));
            soc.TAMLines.Add("BUS_LINES:" + init.Raw("BUS_LINES_No"));
            if (cores.All(c => c.WrapperPP != null)) soc.TAMLines.Add("WRAPPER:" + Cores(i => "W" + cores[i].WrapperPP));

            soc.FloorplanLines.AddRange(RowLayout(cores));
            soc.CoreTraces.AddRange(coreTypes.Values.Select(c => Path.Combine(c.Folder, c.Type + ".cptrace")).Where(File.Exists));

            // hotfloorplan reads the blocks' areas and aspect limits (.desc) and their power (.p).
            string folder = Path.GetDirectoryName(socPath), name = Path.GetFileNameWithoutExtension(socPath);
            string desc = Path.Combine(folder, name + ".desc"), power = Path.Combine(folder, name + ".p"), flp = Path.Combine(folder, name + ".flp");
            File.WriteAllLines(desc, cores.Select((c, i) => "C" + (i + 1) + "\t" + DesignFile.Format(c.Width * c.Height) + "\t0.333\t3.0\t0"));
            File.WriteAllLines(power, cores.Select((c, i) => "C" + (i + 1) + " " + DesignFile.Format(c.Power == null ? 1 : c.Power.Cast<double>().Max())));
            soc.StartInfo = HotSpotRun.Start(hotspotPath, hotspotParams[0] == "WIN", "hotfloorplan", "-f", desc, "-p", power, "-o", flp, "-c", Path.Combine(hotspotPath, "hotspot.config"));
            return soc;
        }

        /// <summary>Blocks placed left to right in rows about as wide as the square of their total area.</summary>
        private static IEnumerable<string> RowLayout(List<CoreData> cores)
        {
            double rowWidth = Math.Max(Math.Sqrt(cores.Sum(c => c.Width * c.Height)), cores.Max(c => c.Width));
            double x = 0, y = 0, rowHeight = 0;
            for (int i = 0; i < cores.Count; i++)
            {
                if (x > 0 && x + cores[i].Width > rowWidth * 1.0001) { x = 0; y += rowHeight; rowHeight = 0; }
                yield return "C" + (i + 1) + "\t" + DesignFile.Format(cores[i].Width) + "\t" + DesignFile.Format(cores[i].Height) + "\t" + DesignFile.Format(x) + "\t" + DesignFile.Format(y);
                x += cores[i].Width;
                rowHeight = Math.Max(rowHeight, cores[i].Height);
            }
        }

        /// <summary>
        /// Writes the design's files into its folder: the .soc, the .tam, the cores' .cptrace files
        /// and, unless hotfloorplan made it, the .flp.
        /// </summary>
        public void concludeFloorplanWFP(IP2DSoC soc)
        {
            if (soc.SoCPath == null || soc.SoCLines.Count == 0) return;
            string folder = Path.GetDirectoryName(soc.SoCPath), name = Path.GetFileNameWithoutExtension(soc.SoCPath);
            File.WriteAllLines(soc.SoCPath, soc.SoCLines);
            File.WriteAllLines(Path.Combine(folder, name + ".tam"), soc.TAMLines);
            string flp = Path.Combine(folder, name + ".flp");
            if (!soc.FloorplanByTool || !File.Exists(flp)) File.WriteAllLines(flp, soc.FloorplanLines);
            foreach (string trace in soc.CoreTraces)
                if (Path.GetDirectoryName(trace) != folder) File.Copy(trace, Path.Combine(folder, Path.GetFileName(trace)), true);
        }
    }

    /// <summary>
    /// A run of a HotSpot tool on Windows, or through WSL with the paths as WSL sees them. A value
    /// with spaces, such as a design folder's path, is quoted so that it stays one argument.
    /// </summary>
    internal static class HotSpotRun
    {
        public static ProcessStartInfo Start(string hotspotPath, bool windows, string tool, params string[] options)
        {
            string program = Path.Combine(hotspotPath, tool + ".exe");
            string arguments = string.Join(" ", options.Select(o => o.StartsWith("-") || windows ? o : WslPath(o)).Select(o => o.Contains(" ") ? "\"" + o + "\"" : o));
            return new ProcessStartInfo(windows ? program : "wsl " + WslPath(program), arguments);
        }

        /// <summary>C:\x\y as /mnt/c/x/y; other paths as they are.</summary>
        public static string WslPath(string path)
        {
            Match drive = Regex.Match(path, @"^([A-Za-z]):[\\/](.*)$");
            return drive.Success ? "/mnt/" + drive.Groups[1].Value.ToLowerInvariant() + "/" + drive.Groups[2].Value.Replace('\\', '/') : path;
        }
    }

    /// <summary>
    /// The HotSpot runs after a schedule: a steady run whose result starts the transient run on
    /// the schedule's power trace, and the design's .ttotal2D from the transient temperatures.
    /// </summary>
    public class hotspotConf2D
    {
        private readonly string folder, name, hotspotPath;
        private readonly bool grid;

        /// <param name="hotspotParams">SyntaxCheckerResults.HOTSPOTPARAMETERS.</param>
        public hotspotConf2D(string socPath, string hotspotPath, string[] hotspotParams)
        {
            folder = Path.GetDirectoryName(socPath);
            name = Path.GetFileNameWithoutExtension(socPath);
            this.hotspotPath = hotspotPath;
            grid = hotspotParams[4] == "true";
        }

        private string File(string extension)
        {
            return Path.Combine(folder, name + extension);
        }

        private List<ProcessStartInfo> Runs(bool windows)
        {
            string config = Path.Combine(hotspotPath, "hotspot.config");
            var steady = new List<string> { "-c", config, "-f", File(".flp"), "-p", File(".ptrace"), "-steady_file", File(".fsteady") };
            var transient = new List<string> { "-c", config, "-init_file", File(".fsteady"), "-f", File(".flp"), "-p", File(".ptrace"), "-o", File(".ttrace"), "-model_type", grid ? "grid" : "block" };
            if (grid)
            {
                steady.AddRange(new[] { "-model_type", "grid", "-grid_steady_file", File(".grid.fsteady") });
                transient.AddRange(new[] { "-grid_rows", "64", "-grid_cols", "64" });
            }
            return new List<ProcessStartInfo> { HotSpotRun.Start(hotspotPath, windows, "hotspot", steady.ToArray()), HotSpotRun.Start(hotspotPath, windows, "hotspot", transient.ToArray()) };
        }

        public List<ProcessStartInfo> InstantTemperatureWFP() { return Runs(true); }

        public List<ProcessStartInfo> InstantTemperatureWSL() { return Runs(false); }

        /// <summary>
        /// Writes the design's .ttotal2D from HotSpot's .ttrace (Celsius): per row the hottest core
        /// of each island and of the SoC, after a first row at the initial temperature (given in
        /// Kelvin). Nothing is written when HotSpot left no .ttrace.
        /// </summary>
        public void WriteSoCTtotalFile(string socPath, string initTemp)
        {
            if (!System.IO.File.Exists(File(".ttrace"))) return;
            var islandOf = new Dictionary<string, int>();
            foreach (string line in System.IO.File.ReadAllLines(socPath).Where(l => l.StartsWith("ISLAND_ASSIGN")))
                foreach (var entry in DesignFile.EntriesOf(line.Split(':')[1]))
                    islandOf[entry.Key] = DesignFile.Indexes(entry.Value)[0];
            int islands = islandOf.Values.Max();
            string[] trace = System.IO.File.ReadAllLines(File(".ttrace")).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToArray();
            string[] names = Regex.Split(trace[0].Trim(), @"\s+");
            double start = DesignFile.Parse(initTemp) - SyntaxChecker.Kelvin;
            var lines = new List<string> { string.Join(" ", Enumerable.Repeat(start, islands + 1).Select(t => t.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))) };
            foreach (string row in trace.Skip(1))
            {
                double[] celsius = Regex.Split(row.Trim(), @"\s+").Select(DesignFile.Parse).ToArray();
                var maxima = Enumerable.Range(1, islands).Select(i => names.Select((n, k) => new { n, k }).Where(b => islandOf.ContainsKey(b.n) && islandOf[b.n] == i).Select(b => celsius[b.k]).DefaultIfEmpty(celsius.Max()).Max()).ToList();
                maxima.Add(celsius.Max());
                lines.Add(string.Join(" ", maxima.Select(t => t.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))));
            }
            System.IO.File.WriteAllLines(File(".ttotal2D"), lines);
        }
    }
}
