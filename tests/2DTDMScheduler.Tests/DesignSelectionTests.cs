/*
 * Tests the design-selection checks of SyntaxChecker by writing a design and its core traces into
 * a DesignFiles folder and running checkSoCSyntax on them. Each test then reads the SCResults
 * message pair, whose first entry is "OK" or "FAIL" and whose second carries the detail, along
 * with the FLAGENABLED and FLAGCHECKED switch arrays. The design is checked before checkTAMSyntax,
 * which is given the same design path and sets the wrapper switches. handlecptrace is also called
 * on its own, where it returns its message pair.
 */
using TDMSLibrary2DSoC;
using Xunit;

namespace _2DTDMScheduler.Tests
{
    /// <summary>"Select design" and "Select TAM configuration", as MainWindow runs them on one SyntaxChecker.</summary>
    public class DesignSelectionTests
    {
        /// <summary>
        /// The traces are written before the design is checked because checkSoCSyntax looks for
        /// them: leaving out the cpu trace gives a warning for cpu. The returned checker keeps its
        /// results, so a TAM check can follow on it.
        /// </summary>
        private static SyntaxChecker SelectDesign(DesignFiles files, string soc, bool withCpuTrace = true, string cpuTrace = DesignFiles.CpuTrace)
        {
            if (withCpuTrace) files.Write("cpu.cptrace", cpuTrace);
            files.Write("dsp.cptrace", DesignFiles.DspTrace);
            // checkSoCSyntax reports through SCResults, so a fresh results object is set here
            // before the call.
            var checker = new SyntaxChecker { SCResults = new SyntaxCheckerResults() };
            checker.checkSoCSyntax(files.Write("chip.soc", soc));
            return checker;
        }

        [Fact]
        public void ValidDesignTurnsOnEveryFeatureItHolds()
        {
            using (var files = new DesignFiles())
            {
                SyntaxChecker checker = SelectDesign(files, DesignFiles.SoC);
                Assert.Equal(new[] { "OK", "Proceed:Syntax OK." }, checker.SCResults.SOCMESSAGES);
                // The switch arrays have 14 and 8 entries. The last entry of each stays false
                // after a design check, because only the TAM check sets the wrapper switches (see
                // the TAM test).
                Assert.Equal(new[] { true, true, true, true, true, true, true, true, true, true, true, true, true, false }, checker.SCResults.FLAGENABLED);
                Assert.Equal(new[] { true, true, true, true, true, true, true, false }, checker.SCResults.FLAGCHECKED);
            }
        }

        [Theory]
        [InlineData("SR_TIME", "State Retention switch", 0)]
        [InlineData("P_ISLAND", "Power limit per island", 12)]
        public void MissingOptionalKeyWarnsAndTurnsItsSwitchOff(string key, string feature, int flag)
        {
            using (var files = new DesignFiles())
            {
                // Splitting on '\n' after stripping '\r' drops every line that starts with the
                // key, whichever line endings the design text uses.
                string soc = string.Join("\n", System.Array.FindAll(DesignFiles.SoC.Replace("\r", "").Split('\n'), l => !l.StartsWith(key)));
                SyntaxChecker checker = SelectDesign(files, soc);
                Assert.Equal("OK", checker.SCResults.SOCMESSAGES[0]);
                Assert.StartsWith("Warning:", checker.SCResults.SOCMESSAGES[1]);
                Assert.Contains(feature, checker.SCResults.SOCMESSAGES[1]);
                Assert.False(checker.SCResults.FLAGENABLED[flag]);
                // Switch 4 stays on, so a missing optional key turns off only its own switch and
                // the design still passes.
                Assert.True(checker.SCResults.FLAGENABLED[4]);
            }
        }

        [Fact]
        public void DesignWithoutCoreTypesFailsNamingTheKey()
        {
            using (var files = new DesignFiles())
            {
                // Without the CORETYPE entry the check fails outright rather than warning. It also
                // turns switch 0 off.
                SyntaxChecker checker = SelectDesign(files, DesignFiles.SoC.Replace("CORETYPE:[(C1) cpu (C2) dsp]", ""));
                Assert.Equal("FAIL", checker.SCResults.SOCMESSAGES[0]);
                Assert.StartsWith("Error:CORETYPE should incorporated", checker.SCResults.SOCMESSAGES[1]);
                Assert.False(checker.SCResults.FLAGENABLED[0]);
            }
        }

