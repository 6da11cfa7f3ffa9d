/*
 * Runs design creation and its checks through the same calls the main window makes. A benchmark
 * .init2D goes through SyntaxChecker for syntax and HotSpot settings, then createSoC derives the
 * .soc and its companion files, and SyntaxChecker checks those outputs again. Other tests cover
 * HotSpot command lines built by hotspotConf2D, the thermal total written from a HotSpot trace,
 * ATE frequency compatibility and config.c2d checks. Most results are read from
 * SyntaxChecker.SCResults message arrays whose first element is a status and whose later elements
 * are colon-separated messages.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TDMSLibrary2DSoC;
using Xunit;

namespace _2DTDMScheduler.Tests
{
    /// <summary>Design creation and the scheduler run, through the calls MainWindow makes.</summary>
    public class DesignCreationTests
    {
        /// <summary>createSoCfromIPCores without hotfloorplan: check, derive, then conclude as the polling loop does.</summary>
        private static IP2DSoC Create(DesignFiles files, createSoC soc2d, string init2D, out string socPath)
        {
            var sycheck = new SyntaxChecker();
            // The .soc goes into a subfolder of its own, which must exist before derivation writes
            // the .soc, .tam, .flp and .p files there.
            socPath = Path.Combine(files.Folder, "chip", "chip.soc");
            Directory.CreateDirectory(Path.GetDirectoryName(socPath));
            sycheck.checkInit2DSyntax(init2D, socPath);
            Assert.Equal("Proceed", sycheck.SCResults.INITMESSAGES[1].Split(':')[0]);
            // The order matters: init2D must pass first, and the HOTSPOTPARAMETERS this call fills
            // are what Derive2DIPSoCWFP receives.
            sycheck.checkHotspotParameters(socPath, false, "", true, "318.15", false, false);
            Assert.Equal("HOTSPOT:OK", sycheck.SCResults.HOTSPOTMESSAGES[0]);
            IP2DSoC design = soc2d.Derive2DIPSoCWFP(socPath, init2D, "", sycheck.SCResults.HOTSPOTPARAMETERS);
            // A design whose core messages end in ":Error" is returned without concluding, so
            // callers can read its errors.
            if (!design.COREMESSAGE.Any(m => m.EndsWith(":Error"))) soc2d.concludeFloorplanWFP(design);
            return design;
        }

        [Fact]
        public void BenchmarkDesignGivesFilesThatPassTheirChecks()
        {
            using (var files = new DesignFiles())
            {
                // Only cpu gets a power trace; dsp has none, which the .soc check reports below.
                files.Write("cpu.cdf", DesignFiles.CoreData(20));
                files.Write("dsp.cdf", DesignFiles.CoreData(40));
                files.Write("cpu.cptrace", DesignFiles.CpuTrace);
                IP2DSoC design = Create(files, new createSoC(), files.Write("bench.init2D", DesignFiles.Init2D), out string socPath);
                Assert.Empty(design.COREMESSAGE);

                var sycheck = new SyntaxChecker();
                sycheck.checkSoCSyntax(socPath);
                Assert.Equal("OK", sycheck.SCResults.SOCMESSAGES[0]);
                // The missing dsp profile is only a message: the status in SOCMESSAGES[0] is still
                // OK.
                Assert.Contains("No Core Test Power Profile for dsp", sycheck.SCResults.SOCMESSAGES[1]);
                Assert.True(sycheck.SCResults.FLAGENABLED[0] && sycheck.SCResults.FLAGENABLED[4] && sycheck.SCResults.FLAGENABLED[12]);
                sycheck.checkTAMSyntax(Path.ChangeExtension(socPath, ".tam"), socPath);
                Assert.Equal(new[] { "OK", "Proceed:Syntax OK. " }, sycheck.SCResults.TAMMESSAGES);
                var blocks = new List<cRectangle>();
                Assert.Equal("OK", sycheck.checkFLPSyntax(Path.ChangeExtension(socPath, ".flp"), blocks)[0]);
                // GEOMETRY's 2 by 3 mm comes out in metres: 0.002 by 0.003.
                Assert.Equal(new[] { 0.002, 0.003 }, new[] { blocks[1].width, blocks[1].height });
                Assert.Contains("TI_TIME:[(C1,F1,V1) 20 ", File.ReadAllText(socPath));
                // The .p file holds one line per core; 1.2 is the largest P_CORE entry of
                // CoreData, which both core types share.
                Assert.Equal(new[] { "C1 1.2", "C2 1.2" }, File.ReadAllLines(Path.ChangeExtension(socPath, ".p")));
            }
        }

        [Fact]
        public void IPCoreFilesGiveADesignAndAFaultyOneItsCdfError()
        {
            using (var files = new DesignFiles())
            {
                string cores = Path.Combine(files.Folder, "cores");
                Directory.CreateDirectory(cores);
                string cpu = Path.Combine(cores, "cpu.cdf"), dsp = Path.Combine(cores, "dsp.cdf");
                File.WriteAllText(cpu, DesignFiles.CoreData(20));
                File.WriteAllText(dsp, DesignFiles.CoreData(40));
                File.WriteAllText(Path.Combine(cores, "dsp.cptrace"), DesignFiles.DspTrace);
                // CoreDataFiles names the .cdf files explicitly, from a folder other than the one
                // holding init2D.
                var soc2d = new createSoC { CoreDataFiles = new[] { cpu, dsp } };
                IP2DSoC design = Create(files, soc2d, files.Write("ip.init2D", DesignFiles.Init2D), out string socPath);
                Assert.Empty(design.COREMESSAGE);
                // The dsp trace lying beside dsp.cdf is copied beside the new .soc.
                Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(socPath), "dsp.cptrace")));
                var sycheck = new SyntaxChecker();
                sycheck.checkSoCSyntax(socPath);
                Assert.Equal("OK", sycheck.SCResults.SOCMESSAGES[0]);

                // A comment line is not an island: the two islands of V_ASSIGN still pass.
                File.WriteAllText(dsp, DesignFiles.CoreData(40).Replace("GEOMETRY:[0 0 2 3]:mm\n", ""));
                design = Create(files, soc2d, files.Write("ip.init2D", "# two islands\n" + DesignFiles.Init2D), out socPath);
                // Removing GEOMETRY from dsp.cdf gives exactly one core message, and it ends in
                // ":Error".
                string error = Assert.Single(design.COREMESSAGE);
                Assert.StartsWith("CDF:dsp  GEOMETRY should incorporated in core data file.", error);
                Assert.EndsWith(":Error", error);
            }
        }

        [Theory]
        [InlineData(true, true, "318.15", "HOTSPOT:OK", "Proceed")]
        [InlineData(true, false, "318.15", "HOTSPOT:OK", "Warning")]
        [InlineData(false, true, "500", "HOTSPOT:FAIL", "Error")]
        public void HotSpotSettingsAreChecked(bool windows, bool floorplan, string initTemp, string status, string kind)
        {
            using (var files = new DesignFiles())
            {
                // Empty files are enough for the checks that HotSpot's tools and config exist in
                // the folder.
                foreach (string tool in new[] { "hotspot.exe", "hotfloorplan.exe", "hotspot.config" }) files.Write(tool, "");
                var sycheck = new SyntaxChecker();
                sycheck.checkHotspotParameters("chip.soc", true, files.Folder, windows, initTemp, floorplan, false);
                string[] messages = sycheck.SCResults.HOTSPOTMESSAGES;
                Assert.Equal(status, messages[0]);
                Assert.Equal(kind, messages[1].Split(':')[0]);
                if (kind == "Error")
                    Assert.Equal(new[] { "The initial temperature should be a number of Kelvin in the range [228..450]." }, messages.Skip(2).Select(m => m.Split(':')[2]));
            }
        }

        [Fact]
        public void HotSpotRunsHaveTheOptionCountsTheConsoleTellsApart()
        {
            // The option array's first entry selects WIN or WSL; in these calls, a last entry of
            // true adds the grid model.
            var block = new hotspotConf2D(@"C:\d\chip\chip.soc", @"C:\hs", new[] { "WIN", "true", "false", "318.15", "false" });
            List<ProcessStartInfo> windows = block.InstantTemperatureWFP();
            Assert.Equal(Path.Combine(@"C:\hs", "hotspot.exe"), windows[0].FileName);
            // Splitting on '-' counts options plus one: 5 and 7 pieces mean 4 and 6 options, which
            // holds only while no path contains a hyphen.
            Assert.Equal(new[] { 5, 7 }, windows.Select(r => r.Arguments.Split('-').Length));
            Assert.DoesNotContain("model_type grid", windows[1].Arguments);

            var grid = new hotspotConf2D(@"C:\d\my chip\chip.soc", @"C:\hs", new[] { "WSL", "true", "false", "318.15", "true" });
            List<ProcessStartInfo> wsl = grid.InstantTemperatureWSL();
            // Under WSL the Windows path C:\hs becomes /mnt/c/hs after the wsl command.
            Assert.Equal("wsl /mnt/c/hs/hotspot.exe", wsl[0].FileName);
            Assert.Equal(new[] { 7, 9 }, wsl.Select(r => r.Arguments.Split('-').Length));
            Assert.Contains("model_type grid", wsl[0].Arguments);
            // A path with a space, "my chip", is quoted in the translated argument.
            Assert.Contains("-p \"/mnt/c/d/my chip/chip.ptrace\"", wsl[1].Arguments);
        }

        [Fact]
        public void ThermalTotalIsWrittenFromHotSpotsTrace()
        {
            using (var files = new DesignFiles())
            {
                // Three cores, C1 and C2 on I1 and C3 on I2, so I1's temperature comes from two
                // cores.
                string soc = files.Write("chip.soc", "ISLAND_ASSIGN:[(C1) I1 (C2) I1 (C3) I2]\n");
                files.Write("config.c2d", "PtracePeriod=10:us\n");
                string ttrace = files.Write("chip.ttrace", "C1\tC2\tC3\n47.00\t52.00\t50.00\n60.00\t55.00\t58.00\n");
                var hotspot = new hotspotConf2D(soc, files.Folder, new[] { "WIN", "true", "false", "318.15", "false" });
                hotspot.WriteSoCTtotalFile(soc, "318.15");

                var sycheck = new SyntaxChecker();
                var columns = new List<List<double>>();
                string ttotal = Path.ChangeExtension(soc, ".ttotal2D");
                Assert.Equal("OK", sycheck.checkTtotalSyntax(ttotal, columns)[0]);
                // Traced: each column starts at 318.15 K = 45 °C; I1 takes the larger of C1 and C2
                // per row, 52 then 60; I2 is C3, 50 then 58; the SoC column is the largest of all,
                // 52 then 60.
                Assert.Equal(new[] { 45.0, 52, 60 }, columns[0]);
                Assert.Equal(new[] { 45.0, 50, 58 }, columns[1]);
                Assert.Equal(new[] { 45.0, 52, 60 }, columns[2]);
                // The total's time scale comes from config.c2d: 10 us.
                Assert.Equal(10, sycheck.getTimeScale(ttotal).period);

                // A failed HotSpot run leaves no trace, and then no total is written.
                File.Delete(ttrace);
                File.Delete(ttotal);
                hotspot.WriteSoCTtotalFile(soc, "318.15");
                Assert.False(File.Exists(ttotal));
            }
        }

        [Theory]
        [InlineData("200", "OK")]
        [InlineData("150", "FAIL")]
        public void FrequenciesAreCheckedAgainstTheAte(string ateFrequency, string status)
        {
            using (var files = new DesignFiles())
            {
                var sycheck = new SyntaxChecker();
                sycheck.checkSoCSyntax(files.Write("chip.soc", DesignFiles.SoC));
                sycheck.checkTAMSyntax(files.Write("chip.tam", DesignFiles.TAM.Replace("MAX_ATE_F:200", "MAX_ATE_F:" + ateFrequency)), "chip.soc");
                sycheck.checkFrequencyCompatibility(new createSoC());
                // A 200 MHz ATE gives OK and 150 MHz gives FAIL; the SoC's highest TDM_FQ and
                // F_ISLAND level is 200 MHz.
                Assert.Equal(status, sycheck.SCResults.FREQCOMPMESSAGES[0]);
            }
        }

        [Fact]
        public void ConfigurationAsRunWritesItPassesItsCheck()
        {
            using (var files = new DesignFiles())
            {
                string soc = files.Write("chip.soc", DesignFiles.SoC), tam = files.Write("chip.tam", DesignFiles.TAM);
                string scheduler = files.Write("2DTDMConsole.exe", "");
                files.Write("hotspot.exe", "");
                files.Write("hotfloorplan.exe", "");
                // The lines create_configFile writes with the Configuration tab's defaults.
                string config = files.Write("config.c2d", string.Join("\n", "soc=" + soc, "tam=" + tam, "Method=GRD", "GRDImpl=Enhanced", "SAImpl=Normal",
                    "ChangedTasks=5", "NoReruns=1", "Step=0.95", "InitTemp=100", "SAMidResults=false", "Binheight=1", "RPImpl=BottomLeftRule",
                    "PtraceEnable=true", "PtracePeriod=10:us", "UseIntervals=false", "EnableStateRetention=true", "WrapperImpact=false",
                    "ThermalEnable=true", "RegisterOutput=false", "PowerEnable=true", "PowerConstraint=TotalSoC 1000:uW", "InitFreq=max",
                    "hotspotParam=WIN:false:false:318.15:2:false", "SchedulerPath=" + scheduler, "HotSpotPath=" + files.Folder, "Units=nm,um,V,MHz,us,uW,um^2"));
                var sycheck = new SyntaxChecker();
                // The file's dot decimals read the same where the decimal separator is a comma.
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The culture is put back in finally, so a failing check does not leave later code
                // on this thread reading numbers as de-DE.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                try { sycheck.checkConfigSyntax(config, new createSoC()); }
                finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
                // The default settings give warnings but no error messages.
                Assert.Equal("config:Warnings", sycheck.SCResults.CONFIGMESSAGES[0]);
                Assert.DoesNotContain(sycheck.SCResults.CONFIGMESSAGES, m => m.StartsWith("Error"));

                File.AppendAllText(config, "\nMethod GRD\n");
                sycheck.checkConfigSyntax(config, new createSoC());
                Assert.Equal("config:FAIL", sycheck.SCResults.CONFIGMESSAGES[0]);
                Assert.Contains("Error:Check Parameters-Wrong syntax or some value is missing.:27", sycheck.SCResults.CONFIGMESSAGES);
            }
        }
    }
}
