using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TDMSLibrary2DSoC
{
    /// <summary>The sampling period of a trace and its time unit, e.g. 10 us.</summary>
    public class TimeScale
    {
        public int period;
        public string unit;

        public TimeScale() : this(0, "us") { }

        public TimeScale(int period, string unit)
        {
            this.period = period;
            this.unit = unit;
        }
    }

    /// <summary>The TDM frequency levels of a design (TDM_FQ) and their unit.</summary>
    public class SoCFQLevels
    {
        public float[] SoCTDMFQ;
        public string Unit;

        public SoCFQLevels() : this(new float[0], "") { }

        public SoCFQLevels(float[] values, string unit)
        {
            SoCTDMFQ = values;
            Unit = unit;
        }
    }

    /// <summary>The maximum frequency of the tester (MAX_ATE_F) and its unit.</summary>
    public class ATEF
    {
        public double F;
        public string Unit;

        public ATEF() : this(0, "") { }

        public ATEF(double F, string unit)
        {
            this.F = F;
            Unit = unit;
        }
    }

    public class cPoint
    {
        public double x;
        public double y;

        public cPoint() { }

        public cPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// A block of a floorplan (p is its lower-left corner) or a test of a schedule (p.x is the
    /// start of its bandwidth, p.y the end of its time).
    /// </summary>
    public class cRectangle
    {
        public cPoint p = new cPoint();
        public double width;
        public double height;
        public string core = "";
        public string voltage = "";
        public int island;
        public int layer;
    }

    /// <summary>A power curve: points of (time, power) for one core, island or the total.</summary>
    public class pMeasurementSet
    {
        public string coreId { get; set; }
        public List<cPoint> powerSerie { get; set; } = new List<cPoint>();
    }

    /// <summary>A temperature curve: points of (time, temperature) for one core, island or the SoC.</summary>
    public class tMeasurementSet
    {
        public string coreId { get; set; }
        public List<cPoint> thermalSerie { get; set; } = new List<cPoint>();
    }

    public class ReadWriteTextFile
    {
        public void writeFileFromList(List<string> lines, string path)
        {
            File.WriteAllLines(path, lines);
        }
    }

    /// <summary>Statistics of a series, as the schedule chart reports them.</summary>
    public static class Statistics
    {
        public static double Mean(this List<double> values)
        {
            return values.Average();
        }

        /// <summary>Population variance: the mean squared distance from the mean.</summary>
        public static double Variance(this List<double> values)
        {
            double mean = values.Mean();
            return values.Sum(v => (v - mean) * (v - mean)) / values.Count;
        }

        /// <summary>Sample variance of count values from start, around the given mean.</summary>
        public static double SampleVariance(this List<double> values, double mean, int start, int count)
        {
            if (count < 2) return 0;
            return values.Skip(start).Take(count).Sum(v => (v - mean) * (v - mean)) / (count - 1);
        }

        public static double StandardDeviation(this List<double> values)
        {
            return Math.Sqrt(values.Variance());
        }
    }
}
