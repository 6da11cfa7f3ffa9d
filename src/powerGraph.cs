/*
 * Loads power measurements from three kinds of file picked in a file dialog and draws them as
 * OxyPlot line series in one shared model. Each showpm method first runs a loader, which clears
 * pm, checks the file through SyntaxChecker, fills pm and sets graphtitles. Only if pm is then
 * non-empty does it call SoC2DLoadpmGraphs, which rebuilds every series and the axis ranges in
 * BaseUnits. pm, graphtitles, NumGraphs and the unit factors are shared state, so
 * AddCorePowerCurve and RemoveCorePowerCurve depend on the last load. SetUpModel makes Axes[0] the
 * time axis and Axes[1] the power axis, and later code reads them by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OxyPlot;
using OxyPlot.Wpf;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Annotations;
using System.Windows;
using TDMSLibrary2DSoC;
using Microsoft.Win32;
using System.IO;

namespace _2DTDMScheduler
{
    public class powerGraph
    {
        public class MyItem
        {
            public cPoint powerpoint { get; set; }
            public int entity { get; set; }
        }

        /// <summary>
        /// Index 4 is the time unit and index 5 the power unit, used for axis titles and scaling;
        /// the other entries are not read here.
        /// </summary>
        public string[] BaseUnits
        {
            get { return baseunits; }
            set { baseunits = value; }
        }

        /// <summary>
        /// PowerName, SocPtraceName and CorePtraceName remember the last file picked for each kind,
        /// and ClearModel resets them to empty.
        /// </summary>
        public string PowerName = "";
        public string SocPtraceName = "";
        public string CorePtraceName = "";
        private OxyPlot.PlotModel model;      // The Graph to display
        public OxyPlot.PlotModel powerModel
        {
            get { return model; }
            set { model = value; }
        }
        /// <summary>
        /// Holds titles by series index and is rebuilt by each loader with one entry per pm item;
        /// it starts with a single null entry.
        /// </summary>
        private String[] graphtitles = new String[1];
        /// <summary>
        /// Set to pm.Count on each full plot; palette sizes derive from it, so
        /// CreatePowerCoreSeries uses the count from the last full plot.
        /// </summary>
        private int NumGraphs = 0;
        public List<List<cPoint>> BenchgraphsolutionsList = new List<List<cPoint>>();
        /// <summary>
        /// Measurement sets from the most recent load: a cancelled dialog leaves this empty, and an
        /// IOException clears it.
        /// </summary>
        public List<pMeasurementSet> pm = new List<pMeasurementSet>();
        private GetMetricUnit mu = new GetMetricUnit();
        private string[] baseunits = new string[] { "nm", "um", "V", "MHz", "us", "uW", "um^2" };
        private TimeScale timescale = new TimeScale();
        /// <summary>
        /// Multipliers applied to file time and power values; a value of 1 means values are plotted
        /// as read.
        /// </summary>
        private float timefactor = 1, powerfactor = 1;
        private SyntaxChecker sycheckgraphs = new SyntaxChecker();

        public powerGraph()
        {
            powerModel = new PlotModel { TitleFontSize = 11 };

            SetUpModel();


        }

        /// <summary>
        /// Returns true only when the load left at least one set in pm, and only then redraws.
        /// </summary>
        public bool showpmTotalPower()
        {
            bool isshown = false;
            MeasurementsFromPowerFile();
            if (pm.Count != 0)
            {
                isshown = true;
                SoC2DLoadpmGraphs(PowerName);
            }
            return isshown;
        }

        /// <summary>
        /// Same flow as showpmTotalPower, for a .ptrace file.
        /// </summary>
        public bool showpmSoCPower()
        {
            bool isshown = false;
            MeasurementsFromSoCPtraceFile();
            if (pm.Count != 0)
            {
                isshown = true;
                SoC2DLoadpmGraphs(SocPtraceName);
            }
            return isshown;
        }

        /// <summary>
        /// Same flow as showpmTotalPower, for a .cptrace file.
        /// </summary>
        public bool showpmCorePower()
        {
            bool isshown = false;
            MeasurementsFromCorePtraceFile();
            if (pm.Count != 0)
            {
                isshown = true;
                SoC2DLoadpmGraphs(CorePtraceName);
            }
            return isshown;

        }


        /// <summary>
        /// Rebuilds every series from pm, with the file extension choosing how titles and tags are
        /// made. A file with any other extension gets no series but still sets the model title and
        /// the axes.
        /// </summary>
        public void SoC2DLoadpmGraphs(String FileName)
        {
            // Get the time scale of the ptotal file to adjust the time axis properly
            timescale = sycheckgraphs.getTimeScale(FileName);

            // Power values are divided by the c factor of the BaseUnits[5] unit. timefactor
            // converts the file's time unit into BaseUnits[4]: if the file unit's c is one
            // thousandth of the base unit's c, a time of 2500 plots as 2.5.
            powerfactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[BaseUnits[5]].c);
            timefactor = Convert.ToSingle(mu.unitsByAbrev[timescale.unit].c / mu.unitsByAbrev[BaseUnits[4]].c);

            if (FileName != "")
            {
                List<String> graphsolutions = new List<String>();
                double maxtime = 0.0, max = 0.0, maxendtime = 0.0, maxpower = 0.0;
                // GetExtension keeps the dot, which is removed here. The comparisons below are
                // case-sensitive, so only exactly ptotal2D, ptrace and cptrace match.
                String fileExtension = Path.GetExtension(FileName).Replace(".", "");

                powerModel.Series.Clear();
                NumGraphs = pm.Count;
                for (int j = 0; j < NumGraphs; j++)
                {
                    List<cPoint> powerseries = pm[j].powerSerie;
                    foreach (cPoint p in powerseries)
                    {
                        // maxpower and maxendtime collect the largest power and time over all
                        // series, in file units, for the axis limits.
                        if (maxpower < p.y) maxpower = p.y;
                        if (maxendtime < p.x) maxendtime = p.x;
                    }

                    //****** Set up titles of output graphs ***********************************
                    if (fileExtension == "ptotal2D")
                    {
                        // One title is added per set for each of the three known extensions, so
                        // graphsolutions[j] lines up with pm[j]. A coreId of TP marks the total.
                        if (pm[j].coreId == "TP") graphsolutions.Add("Total Power: SoC Power Graph (" + BaseUnits[5] + ")");
                        else graphsolutions.Add("Island I" + (j + 1).ToString() + ": Power Graph (" + BaseUnits[5] + ")");
                    }
                    // The ptrace and cptrace titles come from graphtitles, so the loader for the
                    // same file must have run first.
                    if (fileExtension == "ptrace") graphsolutions.Add(graphtitles[j]);
                    if (fileExtension == "cptrace") graphsolutions.Add(graphtitles[j]);

                    //*********** Plot set of points for output graphs *************************
                    if (fileExtension == "ptotal2D") //It is a power graph per island
                    {
                        // Builds a Jet palette of NumGraphs*10+1 colours and takes every tenth at
                        // alpha 200. With 3 sets that is 31 colours and indices 0, 10 and 20,
                        // spread over the whole range.
                        var line = new LineSeries
                        {
                            Title = graphsolutions[j],
                            Color = OxyColor.FromAColor(200,OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[j * 10]),
                            TrackerFormatString = "{0}\n{1}: {2:0.00}\n{3}: {4:0.00}",
                            Tag = pm[j].coreId
                        };
                        // Each series starts at the origin before the measured points.
                        line.Points.Add(new DataPoint(0, 0));
                        for (int k = 0; k < powerseries.Count; k++)
                        {
                            line.Points.Add(new DataPoint(powerseries[k].x * timefactor, powerseries[k].y * powerfactor));
                        }
                        powerModel.Series.Add(line);
                    }
                    if (fileExtension == "ptrace") //It is a power graph per core
                    {
                        // These series are tagged C1, C2 and so on by position rather than by
                        // coreId, and RemoveCorePowerCurve finds a series by comparing a coreId
                        // with this tag.
                        var line = new LineSeries
                        {
                            Title = graphsolutions[j],
                            Color = OxyColor.FromAColor(200,OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[j * 10]),
                            TrackerFormatString = "{0}\n{1}: {2:0.00}\n{3}: {4:0.00}",
                            Tag = "C" + (j + 1).ToString()
                        };
                        line.Points.Add(new DataPoint(0, 0));
                        for (int k = 0; k < powerseries.Count; k++)
                        {
                            line.Points.Add(new DataPoint(powerseries[k].x * timefactor, powerseries[k].y * powerfactor));
                        }
                        powerModel.Series.Add(line);
                    }
                    if (fileExtension == "cptrace") //It is a benchmark power graph
                    {
                        var line = new LineSeries
                        {
                            Title = graphsolutions[j],
                            Color = OxyColor.FromAColor(200,OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[j * 10]),
                            TrackerFormatString = "{0}\n{1}: {2:0.00}\n{3}: {4:0.00}",
                            Tag = pm[j].coreId
                        };
                        line.Points.Add(new DataPoint(0, 0));
                        for (int k = 0; k < powerseries.Count; k++)
                        {
                            line.Points.Add(new DataPoint(powerseries[k].x * timefactor, powerseries[k].y * powerfactor));
                        }
                        powerModel.Series.Add(line);
                    }
                }
                //*********** Set the plot range properties *********************************
                maxtime = (maxendtime + 0.1 * maxendtime) * timefactor;
                // Both limits add 10% headroom before scaling: a last time of 200 with a
                // timefactor of 1 gives a time axis maximum of 220.
                max = (maxpower + 0.1 * maxpower) * powerfactor;
                if (fileExtension == "ptotal2D") powerModel.Title = "Test Power Graph per Voltage Island of " + System.IO.Path.GetFileNameWithoutExtension(FileName) + " SoC";
                else if (fileExtension == "ptrace") powerModel.Title = "Test Power Graph per Core of " + System.IO.Path.GetFileNameWithoutExtension(FileName) + " SoC";
                else if (fileExtension == "cptrace") powerModel.Title = "Test Power Graph of " + System.IO.Path.GetFileNameWithoutExtension(FileName) + " core";
                else powerModel.Title = "Test Power Graph based on file " + System.IO.Path.GetFileNameWithoutExtension(FileName);
                powerModel.TitleFontSize = 16;
                powerModel.TitleColor = OxyColors.DarkSlateGray;
                powerModel.LegendPlacement = LegendPlacement.Inside;
                powerModel.LegendPosition = LegendPosition.RightTop;

                powerModel.Axes[0].Minimum = 0; // set minimum time
                powerModel.Axes[0].Maximum = maxtime;// set maximum time
                powerModel.Axes[0].Title = "Time (" + BaseUnits[4] + ")";
                powerModel.Axes[1].Minimum = 0; // set minimum power
                powerModel.Axes[1].Maximum = max;// set maximum power
                powerModel.Axes[1].Title = "Power (" + BaseUnits[5] + ")";
            }
        }

        private void MeasurementsFromPowerFile()
        {

            // Cleared before the dialog, so a cancel leaves pm empty and showpmTotalPower returns
            // false.
            pm.Clear();

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Power File|*.ptotal2D";

            if (dlg.ShowDialog() == true)
            {
                PowerName = dlg.FileName;
                string ptotalfilename = dlg.FileName;
                //Check ptotal file syntax against wrong time scale
                string[] errMessage = sycheckgraphs.checkTimeScale(PowerName);
                // The time scale is checked before the body is parsed; a bad scale shows its
                // message and leaves pm empty.
                if (errMessage[0] == "OK")
                {
                    //Determine the timescale used in the EXPERIMENT
                    timescale = sycheckgraphs.getTimeScale(ptotalfilename);
                    try
                    {
                        // Reads the whole file at once; an IOException from the read is caught
                        // below.
                        string[] lines = System.IO.File.ReadAllLines(ptotalfilename);
                        errMessage = sycheckgraphs.checkPtotalSyntax(lines, timescale, pm);
                        if (errMessage[0] != "OK") MessageBox.Show(errMessage[1], " Syntax Error");
                        else
                        {
                            //Size of the solutions list
                            if (pm.Count == 2) pm.RemoveAt(0); //remove total schedule
                            graphtitles = new String[pm.Count];
                            for (int j = 0; j < pm.Count; j++)
                            {
                                // These titles differ from the ones SoC2DLoadpmGraphs builds for
                                // this extension and are used only when a single curve is added
                                // through CreatePowerCoreSeries.
                                if (pm[j].coreId == "TP") graphtitles[j] = "Total Power: Max Power Graph (" + BaseUnits[5] + ")";
                                else graphtitles[j] = "Island I" + (j + 1).ToString() + ": Max Power Graph (" + BaseUnits[5] + ")";
                            }
                        }
                    }
                    catch (System.IO.IOException e)
                    {
                        // Partial sets are dropped, so a failed read draws nothing.
                        pm.Clear();
                        MessageBox.Show(e.Message, " Error");
                    }
                }
                else MessageBox.Show(errMessage[1], " Error");
            }

        }

        private void MeasurementsFromSoCPtraceFile()
        {

            pm.Clear();

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "SoC Power Trace File|*.ptrace";

            if (dlg.ShowDialog() == true)
            {
                SocPtraceName = dlg.FileName;

                string ptracefilename = dlg.FileName;
                //Check ptrace file syntax against wrong time scale
                string[] errMessage = sycheckgraphs.checkTimeScale(SocPtraceName);
                if (errMessage[0] == "OK")
                {
                    //Determine the timescale used in the EXPERIMENT
                    timescale = sycheckgraphs.getTimeScale(ptracefilename);
                    try
                    {
                        // This checker takes the file name rather than the lines and reads the
                        // file itself.
                        errMessage = sycheckgraphs.checkPtraceSyntax(ptracefilename, timescale, pm);
                        if (errMessage[0] != "OK") MessageBox.Show(errMessage[1], " Syntax Error");
                        else
                        {
                            //Size of the solutions list
                            graphtitles = new String[pm.Count];
                            for (int j = 0; j < pm.Count; j++)
                            {
                                // These become the series titles when a ptrace file is plotted.
                                graphtitles[j] = "Core " + pm[j].coreId + " Power Graph";
                            }
                        }
                    }
                    catch (System.IO.IOException e)
                    {
                        pm.Clear();
                        MessageBox.Show(e.Message, " Error");
                    }
                }
                else MessageBox.Show(errMessage[1], " Error");
            }

        }

        private void MeasurementsFromCorePtraceFile()
        {
            pm.Clear();

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Core Power Trace File|*.cptrace";

            if (dlg.ShowDialog() == true)
            {
                CorePtraceName = dlg.FileName;
                string cptracefilename = dlg.FileName;
                // cptrace files skip the time scale check, and this starting status is replaced by
                // the checker's result.
                string[] errMessage = new string[2] { "OK", "Proceed:Syntax OK. " };

                try
                {
                    errMessage = sycheckgraphs.checkCPtraceSyntaxSimple(cptracefilename, pm);
                    if (errMessage[0] != "OK") MessageBox.Show(errMessage[1], " Syntax Error");
                    else
                    {
                        //Size of the solutions list
                        graphtitles = new String[pm.Count];
                        for (int j = 0; j < pm.Count; j++)
                        {
                            // Titled by coreId alone, with no unit.
                            graphtitles[j] = pm[j].coreId + " Power Graph";
                        }
                    }
                }
                catch (System.IO.IOException e)
                {
                    pm.Clear();
                    MessageBox.Show(e.Message, " Error");
                }
            }

        }


        //****  MODEL SET UP ***********************************************************************************************
        private void SetUpModel()
        {

            //***********  SET UP TIME AXIS ********************************
            var axisx = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IntervalLength = 80,
                Title = "Time"
            };
            // Added first, so it is Axes[0], the time axis the plotting code sets by index.
            powerModel.Axes.Add(axisx);

            //***********  SET UP POWER AXIS ********************************
            var axisy = new LinearAxis
            {
                Position = AxisPosition.Left,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                Title = "Power"
            };
            // Added second, so Axes[1] holds power.
            powerModel.Axes.Add(axisy);
        }

        public void ClearModel()
        {
            // The axes are removed and rebuilt by SetUpModel so the index order stays time then
            // power; the factors and file names then return to their starting values.
            powerModel.Series.Clear();
            powerModel.Annotations.Clear();
            powerModel.Axes.Clear();

            powerModel.Title = "";

            // reset everything
            SetUpModel();

            // Passing true makes OxyPlot refresh its data as well as redraw.
            powerModel.InvalidatePlot(true);

            timescale = new TimeScale();
            timefactor = 1.0f;
            powerfactor = 1.0f;
            PowerName = "";
            SocPtraceName = "";
            CorePtraceName = "";
            pm.Clear();

        }

        private OxyPlot.Series.Series FindSeries(string coreId)
        {
            // Returns the first series whose Tag equals coreId, or null when none does; the cast
            // expects every Tag to be a string.
            return powerModel.Series.FirstOrDefault(x => (string)x.Tag == coreId);
        }

        private void UpdatePlot()
        {
            powerModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Builds one series for a single set, picking its title and colour from the set's position
        /// as worked out from its coreId. The tracker here shows one decimal instead of two.
        /// </summary>
        private OxyPlot.Series.Series CreatePowerCoreSeries(pMeasurementSet pmcore)
        {
            string presentTitle = "";
            OxyColor presentColor = new OxyColor();

            // TP takes the last title and the last colour slot.
            if (pmcore.coreId == "TP") { presentTitle = graphtitles[graphtitles.Length - 1]; presentColor = OxyColor.FromAColor(200,OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[(graphtitles.Length - 1) * 10]); }
            else
            {
                if (pmcore.coreId.Contains(","))
                {
                    String[] procs = pmcore.coreId.Split(',');
                    // The part before the comma loses its first three characters and the rest is
                    // read as a 1-based island number. The part after the comma loses the ')' and
                    // everything after it, then its first character, and is read as a 1-based
                    // processor number.
                    int island = int.Parse(procs[0].Remove(0, 3)) - 1;
                    int proc = int.Parse(procs[1].Split(')')[0].Remove(0, 1)) - 1;
                    // The sets are in island order, each island with one set per processor.
                    int procsPerIsland = pm.Count(p => p.coreId.Split(',')[0] == procs[0]);
                    // Example: island 2, processor 3 and 4 sets per island give index 1*4+2 = 6,
                    // so the title is graphtitles[6] and the colour slot is 60.
                    presentTitle = graphtitles[(island * procsPerIsland) + proc];
                    presentColor = OxyColor.FromAColor(200,OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[((island * procsPerIsland) + proc) * 10]);
                }
                else
                {
                    // Other ids drop their first character and read the rest as a 1-based index:
                    // C3 gives graphtitles[2] and colour slot 20.
                    presentTitle = graphtitles[int.Parse(pmcore.coreId.Remove(0, 1)) - 1];
                    presentColor = OxyColor.FromAColor(200,OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[(int.Parse(pmcore.coreId.Remove(0, 1)) - 1) * 10]);
                }
            }
            var newLine = new LineSeries
            {
                Title = presentTitle,
                Color = presentColor,
                TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}",
                Tag = pmcore.coreId
            };
            newLine.Points.Add(new DataPoint(0, 0));
            for (int k = 0; k < pmcore.powerSerie.Count; k++)
            {
                newLine.Points.Add(new DataPoint(pmcore.powerSerie[k].x * timefactor, pmcore.powerSerie[k].y * powerfactor));
            }
            return newLine;

        }


        public void AddCorePowerCurve(pMeasurementSet pmcore)
        {
            // Appends without clearing, so adding the same set twice gives two series with the
            // same Tag.
            powerModel.Series.Add(CreatePowerCoreSeries(pmcore));
            UpdatePlot();
        }

        public void RemoveCorePowerCurve(pMeasurementSet pmcore)
        {
            // Only the first series tagged with this coreId is removed.
            var seriesToBeRemoved = FindSeries(pmcore.coreId);
            powerModel.Series.Remove(seriesToBeRemoved);
            UpdatePlot();
        }

    }
}
