using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using _2DTDMScheduler.TabViewModel;
using OxyPlot;

namespace TDMSLibrary2DSoC
{
    /// <summary>
    /// The path-based twin of the editor's SoCSyntaxChecker, for the design selection and the
    /// charts: the same file checks (run with EditorCheck off, so the core trace scan and the
    /// TI_TIME trace check run too), their results in SCResults, and the loaders that fill the
    /// charts' lists from checked files. One instance carries state from one check to the next, as
    /// SoCSyntaxChecker does: a TAM check reads the counts of the design checked before it.
    /// </summary>
    public class SyntaxChecker
    {
        public SyntaxCheckerResults SCResults = new SyntaxCheckerResults();
        private readonly SoCSyntaxChecker checker = new SoCSyntaxChecker(false);
        private readonly GetMetricUnit mu = new GetMetricUnit();
        private static readonly Regex timeScaleHeader = new Regex(@"^\s*(?:timescale\s*:|PtracePeriod\s*=)\s*(\d+)\s*:\s*(\w+)");
        internal const double Kelvin = 273.15;

        private static FileViewModel Doc(string path)
        {
            return new FileViewModel { FilePath = path };
        }

        #region Design and TAM checks

        /// <summary>
        /// Checks a .soc file into SOCMESSAGES and sets the switches from it: a switch is on when
        /// the file holds what its feature needs, as the check's warnings tell (SR_TIME state
        /// retention; P_CORE and SP_CORE power and thermal; P_ISLAND the per-island limit; the
        /// cores' .cptrace files the core test power profile).
        /// </summary>
        public void checkSoCSyntax(string socPath)
        {
            string[] messages = checker.checkSoCSyntax(Doc(socPath));
            SCResults.SOCMESSAGES = messages;
            bool ok = messages[0] == "OK";
            bool stateRetention = ok && !messages[1].Contains("State Retention switch");
            bool power = ok && !messages[1].Contains("Power and Thermal measurements");
            bool perIsland = power && !messages[1].Contains("Power limit per island");
            bool profile = power && !messages[1].Contains("Core Test Power Profile");
            SCResults.FLAGENABLED = new bool[] { stateRetention, power, power, profile, power, power, power, power, power, power, power, power, perIsland, false };
            SCResults.FLAGCHECKED = new bool[] { stateRetention, power, power, profile, power, power, perIsland, false };
        }

        /// <summary>
        /// Checks a .tam file into TAMMESSAGES, with the counts of the design checked before it
        /// (socPath). The wrapper impact switch is on when the file has BUS_LINES and WRAPPER.
        /// </summary>
        public void checkTAMSyntax(string tamPath, string socPath)
        {
            SCResults.TAMMESSAGES = checker.checkTAMSyntaxSimple(Doc(tamPath));
            bool wrapper = SCResults.TAMMESSAGES[0] == "OK" && !SCResults.TAMMESSAGES[1].Contains("Wrapper Impact switch");
            SCResults.FLAGENABLED[13] = wrapper;
            SCResults.FLAGCHECKED[7] = wrapper;
        }

        /// <summary>Checks the .init2D file of a design to be created at socPath.</summary>
        public void checkInit2DSyntax(string init2DPath, string socPath)
        {
            SCResults.INITMESSAGES = new SoCSyntaxChecker(false).checkInit2DSyntax(Doc(init2DPath));
        }

        /// <summary>Checks a core data file (.cdf) for a design to be created at socPath.</summary>
        public void checkCoreDataFileSyntax(string cdfPath, string socPath)
        {
            SCResults.COREDATAMESSAGES = new SoCSyntaxChecker(false).checkCoreDataFileSyntax(Doc(cdfPath));
        }

        public string[] CheckTestsFromFile(string r2dPath)
        {
            return checker.CheckTestsFromFile(Doc(r2dPath));
        }

        /// <summary>
        /// Checks one core power trace (.cptrace) with the check the design's TI_TIME check uses for
        /// each core type (SoCSyntaxChecker.handlecptrace), in the editor's mode or not. The result
        /// is returned and kept in COREDATAMESSAGES, labelled with the core: { "C&lt;coreNo&gt;:OK",
        /// "Proceed:..." or "Warning:&lt;trace&gt;:&lt;text&gt;" }.
        /// </summary>
        public string[] handlecptrace(string cptracePath, int coreNo, bool editorCheck)
        {
            SoCSyntaxChecker traceChecker = editorCheck ? new SoCSyntaxChecker() : checker;
            string[] result = traceChecker.handlecptrace(cptracePath, null);
            SCResults.COREDATAMESSAGES = new string[] { "C" + coreNo + ":" + result[0], result[1] };
            return SCResults.COREDATAMESSAGES;
        }

