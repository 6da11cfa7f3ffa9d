/*
 * Runs the editor's SoCSyntaxChecker on a FileViewModel that has only FilePath set, so the checker
 * reads the design from disk. A valid design returns "OK" first, and a design without TDM_FQ
 * returns "FAIL" naming that key.
 */
using _2DTDMScheduler.TabViewModel;
using Xunit;

namespace _2DTDMScheduler.Tests
{
    public class EditorCheckTests
    {
        [Fact]
        public void SoCCheckPassesAValidDesignAndNamesAMissingMandatoryKey()
        {
            using (var files = new DesignFiles())
            {
                var checker = new SoCSyntaxChecker();
                string[] valid = checker.checkSoCSyntax(new FileViewModel { FilePath = files.Write("chip.soc", DesignFiles.SoC) });
                Assert.Equal("OK", valid[0]);

                // The TDM_FQ line is removed in both its CRLF and LF forms, so the test holds
                // whichever line endings DesignFiles.SoC uses.
                string withoutFrequencies = DesignFiles.SoC.Replace("TDM_FQ:[(F1) 100 (F2) 200]:MHz\r\n", "").Replace("TDM_FQ:[(F1) 100 (F2) 200]:MHz\n", "");
                string[] invalid = checker.checkSoCSyntax(new FileViewModel { FilePath = files.Write("broken.soc", withoutFrequencies) });
                Assert.Equal("FAIL", invalid[0]);
                Assert.Contains("TDM_FQ should incorporated", invalid[1]);
            }
        }
    }
}
