/*
 * Each test writes small design files, runs a SyntaxChecker method over them to fill a list, then
 * hands that list to a chart class and inspects the OxyPlot model it builds. Results come back as
 * string arrays whose first element is "OK" or "Fail" and whose second element holds the message.
 * Private chart state the tests need is written through reflection by SetPrivate, so the charts
 * run without their loading dialogs. The theory at the end feeds one malformed file of each of
 * four kinds to its checker and matches the start of the error.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OxyPlot.Series;
using TDMSLibrary2DSoC;
using Xunit;

namespace _2DTDMScheduler.Tests
{
    /// <summary>Each chart's loader fills the list that the chart then plots.</summary>
    public class ChartLoaderTests
    {
        /// <summary>
        /// Looks up a non-public instance field by name on the object's runtime type; a misspelt
        /// name makes GetField return null, so the call throws and the test fails instead of
        /// silently doing nothing.
        /// </summary>
        private static void SetPrivate(object target, string field, object value)
        {
            target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
        }

        [Fact]
        public void ScheduleLinesFeedTheScheduleChart()
        {
            // Disposing DesignFiles deletes its temporary folder, so each test starts from an
            // empty folder of its own.
            using (var files = new DesignFiles())
            {
                // Header lines carry value and unit; each later line is island,core,voltage
                // followed by x, y, width and height, as the parsed cRectangle below shows.
                string r2d = files.Write("chip.r2d", "Runtime:12.5:ms\nSchedule_Time:100:us\nLower_Bound:80:us\nBus:2\nATE_F:200:MHz\nI1,C1,V1 0 40 100 40\nI2,C2,V2 100 60 100 60\n");
                var checker = new SyntaxChecker();
                Assert.Equal("OK", checker.CheckTestsFromFile(r2d)[0]);
                cRectangle test = checker.checkScheduleLinesSyntax("I2,C2,V2 100 60 100 60");
                // Traced: "I2,C2,V2 100 60 100 60" gives island 2 as an integer, core C2, voltage
                // V2, position (100, 60) and size 100 by 60.
                Assert.Equal(new object[] { 2, "C2", "V2", 100.0, 60.0, 100.0, 60.0 }, new object[] { test.island, test.core, test.voltage, test.p.x, test.p.y, test.width, test.height });

                // readTestsFromFile opens a dialog, so the state it leaves is set here.
                var graph = new scheduleGraph();
                // The rectangles go into solution in the same order as in the file.
                graph.solution.Add(checker.checkScheduleLinesSyntax("I1,C1,V1 0 40 100 40"));
                graph.solution.Add(test);
                // The units, bus count and maximum ATE frequency are the fields the chart reads
                // when it builds its axes.
                SetPrivate(graph, "unitF", "MHz");
                SetPrivate(graph, "unitT", "us");
                SetPrivate(graph, "busNo", 2);
                SetPrivate(graph, "maxF", 200);
                ((List<string>)typeof(scheduleGraph).GetField("graphtitles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(graph)).Add("Test Schedule of chip");
                graph.FromItems();
                Assert.Equal(2, graph.scheduleModel.Series.Count);
                // The axis maximum is compared to 66 with six decimal places of precision.
                Assert.Equal(66, graph.scheduleModel.Axes[1].Maximum, 6);

                // A click between samples reads the island powers at that point of the 10 us samples.
                graph.totalpower.Add(new List<double> { 100, 200, 300 });
                // Each inner list holds one island's samples in order, so the first list is read
                // at 0, 10 and 20 us.
                graph.totalpower.Add(new List<double> { 50, 50, 50 });
                SetPrivate(graph, "timescale", new TimeScale(10, "us"));
                // The method is private, hence the reflection. 12.5 us lies a quarter of the way
                // from the 10 us sample to the 20 us one, so the expected 225 matches 200 + 0.25 ×
                // 100, and the flat second list stays at 50, printed with two decimals.
                string readout = (string)typeof(scheduleGraph).GetMethod("Calculate2DSchedulePowerTemperature", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(graph, new object[] { 12.5 });
                Assert.Contains("(12.5us, (225.00uW, 50.00uW))", readout);

                // A cleared chart forgets the design's thermal profile with its schedule.
                graph.SoCThermalName = files.Write("chip.ttotal2D", "45 45 45\n");
                // The thermal file really exists here, so an empty name afterwards can come only
                // from ClearModel.
                graph.ClearModel();
                Assert.Equal("", graph.SoCThermalName);
            }
        }

        [Fact]
        public void PowerFilesFeedThePowerChart()
        {
            using (var files = new DesignFiles())
            {
                var checker = new SyntaxChecker();
                // The time scale of the other files is read from this config.c2d beside them: 10
                // us per row.
                files.Write("config.c2d", "PtraceEnable=true\nPtracePeriod=10:us\n");
                string ptotal = files.Write("chip.ptotal2D", "0.5 0.7 1.2\n0.6 0.8 1.4\n");
                var graph = new powerGraph();
                // This overload fills the chart's own pm list with one pMeasurementSet per column,
                // named I1, I2 and TP.
                Assert.Equal("OK", checker.checkPtotalSyntax(File.ReadAllLines(ptotal), checker.getTimeScale(ptotal), graph.pm)[0]);
                Assert.Equal(new[] { "I1", "I2", "TP" }, graph.pm.Select(p => p.coreId));
                graph.SoC2DLoadpmGraphs(ptotal);
                Assert.Equal(3, graph.powerModel.Series.Count);
                // Series 2 is the TP column; two file rows give points at 0, 10 and 20 us, and the
                // last point's 1.4 is expected as 1.4e6.
                var total = (LineSeries)graph.powerModel.Series[2];
                Assert.Equal(new[] { 0.0, 10, 20 }, total.Points.Select(p => p.X));
                Assert.Equal(1.4e6, total.Points[2].Y, 3);
                // A cancelled file dialog leaves the chart's name empty: no time scale, no throw.
                Assert.Equal(0, checker.getTimeScale("").period);

                var islands = new List<List<double>>();
                // This overload takes a multiplier and fills island columns only: two lists for
                // three columns, each value times 1000, so 0.5 and 0.6 become 500 and 600.
                Assert.Equal("OK", checker.checkPtotalSyntax(ptotal, 1000f, islands)[0]);
                Assert.Equal(new[] { 500.0, 600 }, islands[0]);
                Assert.Equal(2, islands.Count);

                var cores = new List<pMeasurementSet>();
                // Tab-separated core names, then one row per sample; the second core's values are
                // kept unscaled, 0.4 and 0.6.
                string ptrace = files.Write("chip.ptrace", "C1\tC2\n0.5\t0.4\n0.7\t0.6\n");
                Assert.Equal("OK", checker.checkPtraceSyntax(ptrace, checker.getTimeScale(ptrace), cores)[0]);
                Assert.Equal(new[] { "C1", "C2" }, cores.Select(p => p.coreId));
                Assert.Equal(new[] { 0.4, 0.6 }, cores[1].powerSerie.Select(p => p.y));

                // columns is the chart's own pm list, so clearing it and parsing into it puts the
                // cptrace columns where SoC2DLoadpmGraphs reads them.
                var columns = graph.pm;
                columns.Clear();
                string cptrace = files.Write("cpu.cptrace", DesignFiles.CpuTrace);
                // CpuTrace has four values per row, one per frequency and voltage pair, named in
                // the order (F 1,V1), (F 1,V2), (F 2,V1), (F 2,V2); its three rows get x values
                // 10, 20 and 30, so they start one period in.
                Assert.Equal("OK", checker.checkCPtraceSyntaxSimple(cptrace, columns)[0]);
                Assert.Equal(new[] { "(F 1,V1)", "(F 1,V2)", "(F 2,V1)", "(F 2,V2)" }, columns.Select(p => p.coreId));
                Assert.Equal(new[] { 10.0, 20, 30 }, columns[0].powerSerie.Select(p => p.x));

                // A curve unchecked and checked again keeps the title and colour it had in the chart.
                SetPrivate(graph, "graphtitles", columns.Select(p => p.coreId + " Power Graph").ToArray());
                graph.SoC2DLoadpmGraphs(cptrace);
                var charted = (LineSeries)graph.powerModel.Series[2];
                graph.RemoveCorePowerCurve(columns[2]);
                graph.AddCorePowerCurve(columns[2]);
                // The curve that is added again is read from index 3, after the others, and must
                // match the title and colour recorded before its removal.
                var readded = (LineSeries)graph.powerModel.Series[3];
                Assert.Equal(new object[] { "(F 2,V1) Power Graph", charted.Color }, new object[] { readded.Title, readded.Color });
            }
        }

        [Fact]
        public void ThermalFilesFeedTheThermalChart()
        {
            using (var files = new DesignFiles())
            {
                var checker = new SyntaxChecker();
                string config = files.Write("config.c2d", "PtraceEnable=true\nPtracePeriod=10:us\n");
                // Two rows of three columns: island I1, island I2 and the SoC.
                string ttotal = files.Write("chip.ttotal2D", "45.00 45.00 45.00\n50.5 60.25 60.25\n");
                var graph = new thermalGraph();
                Assert.Equal("OK", checker.checkTtotalSyntax(ttotal, checker.getTimeScale(ttotal), graph.tm)[0]);
                Assert.Equal(new[] { "I1", "I2", "SoC" }, graph.tm.Select(t => t.coreId));
                graph.SoC2DLoadtmGraphs(ttotal);
                Assert.Equal(3, graph.thermalModel.Series.Count);
                // Unlike the power total, two rows give just two points here, at 0 and 10 us.
                Assert.Equal(new[] { 0.0, 10 }, ((LineSeries)graph.thermalModel.Series[2]).Points.Select(p => p.X));

                var columns = new List<List<double>>();
                // Without a time scale the columns come back as raw lists; the third column reads
                // 45 and 60.25 as written.
                Assert.Equal("OK", checker.checkTtotalSyntax(ttotal, columns)[0]);
                Assert.Equal(new[] { 45.0, 60.25 }, columns[2]);

                // HotSpot's transient trace: block names, then one row of degrees Celsius per period.
                // A core curve unchecked and checked again keeps the title and colour it had in the chart.
                graph.tm.Clear();
                string cttrace = files.Write("cpu.cttrace", DesignFiles.CpuTrace);
                // The same four-column CpuTrace read as a thermal trace names its curves like the
                // power columns, so tm[2] is (F 2,V1).
                Assert.Equal("OK", checker.checkCTtraceSyntaxSimple(cttrace, graph.tm)[0]);
                SetPrivate(graph, "graphtitles", graph.tm.Select(t => t.coreId + " Thermal Graph").ToArray());
                graph.SoC2DLoadtmGraphs(cttrace);
                var charted = (LineSeries)graph.thermalModel.Series[2];
                graph.RemoveCorethermalCurve(graph.tm[2]);
                graph.AddCorethermalCurve(graph.tm[2]);
                var readded = (LineSeries)graph.thermalModel.Series[3];
                Assert.Equal(new object[] { "(F 2,V1) Thermal Graph", charted.Color }, new object[] { readded.Title, readded.Color });

                var cores = new List<tMeasurementSet>();
                string ttrace = files.Write("chip.ttrace", "C1\tC2\n45.50\t47.00\n46.25\t49.75\n");
                // checkTimeScale passes while config.c2d with a PtracePeriod lies beside the
                // trace.
                Assert.Equal("OK", checker.checkTimeScale(ttrace)[0]);
                Assert.Equal("OK", checker.checkTtraceSyntax(ttrace, checker.getTimeScale(ttrace), cores)[0]);
                // Rows of a .ttrace get x values 10 and 20, one period in, while the .ttotal2D
                // rows above started at 0.
                Assert.Equal(new[] { 10.0, 20 }, cores[1].thermalSerie.Select(p => p.x));
                Assert.Equal(new[] { 47.0, 49.75 }, cores[1].thermalSerie.Select(p => p.y));

                File.Delete(config);
                // With config.c2d deleted the same file fails, and the message names the missing
                // config.c2d setting.
                string[] missing = checker.checkTimeScale(ttrace);
                Assert.Equal("Fail", missing[0]);
                Assert.Contains("config.c2d with PtracePeriod", missing[1]);
            }
        }

        [Fact]
        public void FloorplanFilesFeedTheFloorplanChart()
        {
            using (var files = new DesignFiles())
            {
                var checker = new SyntaxChecker();
                // The .soc is written so getislandspercore can read which island each core belongs
                // to.
                string soc = files.Write("chip.soc", DesignFiles.SoC);
                // HotSpot floorplan lines: block name, width, height, left and bottom, in metres.
                string flp = files.Write("chip.flp", "C1\t0.002\t0.003\t0\t0\nC2\t0.002\t0.003\t0.002\t0\n");
                files.Write("config.c2d", "PtracePeriod=5:ns\n");
                var graph = new floorplanGraph();
                Assert.Equal("OK", checker.checkFLPSyntax(flp, graph.benchsolution)[0]);
                Assert.Equal(0.002, graph.benchsolution[1].p.x);
                // C1 on I1 and C2 on I2 give detector ids 0 and 1.
                List<cMeasurement> islands = IP2DSoCData.GetCoreDataAndIsland(graph.benchsolution, graph.getislandspercore(soc));
                Assert.Equal(new[] { 0, 1 }, islands.Select(m => m.DetectorId));
                // The floorplan's playback period also comes from config.c2d: 5 ns here.
                TimeScale playback = checker.getTimeScale(flp);
                Assert.Equal(new object[] { 5, "ns" }, new object[] { playback.period, playback.unit });

                // Thermal playback of one design, then of another, into the floorplan's one list.
                var frames = new List<tMeasurementSet>();
                Assert.Equal("OK", checker.checkTtraceSyntaxFP(files.Write("chip.ttrace", "C1\tC2\n45.50\t47.00\n"), playback, frames)[0]);
                Assert.Equal("OK", checker.checkTtraceSyntaxFP(files.Write("other.ttrace", "C1\tC2\n50.00\t52.00\n"), playback, frames)[0]);
                // After two loads into one list the values read are 50 and 52, both from the
                // second file, so the second load replaces the first design's frames instead of
                // adding to them.
                Assert.Equal(new[] { 50.0, 52.0 }, frames.Select(t => t.thermalSerie[0].y));

                var temperatures = new Dictionary<string, float>();
                // With two blocks only the first two lines are kept, so the iface_C1 line is left
                // out; Kelvin becomes Celsius, so 328.15 − 273.15 = 55.
                Assert.Equal("OK", checker.checkSteadyTSyntax(files.Write("chip.fsteady", "C1\t318.15\nC2\t328.15\niface_C1\t300\n"), 2, temperatures)[0]);
                Assert.Equal(new[] { "C1", "C2" }, temperatures.Keys);
                Assert.Equal(55.0f, temperatures["C2"], 3);
                // The grid file's Layer 0 values, 318.15 and 319.15 K, replace the two entries as
                // 45 and 46 °C; Layer 1 does not reach the result.
                Assert.Equal("OK", checker.checkGridSteadyTSyntax(files.Write("chip.grid.fsteady", "Layer 0:\n0\t318.15\n1\t319.15\n\nLayer 1:\n0\t310.15\n1\t311.15\n"), temperatures)[0]);
                // Rounding to two decimals absorbs float error from the Kelvin-to-Celsius
                // subtraction.
                Assert.Equal(new[] { 45.0f, 46.0f }, temperatures.Values.Select(t => (float)System.Math.Round(t, 2)));
            }
        }

        [Theory]
        [InlineData("chip.ptotal2D", "0.5 0.7\n0.5 abc\n", "Error:Check syntax in .ptotal2D file (Line 2)")]
        [InlineData("chip.flp", "C1\t0.002\t0.003\t0\n", "Error:Check syntax in .flp file (Line 1)")]
        [InlineData("chip.ttrace", "C1 C2\n318.15\n", "Error:Check syntax in .ttrace file")]
        [InlineData("chip.fsteady", "C1\t318.15\n", "Error:chip.fsteady has fewer temperatures than blocks")]
        public void MalformedFileGivesItsCheckersError(string name, string text, string error)
        {
            using (var files = new DesignFiles())
            {
                string path = files.Write(name, text);
                var checker = new SyntaxChecker();
                string[] result;
                // The extension picks the checker; the default branch covers the .fsteady case.
                switch (Path.GetExtension(name))
                {
                    case ".ptotal2D": result = checker.checkPtotalSyntax(path, 1f, new List<List<double>>()); break;
                    case ".flp": result = checker.checkFLPSyntax(path, new List<cRectangle>()); break;
                    case ".ttrace": result = checker.checkTtraceSyntax(path, new TimeScale(10, "us"), new List<tMeasurementSet>()); break;
                    default: result = checker.checkSteadyTSyntax(path, 2, new Dictionary<string, float>()); break;
                }
                Assert.Equal("Fail", result[0]);
                // StartsWith is used because the message can go on after the expected prefix.
                Assert.StartsWith(error, result[1]);
            }
        }
    }
}
