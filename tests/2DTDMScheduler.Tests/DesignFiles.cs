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
