using System;
using System.IO;

namespace _2DTDMScheduler.Tests
{
    /// <summary>Small design files written to the checkers' rules, in a folder of their own.</summary>
    public sealed class DesignFiles : IDisposable
    {
        public const string SoC =
@"# two cores on two islands
ISLAND:[I1 I2]
C:[C1 C2]
CORETYPE:[(C1) cpu (C2) dsp]
ISLAND_ASSIGN:[(C1) I1 (C2) I2]
V_LEVEL:[(V1) 0.9 (V2) 1.1]:V
TDM_FQ:[(F1) 100 (F2) 200]:MHz
F_ISLAND:[(I1,V1) 100 (I1,V2) 200 (I2,V1) 100 (I2,V2) 200]:MHz
TI_TIME:[(C1,F1,V1) 20 (C1,F1,V2) 20 (C1,F2,V1) 10 (C1,F2,V2) 10 (C2,F1,V1) 40 (C2,F1,V2) 40 (C2,F2,V1) 20 (C2,F2,V2) 20]:us
SR_TIME:[(C1,V1) 1 (C1,V2) 1 (C2,V1) 2 (C2,V2) 2]:us
P_CORE:[(C1,F1,V1) 0.5 (C1,F1,V2) 0.7 (C1,F2,V1) 0.9 (C1,F2,V2) 1.2 (C2,F1,V1) 0.4 (C2,F1,V2) 0.6 (C2,F2,V1) 0.8 (C2,F2,V2) 1.1]:W
SP_CORE:[(C1,F1,V1) 0.1 (C1,F1,V2) 0.1 (C1,F2,V1) 0.2 (C1,F2,V2) 0.2 (C2,F1,V1) 0.1 (C2,F1,V2) 0.1 (C2,F2,V1) 0.2 (C2,F2,V2) 0.2]:W
P_ISLAND:[(I1) 2 (I2) 3]:W
";

        /// <summary>Traces of the two core types of SoC: non-zero for as many 10 us samples as TI_TIME takes.</summary>
        public const string CpuTrace = "timescale:10:us, NoF:2, NoV:2\n0.5 0.7 0.9 1.2\n0.5 0.7 0.0 0.0\n0.0 0.0 0.0 0.0\n";
        public const string DspTrace = "timescale:10:us, NoF:2, NoV:2\n0.4 0.6 0.8 1.1\n0.4 0.6 0.8 1.1\n0.4 0.6 0.0 0.0\n0.4 0.6 0.0 0.0\n";

        public const string TAM = "MAX_ATE_F:200:MHz\nBUS:[B1 B2]\nBUS_ASSIGN:[(C1) B1 (C2) B2]\nBUS_LINES:32\nWRAPPER:[(C1) W10 (C2) W20]\n";

        /// <summary>A benchmark: one cpu on island 1, one dsp on island 2 (exactly seven lines besides the islands).</summary>
        public const string Init2D =
@"Island1:[cpu 1]
Island2:[dsp 1]
V_LEVEL:[(V1) 0.9 (V2) 1.1]:V
V_ASSIGN:[(I1) V1 (I1) V2 (I2) V1 (I2) V2]
MAX_ATE_F:200:MHz
TDM_FQ:[(F1) 100 (F2) 200]:MHz
BUS_LINES_No:32
MAX_TAM_BUS_No:2
P_ISLAND:[(I1) 2 (I2) 3]:W
";

        /// <summary>Core data of a core type; its test time is the given number of us at each level.</summary>
        public static string CoreData(int testTime)
        {
            return "REF_TECH:[tech 45]:nm\nGEOMETRY:[0 0 2 3]:mm\nFQ:[(F1) 100 (F2) 200]:MHz\nV_LEVEL:[(V1) 0.9 (V2) 1.1]:V\n"
                + "TI_TIME:[(F1,V1) " + testTime + " (F2,V1) " + testTime + " (F1,V2) " + testTime + " (F2,V2) " + testTime + "]:us\n"
                + "SR_TIME:[(V1) 1 (V2) 1]:us\nP_CORE:[(F1,V1) 0.5 (F2,V1) 0.9 (F1,V2) 0.7 (F2,V2) 1.2]:W\nSP_CORE:[(V1) 0.1 (V2) 0.2]:W\n"
                + "CORE_WRAPPER_PP:16\nFACTOR:[(A) 1 (T) 1 (P) 1 (SP) 1]\n";
        }

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "tdms-" + Guid.NewGuid().ToString("N"));

        public DesignFiles()
        {
            Directory.CreateDirectory(Folder);
        }

        /// <summary>Writes a file into the folder and returns its path.</summary>
        public string Write(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
