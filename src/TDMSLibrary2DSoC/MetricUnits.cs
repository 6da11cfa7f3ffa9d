using System.Collections.Generic;

namespace TDMSLibrary2DSoC
{
    /// <summary>
    /// One unit of measure: its abbreviation, its factor c to the SI unit (um has c = 1e-6 m) and
    /// its kind. LENGTH is 1 for a length and 2 for an area; TIME, POWER, FREQUENCY and VOLTAGE are
    /// 1 for a unit of that kind.
    /// </summary>
    public class MetricUnit
    {
        public string abbrev;
        public double c;
        public int LENGTH;
        public int TIME;
        public int POWER;
        public int FREQUENCY;
        public int VOLTAGE;

        public MetricUnit(string abbrev, double c, int length, int time, int power, int frequency, int voltage)
        {
            this.abbrev = abbrev;
            this.c = c;
            LENGTH = length;
            TIME = time;
            POWER = power;
            FREQUENCY = frequency;
            VOLTAGE = voltage;
        }

        /// <summary>
        /// The kind code the file checks compare: 1 power, 4 time, 16 frequency, 64 voltage, 256
        /// length (512 area).
        /// </summary>
        public int hashCode()
        {
            return POWER + 4 * TIME + 16 * FREQUENCY + 64 * VOLTAGE + 256 * LENGTH;
        }
    }

    /// <summary>Every unit abbreviation the design files, the charts and the unit boxes use.</summary>
    public class GetMetricUnit
    {
        public Dictionary<string, MetricUnit> unitsByAbrev = new Dictionary<string, MetricUnit>();

        public GetMetricUnit()
        {
            AddUnits(new[] { "m", "cm", "mm", "um", "nm" }, new[] { 1, 1e-2, 1e-3, 1e-6, 1e-9 }, 1, 0, 0, 0, 0);
            AddUnits(new[] { "um^2", "mm^2" }, new[] { 1e-12, 1e-6 }, 2, 0, 0, 0, 0);
            AddUnits(new[] { "s", "ms", "us", "ns", "ps" }, new[] { 1, 1e-3, 1e-6, 1e-9, 1e-12 }, 0, 1, 0, 0, 0);
            AddUnits(new[] { "KW", "W", "mW", "uW", "nW" }, new[] { 1e3, 1, 1e-3, 1e-6, 1e-9 }, 0, 0, 1, 0, 0);
            AddUnits(new[] { "GHz", "MHz", "KHz", "kHz", "Hz" }, new[] { 1e9, 1e6, 1e3, 1e3, 1 }, 0, 0, 0, 1, 0);
            AddUnits(new[] { "V", "mV", "uV" }, new[] { 1, 1e-3, 1e-6 }, 0, 0, 0, 0, 1);
        }

        private void AddUnits(string[] abbrevs, double[] factors, int length, int time, int power, int frequency, int voltage)
        {
            for (int i = 0; i < abbrevs.Length; i++)
                unitsByAbrev[abbrevs[i]] = new MetricUnit(abbrevs[i], factors[i], length, time, power, frequency, voltage);
        }
    }
}