        [Fact]
        public void MissingCoreTraceWarnsAndTurnsTheProfileOff()
        {
            using (var files = new DesignFiles())
            {
                SyntaxChecker checker = SelectDesign(files, DesignFiles.SoC, withCpuTrace: false);
                Assert.Equal("OK", checker.SCResults.SOCMESSAGES[0]);
                Assert.Contains("No Core Test Power Profile for cpu", checker.SCResults.SOCMESSAGES[1]);
                // Only the power-profile switch (3) goes off. Switch 2 stays on because the design
                // itself is valid.
                Assert.False(checker.SCResults.FLAGENABLED[3]);
                Assert.True(checker.SCResults.FLAGENABLED[2]);
            }
        }

        [Fact]
        public void CoreTraceThatDoesNotCoverItsTestTimesWarns()
        {
            using (var files = new DesignFiles())
            {
                // Column 3 of the cpu trace is non-zero twice, where TI_TIME (10 us at 10 us) takes once.
                string shortTrace = DesignFiles.CpuTrace.Replace("0.5 0.7 0.0 0.0", "0.5 0.7 0.9 0.0");
                SyntaxChecker checker = SelectDesign(files, DesignFiles.SoC, cpuTrace: shortTrace);
                Assert.Equal("OK", checker.SCResults.SOCMESSAGES[0]);
                Assert.Contains("Check cpu.cptrace. Column 3 has 2 test samples where TI_TIME takes 1.", checker.SCResults.SOCMESSAGES[1]);
                // A trace whose sample count disagrees with TI_TIME only warns. The check still
                // passes, but the profile switch goes off.
                Assert.False(checker.SCResults.FLAGENABLED[3]);
            }
        }

        [Fact]
        public void TamCheckedAfterTheDesignSetsTheWrapperSwitch()
        {
            using (var files = new DesignFiles())
            {
                SyntaxChecker checker = SelectDesign(files, DesignFiles.SoC);
                string soc = System.IO.Path.Combine(files.Folder, "chip.soc");
                // The TAM check is given the design path as well. Here it sets both wrapper
                // switches, enabled 13 and checked 7.
                checker.checkTAMSyntax(files.Write("chip.tam", DesignFiles.TAM), soc);
                Assert.Equal("OK", checker.SCResults.TAMMESSAGES[0]);
                Assert.True(checker.SCResults.FLAGENABLED[13]);
                Assert.True(checker.SCResults.FLAGCHECKED[7]);

                // The same checker is reused, so this second TAM check overwrites the first one's
                // results. Without a WRAPPER line, checked switch 7 goes back to false.
                checker.checkTAMSyntax(files.Write("plain.tam", DesignFiles.TAM.Replace("WRAPPER:[(C1) W10 (C2) W20]\n", "")), soc);
                Assert.Contains("Wrapper Impact switch will be disabled", checker.SCResults.TAMMESSAGES[1]);
                Assert.False(checker.SCResults.FLAGCHECKED[7]);

                // A TAM holding only BUS fails. All the missing mandatory keys are listed in one
                // comma-separated message.
                checker.checkTAMSyntax(files.Write("bad.tam", "BUS:[B1 B3]\n"), soc);
                Assert.Equal("FAIL", checker.SCResults.TAMMESSAGES[0]);
                Assert.Contains("MAX_ATE_F, BUS_ASSIGN should incorporated", checker.SCResults.TAMMESSAGES[1]);
            }
        }

        [Fact]
        public void HandlingACoreTraceChecksItAlone()
        {
            using (var files = new DesignFiles())
            {
                var checker = new SyntaxChecker();
                // The checker is built without SCResults because handlecptrace returns its message
                // pair itself. With 1 as its second argument, the first entry reads "C1:OK".
                Assert.Equal(new[] { "C1:OK", "Proceed:OK" }, checker.handlecptrace(files.Write("cpu.cptrace", DesignFiles.CpuTrace), 1, false));
                string[] broken = checker.handlecptrace(files.Write("bad.cptrace", "timescale:10:us, NoF:2, NoV:2\n0.5 0.7\n"), 1, false);
                Assert.Equal("Warning:bad.cptrace:Check syntax in .cptrace file (Line 2).", broken[1]);
            }
        }
    }
}
