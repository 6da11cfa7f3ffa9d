using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace TDMSLibrary2DSoC
{
    /// <summary>
    /// The lines "KEY:[entries]:unit" or "KEY:value:unit" of an .init2D, .cdf or .soc file that
    /// has passed its check, read by key.
    /// </summary>
    internal class DesignFile
    {
        private static readonly Regex labelled = new Regex(@"\(([^)]*)\)\s*([^\s(\]]+)");
        private readonly Dictionary<string, string[]> lines = new Dictionary<string, string[]>();

        public DesignFile(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split('#')[0].Trim().Split(':').Select(p => p.Trim()).ToArray();
                if (parts.Length >= 2) lines[parts[0]] = parts;
                if (parts[0].StartsWith("Island")) Islands.Add(parts[1]);
            }
        }

        /// <summary>The values of the Island lines of an .init2D file, in order.</summary>
        public List<string> Islands { get; } = new List<string>();

        public bool Has(string key) { return lines.ContainsKey(key); }

        public string Raw(string key) { return lines[key][1]; }

        public string Unit(string key) { return lines[key].Length > 2 ? lines[key][2] : ""; }

        public double Number(string key) { return Parse(Raw(key)); }

        /// <summary>The "(label) value" entries of a vector, e.g. ("F1,V2", "20").</summary>
        public List<KeyValuePair<string, string>> Entries(string key)
        {
            return EntriesOf(Raw(key));
        }

        public static List<KeyValuePair<string, string>> EntriesOf(string vector)
        {
            return labelled.Matches(vector).Cast<Match>().Select(m => new KeyValuePair<string, string>(m.Groups[1].Value.Replace(" ", ""), m.Groups[2].Value)).ToList();
        }

        /// <summary>The index numbers of a label such as "C2,F1,V3" (2, 1, 3).</summary>
        public static int[] Indexes(string label)
        {
            return label.Split(',').Select(l => int.Parse(Regex.Match(l, @"\d+").Value, CultureInfo.InvariantCulture)).ToArray();
        }

        public static double Parse(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>A number as the checks accept it: digits with an optional fraction.</summary>
        public static string Format(double value)
        {
            return value.ToString("0.############", CultureInfo.InvariantCulture);
        }
    }
}