        #endregion

        #region Chart loaders

        /// <summary>A test line of an .r2d schedule, "I&lt;n&gt;,C&lt;n&gt;,V&lt;n&gt; x y width height", as a rectangle.</summary>
        public cRectangle checkScheduleLinesSyntax(string line)
        {
            string[] parts = Values(line);
            string[] test = parts[0].Split(',');
            return new cRectangle
            {
                island = int.Parse(test[0].Substring(1), CultureInfo.InvariantCulture),
                core = test[1],
                voltage = test[2],
                p = new cPoint(Number(parts[1]), Number(parts[2])),
                width = Number(parts[3]),
                height = Number(parts[4]),
            };
        }

        /// <summary>Checks a HotSpot floorplan (.flp: name width height left bottom) and fills rects with its blocks.</summary>
        public string[] checkFLPSyntax(string flpPath, List<cRectangle> rects)
        {
            string[] check = checker.checkFLPSyntax(Doc(flpPath));
            if (check[0] != "OK") return check;
            rects.Clear();
            foreach (string[] block in DataLines(flpPath).Select(Values))
                rects.Add(new cRectangle { core = block[0], width = Number(block[1]), height = Number(block[2]), p = new cPoint(Number(block[3]), Number(block[4])) });
            return check;
        }

        /// <summary>
        /// Checks that a file has a time scale: its own "timescale:&lt;period&gt;:&lt;unit&gt;" header
        /// (.cptrace/.cttrace), else the "PtracePeriod=&lt;period&gt;:&lt;unit&gt;" of the config.c2d in
        /// its folder, the period the scheduler sampled the design's traces at.
        /// </summary>
        public string[] checkTimeScale(string path)
        {
            if (ReadTimeScale(path) == null)
                return new string[] { "Fail", "Error:No time scale: " + Path.GetFileName(path) + " has no timescale:period:unit line and its folder no config.c2d with PtracePeriod=period:unit.:0" };
            return new string[] { "OK", "Proceed:Syntax OK." };
        }

        /// <summary>The time scale of a trace, or a zero period in us when it has none.</summary>
        public TimeScale getTimeScale(string path)
        {
            return ReadTimeScale(path) ?? new TimeScale();
        }

        private TimeScale ReadTimeScale(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            return TimeScaleLine(path) ?? TimeScaleLine(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), "config.c2d"));
        }

        private TimeScale TimeScaleLine(string path)
        {
            if (!File.Exists(path)) return null;
            foreach (string line in File.ReadAllLines(path))
            {
                Match match = timeScaleHeader.Match(line);
                MetricUnit unit;
                if (match.Success && mu.unitsByAbrev.TryGetValue(match.Groups[2].Value, out unit) && unit.TIME == 1)
                    return new TimeScale(int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), unit.abbrev);
            }
            return null;
        }

        /// <summary>
        /// Total power (.ptotal2D lines): one column per island, then the total (coreId "TP"), in W;
        /// sample k ends at (k + 1) periods.
        /// </summary>
        public string[] checkPtotalSyntax(string[] lines, TimeScale timescale, List<pMeasurementSet> pm)
        {
            string file = Path.GetTempFileName();
            string[] check;
            try
            {
                File.WriteAllLines(file, lines);
                check = checker.checkPtotalSyntaxSimple(Doc(file));
                if (check[0] != "OK") return check;
                check = Table(DataLines(file), out List<double[]> rows);
                if (check[0] != "OK") return check;
                int columns = rows[0].Length;
                for (int c = 0; c < columns; c++)
                    pm.Add(new pMeasurementSet { coreId = c == columns - 1 ? "TP" : "I" + (c + 1), powerSerie = Serie(rows, c, timescale.period, 1) });
            }
            finally
            {
                File.Delete(file);
            }
            return check;
        }

        /// <summary>The islands' columns of a .ptotal2D file (the total left out) scaled by powerfactor.</summary>
        public string[] checkPtotalSyntax(string path, float powerfactor, List<List<double>> totalpower)
        {
            string[] check = checker.checkPtotalSyntaxSimple(Doc(path));
            if (check[0] == "OK") check = Columns(path, totalpower, powerfactor, 0, true);
            return check;
        }

        /// <summary>SoC power trace (.ptrace): a header of core names, then one column per core in W.</summary>
        public string[] checkPtraceSyntax(string path, TimeScale timescale, List<pMeasurementSet> pm)
        {
            string[] check = checker.checkPtraceSyntaxSimple(Doc(path));
            if (check[0] == "OK") check = NamedTrace(path, timescale.period, 1, 0, 1, (id, serie) => pm.Add(new pMeasurementSet { coreId = id, powerSerie = serie }));
            return check;
        }

        /// <summary>The same trace for the floorplan playback: one sample per step.</summary>
        public string[] checkPtraceSyntaxFP(string path, TimeScale timescale, List<pMeasurementSet> pm)
        {
            return checkPtraceSyntax(path, timescale, pm);
        }

        /// <summary>Core power trace (.cptrace): one curve per (frequency, voltage) column, coreId "(F f,V v)".</summary>
        public string[] checkCPtraceSyntaxSimple(string path, List<pMeasurementSet> pm)
        {
            string[] check = checker.checkCPtraceSyntaxEditor(Doc(path));
            if (check[0] == "OK") check = CoreTrace(path, 1, 0, (id, serie) => pm.Add(new pMeasurementSet { coreId = id, powerSerie = serie }));
            return check;
        }

        /// <summary>
        /// Total temperature (.ttotal2D): one column per island, then the SoC (coreId "SoC"), in
        /// Celsius; row k is at k periods, row 0 the initial temperature.
        /// </summary>
        public string[] checkTtotalSyntax(string path, TimeScale timescale, List<tMeasurementSet> tm)
        {
            string[] check = checker.checkTtotalSyntaxSimple(Doc(path));
            if (check[0] != "OK") return check;
            check = Table(DataLines(path), out List<double[]> rows);
            if (check[0] != "OK") return check;
            int columns = rows[0].Length;
            for (int c = 0; c < columns; c++)
                tm.Add(new tMeasurementSet { coreId = c == columns - 1 ? "SoC" : "I" + (c + 1), thermalSerie = Serie(rows, c, timescale.period, 0) });
            return check;
        }

        /// <summary>The columns of a .ttotal2D file, the islands' and last the SoC's.</summary>
        public string[] checkTtotalSyntax(string path, List<List<double>> totaltemperature)
        {
            string[] check = checker.checkTtotalSyntaxSimple(Doc(path));
            if (check[0] == "OK") check = Columns(path, totaltemperature, 1, 0, false);
            return check;
        }

        /// <summary>SoC thermal trace (.ttrace, HotSpot's transient output in Celsius), one curve per core.</summary>
        public string[] checkTtraceSyntax(string path, TimeScale timescale, List<tMeasurementSet> tm)
        {
            string[] check = checker.checkTtraceSyntaxSimple(Doc(path));
            if (check[0] == "OK") check = NamedTrace(path, timescale.period, 1, 0, 1, (id, serie) => tm.Add(new tMeasurementSet { coreId = id, thermalSerie = serie }));
            return check;
        }

        public string[] checkTtraceSyntaxFP(string path, TimeScale timescale, List<tMeasurementSet> tm)
        {
            tm.Clear();
            return checkTtraceSyntax(path, timescale, tm);
        }

        /// <summary>Core thermal trace (.cttrace): one curve per (frequency, voltage) column, in Celsius.</summary>
        public string[] checkCTtraceSyntaxSimple(string path, List<tMeasurementSet> tm)
        {
            string[] check = checker.checkCTtraceSyntaxEditor(Doc(path));
            if (check[0] == "OK") check = CoreTrace(path, 1, 0, (id, serie) => tm.Add(new tMeasurementSet { coreId = id, thermalSerie = serie }));
            return check;
        }

        /// <summary>
        /// HotSpot's steady temperatures (.fsteady: "block temperature" in Kelvin); the first
        /// `cores` lines are the blocks of the die. Fills block name → Celsius.
        /// </summary>
        public string[] checkSteadyTSyntax(string path, int cores, Dictionary<string, float> coreTemperatures)
        {
            return Steady(path, cores, coreTemperatures);
        }

        /// <summary>
        /// HotSpot's grid steady temperatures (.grid.fsteady: "cell temperature" in Kelvin), every
        /// cell of the first layer (recent versions head each layer with a "Layer &lt;n&gt;:" line).
        /// </summary>
        public string[] checkGridSteadyTSyntax(string path, Dictionary<string, float> cellTemperatures)
        {
            return Steady(path, int.MaxValue, cellTemperatures);
        }

        private string[] Steady(string path, int count, Dictionary<string, float> temperatures)
        {
            List<string> lines = DataLines(path).SkipWhile(l => l.StartsWith("Layer")).TakeWhile(l => !l.StartsWith("Layer")).Take(count).ToList();
            if (lines.Count == 0 || (count != int.MaxValue && lines.Count < count))
                return new string[] { "Fail", "Error:" + Path.GetFileName(path) + " has fewer temperatures than blocks.:0" };
            temperatures.Clear();
            for (int i = 0; i < lines.Count; i++)
            {
                string[] parts = Values(lines[i]);
                double kelvin;
                if (parts.Length != 2 || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out kelvin))
                    return new string[] { "Fail", "Error:Check syntax in " + Path.GetFileName(path) + " (Line " + (i + 1) + ").:" + (i + 1) };
                temperatures[parts[0]] = (float)(kelvin - Kelvin);
            }
            return new string[] { "OK", "Proceed:Syntax OK." };
        }

        /// <summary>A palette of 256 colours from blue to red, for islands and for power and temperature.</summary>
        public OxyPalette MyOxyPalette()
        {
            return OxyPalette.Interpolate(256, OxyColors.Blue, OxyColors.Cyan, OxyColors.LightGreen, OxyColors.Yellow, OxyColors.Orange, OxyColors.Red);
        }

        /// <summary>Black on a light colour, white on a dark one.</summary>
        public OxyColor IdealTextColor(OxyColor background)
        {
            return background.R * 0.299 + background.G * 0.587 + background.B * 0.114 > 150 ? OxyColors.Black : OxyColors.White;
        }

        #endregion

        #region Parsing of checked files

        private static IEnumerable<string> DataLines(string path)
        {
            return File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split('#')[0].Trim());
        }

        private static string[] Values(string line)
        {
            return Regex.Split(line.Split('#')[0].Trim(), @"\s+").Where(v => v.Length > 0).ToArray();
        }

        private static double Number(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads rows of numbers that must all have the same number of columns.</summary>
        private static string[] Table(IEnumerable<string> lines, out List<double[]> rows)
        {
            rows = lines.Select(l => Values(l).Select(Number).ToArray()).ToList();
            if (rows.Count == 0)
                return new string[] { "Fail", "Error:The file has no values.:0" };
            for (int i = 1; i < rows.Count; i++)
                if (rows[i].Length != rows[0].Length)
                    return new string[] { "Fail", "Error:Row " + (i + 1) + " has " + rows[i].Length + " values where the first has " + rows[0].Length + ".:" + (i + 1) };
            return new string[] { "OK", "Proceed:Syntax OK." };
        }

        private static List<cPoint> Serie(List<double[]> rows, int column, int period, int firstStep, double offset = 0, double factor = 1)
        {
            return rows.Select((r, k) => new cPoint((k + firstStep) * period, (r[column] - offset) * factor)).ToList();
        }

        private static string[] Columns(string path, List<List<double>> columns, double factor, double offset, bool islandsOnly)
        {
            string[] check = Table(DataLines(path), out List<double[]> rows);
            if (check[0] != "OK") return check;
            int count = islandsOnly && rows[0].Length > 1 ? rows[0].Length - 1 : rows[0].Length;
            for (int c = 0; c < count; c++)
                columns.Add(rows.Select(r => (r[c] - offset) * factor).ToList());
            return check;
        }

        /// <summary>A trace whose first data line names its columns (C1 C2 ...).</summary>
        private static string[] NamedTrace(string path, int period, int firstStep, double offset, double factor, Action<string, List<cPoint>> add)
        {
            List<string> lines = DataLines(path).ToList();
            string[] names = Values(lines[0]);
            string[] check = Table(lines.Skip(1), out List<double[]> rows);
            if (check[0] != "OK") return check;
            if (rows.Count == 0 || rows[0].Length != names.Length)
                return new string[] { "Fail", "Error:" + Path.GetFileName(path) + " has " + names.Length + " names and no matching values.:0" };
            for (int c = 0; c < names.Length; c++)
                add(names[c], Serie(rows, c, period, firstStep, offset, factor));
            return check;
        }

        /// <summary>A .cptrace/.cttrace: header "timescale:p:unit, NoF:f, NoV:v", then f × v columns, voltage fastest.</summary>
        private static string[] CoreTrace(string path, int firstStep, double offset, Action<string, List<cPoint>> add)
        {
            List<string> lines = DataLines(path).ToList();
            string[] header = lines[0].Split(',');
            int period = int.Parse(header[0].Split(':')[1].Trim(), CultureInfo.InvariantCulture);
            int voltages = int.Parse(header[2].Split(':')[1].Trim(), CultureInfo.InvariantCulture);
            string[] check = Table(lines.Skip(1), out List<double[]> rows);
            if (check[0] != "OK") return check;
            for (int c = 0; c < rows[0].Length; c++)
                add("(F " + (c / voltages + 1) + ",V" + (c % voltages + 1) + ")", Serie(rows, c, period, firstStep, offset));
            return check;
        }

        #endregion

        #region Scheduler run

        /// <summary>
        /// Checks the HotSpot settings when HotSpot or hotfloorplan is used: the folder holds the
        /// tools (hotspot.exe and hotfloorplan.exe in both modes, as the configuration check wants)
        /// and hotspot.config, and the initial temperature is in [228..450] K. HOTSPOTMESSAGES gets
        /// { "HOTSPOT:OK", "Proceed:..." or "Warning:..." } or { "HOTSPOT:FAIL", "Error:...", "HotSpot:Error:&lt;text&gt;" ... };
        /// HOTSPOTPARAMETERS gets { WIN or WSL, HotSpot, hotfloorplan, initial temperature, grid }.
        /// </summary>
        public void checkHotspotParameters(string socPath, bool enHotspot, string hotspotPath, bool windows, string initTemp, bool enFloorplan, bool grid)
        {
            SCResults.HOTSPOTPARAMETERS = new string[] { windows ? "WIN" : "WSL", enHotspot.ToString().ToLower(), enFloorplan.ToString().ToLower(), initTemp, grid.ToString().ToLower() };
            if (!enHotspot && !enFloorplan)
            {
                SCResults.HOTSPOTMESSAGES = new string[] { "HOTSPOT:OK", "Proceed:HotSpot is not used." };
                return;
            }
            var errors = new List<string>();
            if (string.IsNullOrEmpty(hotspotPath) || !Directory.Exists(hotspotPath))
                errors.Add("HotSpot:Error:The HotSpot folder is not set or does not exist. Check the HotSpot path.");
            else
            {
                foreach (string tool in new[] { "hotspot.exe", "hotfloorplan.exe", "hotspot.config" })
                    if (!File.Exists(Path.Combine(hotspotPath, tool)))
                        errors.Add("HotSpot:Error:" + tool + " is not in the HotSpot folder.");
            }
            double kelvin;
            if (!double.TryParse(initTemp, NumberStyles.Float, CultureInfo.InvariantCulture, out kelvin) || kelvin < 228 || kelvin > 450)
                errors.Add("HotSpot:Error:The initial temperature should be a number of Kelvin in the range [228..450].");
            if (errors.Count > 0)
                SCResults.HOTSPOTMESSAGES = new string[] { "HOTSPOT:FAIL", "Error:Check the HotSpot settings in the Configuration tab." }.Concat(errors).ToArray();
            else if (!enFloorplan)
                SCResults.HOTSPOTMESSAGES = new string[] { "HOTSPOT:OK", "Warning:hotfloorplan is off; the floorplan places the cores in rows." };
            else
                SCResults.HOTSPOTMESSAGES = new string[] { "HOTSPOT:OK", "Proceed:HotSpot settings OK." };
        }

        /// <summary>
        /// Checks that the TDM frequencies of the design checked last (TDM_FQ) do not exceed the
        /// maximum ATE frequency of the TAM checked last (MAX_ATE_F). FREQCOMPMESSAGES gets
        /// { "OK", "Proceed:..." } or { "FAIL", "Error:..." }.
        /// </summary>
        public void checkFrequencyCompatibility(createSoC soc)
        {
            SoCFQLevels levels = checker.CheckedFQ;
            ATEF ate = checker.CheckedATEF;
            if (levels.SoCTDMFQ.Length == 0 || ate.Unit == "" || levels.Unit == "")
            {
                SCResults.FREQCOMPMESSAGES = new string[] { "FAIL", "Error:Select the design and its TAM configuration first." };
                return;
            }
            double maximum = levels.SoCTDMFQ.Max() * mu.unitsByAbrev[levels.Unit].c;
            double ateFrequency = ate.F * mu.unitsByAbrev[ate.Unit].c;
            if (maximum > ateFrequency)
                SCResults.FREQCOMPMESSAGES = new string[] { "FAIL", "Error:The TDM frequency " + levels.SoCTDMFQ.Max() + levels.Unit + " exceeds the maximum ATE frequency " + ate.F + ate.Unit + "." };
            else
                SCResults.FREQCOMPMESSAGES = new string[] { "OK", "Proceed:Frequencies are compatible." };
        }

        /// <summary>Checks the scheduler's configuration file (.c2d) into CONFIGMESSAGES.</summary>
        public void checkConfigSyntax(string configPath, createSoC soc)
        {
            SCResults.CONFIGMESSAGES = checker.checkConfigSyntax(Doc(configPath));
        }

        #endregion
    }
}
