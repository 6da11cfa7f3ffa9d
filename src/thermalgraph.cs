/*
 * Loads thermal measurement sets from three file kinds (ttotal2D, ttrace and cttrace), picked in
 * an open-file dialog, and draws them on an OxyPlot model as temperature over time. Each show
 * method runs a loader that clears and refills the shared tm list and graphtitles. If tm is then
 * non-empty, it calls SoC2DLoadtmGraphs, which rebuilds every series, scales time by timefactor,
 * and sets the titles and axis limits. AddCorethermalCurve and RemoveCorethermalCurve then add or
 * drop single series matched by their coreId tag. They rely on graphtitles, NumGraphs and
 * timefactor from the last load. ClearModel resets the model, axes and file state.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using TDMSLibrary2DSoC;

namespace _2DTDMScheduler
{
    public class thermalGraph
    {

        private PlotModel model;

        public string[] BaseUnits
        {
            get { return baseunits; }
            set { baseunits = value; }
        }
        public PlotModel thermalModel
        {
            get { return model; }
            set { model = value; }
        }
        /// <summary>
        /// These hold the paths last chosen in each loader's dialog. SoC2DLoadtmGraphs does nothing
        /// when the path passed to it is empty, which is what ClearModel leaves.
        /// </summary>
        public string thermalName = "";
        public string SocTtraceName = "";
        public string CoreTtraceName = "";
        /// <summary>
        /// Holds one title per measurement set, in tm order, and is replaced by each successful
        /// loader. Until then it holds a single null entry.
        /// </summary>
        private string[] graphtitles = new string[1];
        public List<List<cPoint>> BenchgraphsolutionsList = new List<List<cPoint>>();
        /// <summary>
        /// Set to tm.Count on each load. It sizes the colour palette in both series builders, so
        /// single curves added later share the colours of the loaded chart.
        /// </summary>
        private int NumGraphs = 0;
        /// <summary>
        /// Shared measurement sets. Each loader clears this list and refills it, and
        /// SoC2DLoadtmGraphs reads it.
        /// </summary>
        public List<tMeasurementSet> tm = new List<tMeasurementSet>();
        GetMetricUnit mu = new GetMetricUnit();
        /// <summary>
        /// Index 4, "us" by default, is the time unit of the x axis. All time values are converted
        /// to it.
        /// </summary>
        private string[] baseunits = new string[] { "nm", "um", "V", "MHz", "us", "uW", "um^2" };
        TimeScale timescale = new TimeScale();
        /// <summary>
        /// Multiplier from the file's time unit to BaseUnits[4]. Each x value is multiplied by it
        /// before plotting.
        /// </summary>
        private float timefactor = 1.0f;
        SyntaxChecker sycheckgraphs = new SyntaxChecker();

        #region Methods

        public thermalGraph()
        {
            // The axes are created here so that Axes[0] and Axes[1] exist before any load sets
            // their limits.
            thermalModel = new PlotModel { TitleFontSize = 11 };
            SetUpModel();
        }

        /// <summary>
        /// Adds the time axis first and the temperature axis second. SoC2DLoadtmGraphs relies on
        /// this order through Axes[0] and Axes[1].
        /// </summary>
        private void SetUpModel()
        {
            thermalModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Bottom,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IntervalLength = 80,
                Title = "Time"
            });
            thermalModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                Title = "Temperature (°C)"
            });
        }

        public void ClearModel()
        {
            thermalModel.Series.Clear();
            thermalModel.Annotations.Clear();
            // The axes are removed and then rebuilt by SetUpModel, which drops the limits and
            // titles of the last load.
            thermalModel.Axes.Clear();
            thermalModel.Title = "";
            SetUpModel();
            thermalModel.InvalidatePlot(true);
            timescale = new TimeScale();
            timefactor = 1.0f;
            thermalName = "";
            SocTtraceName = "";
            CoreTtraceName = "";
            tm.Clear();
        }

        private Series FindSeries(string coreId)
        {
            // Series are tagged with their coreId string when built. Returns null when no series
            // has that tag.
            return thermalModel.Series.FirstOrDefault(x => (string)x.Tag == coreId);
        }

        private void UpdatePlot()
        {
            thermalModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Builds one series for a single set, using the graphtitles, NumGraphs and timefactor of
        /// the last load. Its colour matches what SoC2DLoadtmGraphs gave the same set.
        /// </summary>
        private Series CreatethermalCoreSeries(tMeasurementSet tmcore)
        {
            string graphtitle = "";
            string graphcoreId = "";
            int colornumber = 0;
            // A SoC set, the last one loaded, takes the last colour slot, graphtitles.Length - 1.
            if (tmcore.coreId.StartsWith("SoC"))
            {
                // Takes the first title starting with "SoC", or null if there is none. For a
                // ttotal2D load, that is the last entry.
                graphtitle = graphtitles.ToList().Find(x => x.StartsWith("SoC"));
                colornumber = (graphtitles.Length - 1);
                graphcoreId = tmcore.coreId;
            }
            else
            {
                // An id with a comma is split into two numbers. Three characters are dropped
                // before the first number, and one character before the second, which is cut at
                // ')'. Both are made 0-based. The sets are in row order, a set per column.
                if (tmcore.coreId.Contains(','))
                {
                    string[] idParts = tmcore.coreId.Split(',');
                    int row = (int.Parse(idParts[0].Remove(0, 3))) - 1;
                    int col = (int.Parse(idParts[1].Split(')')[0].Remove(0, 1))) - 1;
                    // Counts the sets that share this id's first part, that is, the sets in this
                    // row. For example, row 1 and col 2 (both 0-based) with 4 sets per row give
                    // index 1*4+2 = 6. This holds only when every row has the same count.
                    int cols = tm.Count(t => t.coreId.Split(',')[0] == idParts[0]);
                    graphtitle = graphtitles[row * cols + col];
                    colornumber = (row * cols + col);
                }
                else
                {
                    // A plain id such as "C3" drops its first character: title index and colour
                    // slot 2, palette colour 20, as in the loaded chart.
                    graphtitle = graphtitles[int.Parse(tmcore.coreId.Remove(0, 1)) - 1];
                    colornumber = (int.Parse(tmcore.coreId.Remove(0, 1))) - 1;
                }
                graphcoreId = tmcore.coreId;                
            }
            var ls = new LineSeries
            {
                Title = graphtitle,
                Color = OxyColor.FromAColor(200, OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[colornumber * 10]),
                TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}",
                Tag = graphcoreId
            };
            for (int i = 0; i < tmcore.thermalSerie.Count; i++)
                ls.Points.Add(new DataPoint(tmcore.thermalSerie[i].x * timefactor, tmcore.thermalSerie[i].y));
            return ls;
        }

        public void AddCorethermalCurve(tMeasurementSet tmcore)
        {
            // Appends the series without removing any existing series that has the same tag.
            thermalModel.Series.Add(CreatethermalCoreSeries(tmcore));
            UpdatePlot();
        }

        public void RemoveCorethermalCurve(tMeasurementSet tmcore)
        {
            // Removes the first series whose tag equals the set's coreId.
            var s = FindSeries(tmcore.coreId);
            thermalModel.Series.Remove(s);
            UpdatePlot();
        }
        /// <summary>
        /// Returns true only when the loader left tm non-empty. A cancelled dialog or an
        /// IOException leaves tm empty, since tm is cleared before the dialog and again in the
        /// catch.
        /// </summary>
        public bool showtmTotalthermal()
        {
            bool loadgraph = false;
            MeasurementsFromThermalFile();
            if (tm.Count != 0)
            {
                loadgraph = true;
                SoC2DLoadtmGraphs(thermalName);
            }
            return loadgraph;
        }

        public bool showtmSoCthermal()
        {

            bool loadgraph = false;
            MeasurementsFromSoCTtraceFile();
            if (tm.Count != 0)
            {
                loadgraph = true;
                SoC2DLoadtmGraphs(SocTtraceName);
            }
            return loadgraph;
        }
        public bool showtmCorethermal()
        {
            bool loadgraph = false;
            MeasurementsFromCoreTtraceFile();
            if (tm.Count != 0)
            {
                loadgraph = true;
                SoC2DLoadtmGraphs(CoreTtraceName);
            }
            return loadgraph;
        }

        /// <summary>
        /// Replaces all series with one per set in tm. It sets the title from the file extension,
        /// and both axis ranges from 0 to 10% above the largest values. Only the extensions
        /// ttotal2D, ttrace and cttrace produce series. Any other extension gets a generic title
        /// and no series.
        /// </summary>
        public void SoC2DLoadtmGraphs(string FileName)
        {
            if (FileName != "")
            {
                // The time scale is read again from the file, which also covers cttrace files,
                // whose loader never checks it.
                timescale = sycheckgraphs.getTimeScale(FileName);
                // Ratio of the file unit's conversion factor to that of the base time unit. If the
                // file's factor is 1000 times the base one, every x value is multiplied by 1000.
                timefactor = Convert.ToSingle(mu.unitsByAbrev[timescale.unit].c / mu.unitsByAbrev[BaseUnits[4]].c);
                List<string> seriesTitles = new List<string>();
                double tmx_limit = 0;
                double tmy_limit = 0;
                double MaxX = 0;
                double MaxY = 0;
                // GetExtension returns the extension with its dot, for example ".ttrace", and the
                // dot is stripped. The comparisons below are case-sensitive.
                string fileExtension = System.IO.Path.GetExtension(FileName).Replace(".", "");
                thermalModel.Series.Clear();
                NumGraphs = tm.Count;
                for (int graphNum = 0; graphNum < NumGraphs; graphNum++)
                {
                    List<cPoint> solPoints = tm[graphNum].thermalSerie;
                    foreach (cPoint sp in solPoints)
                    {
                        // Maxima are taken over the points of all sets, in file units, and start
                        // at 0. Negative values therefore never lower a limit.
                        if (MaxY < sp.y) MaxY = sp.y;
                        if (MaxX < sp.x) MaxX = sp.x;
                    }
                    if (fileExtension == "ttotal2D")
                    {
                        // In a ttotal2D file the last set is the whole-SoC maximum, and each
                        // earlier set is an island, numbered from 1.
                        if (graphNum == (NumGraphs - 1)) seriesTitles.Add("SoC Max Temperature Graph");
                        else seriesTitles.Add("Island " + (graphNum + 1).ToString() +": Max Temperature Graph");
                    }
                    // The graphtitles index is valid because the loader sized graphtitles to
                    // tm.Count, which equals NumGraphs here.
                    if (fileExtension == "ttrace") seriesTitles.Add(graphtitles[graphNum]);
                    if (fileExtension == "cttrace") seriesTitles.Add(graphtitles[graphNum]);
                    if (fileExtension == "ttotal2D") {
                        var ls = new LineSeries
                        {
                            Title = seriesTitles[graphNum],
                            Color = OxyColor.FromAColor(200, OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[graphNum * 10]),
                            TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}",
                            Tag = tm[graphNum].coreId
                        };
                        for (int i = 0; i < solPoints.Count; i++)
                            ls.Points.Add(new DataPoint(solPoints[i].x * timefactor, solPoints[i].y));
                        thermalModel.Series.Add(ls);
                    }
                    if (fileExtension == "ttrace")
                    {
                        var ls = new LineSeries
                        {
                            Title = seriesTitles[graphNum],
                            Color = OxyColor.FromAColor(200, OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[graphNum * 10]),
                            TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}",
                            Tag = "C" + (graphNum +1).ToString()
                        };
                        for (int i = 0; i < solPoints.Count; i++)
                            ls.Points.Add(new DataPoint(solPoints[i].x * timefactor, solPoints[i].y));
                        thermalModel.Series.Add(ls);
                    }
                    if (fileExtension == "cttrace")
                    {
                        var ls = new LineSeries
                        {
                            Title = seriesTitles[graphNum],
                            Color = OxyColor.FromAColor(200, OxyPalettes.Jet(NumGraphs * 10 + 1).Colors[graphNum * 10]),
                            TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}",
                            Tag = tm[graphNum].coreId
                        };
                        for (int i = 0; i < solPoints.Count; i++)
                            ls.Points.Add(new DataPoint(solPoints[i].x * timefactor, solPoints[i].y));
                        thermalModel.Series.Add(ls);
                    }
                }
                // Only x is multiplied by timefactor, because only the plotted x values were
                // scaled. For example, MaxX 200 with factor 1 gives an axis up to 220. MaxY 80
                // gives 88.
                tmx_limit = (MaxX + (0.1 * MaxX)) * timefactor;
                tmy_limit = (MaxY + (0.1 * MaxY));
                if (fileExtension == "ttotal2D") thermalModel.Title = ("Test Thermal Graph per Voltage Island of " + System.IO.Path.GetFileNameWithoutExtension(FileName) + " SoC");
                else if (fileExtension == "ttrace") thermalModel.Title = ("Test Thermal Graph per Core of " + System.IO.Path.GetFileNameWithoutExtension(FileName) + " SoC");
                else if (fileExtension == "cttrace") thermalModel.Title = ("Test Thermal Graph of " + System.IO.Path.GetFileNameWithoutExtension(FileName) + " core");
                else thermalModel.Title = ("Test Thermal Graph based on file " + System.IO.Path.GetFileNameWithoutExtension(FileName));
                thermalModel.TitleFontSize = 16.0;
                thermalModel.TitleColor = OxyColors.DarkSlateGray;
                thermalModel.LegendPlacement = LegendPlacement.Inside;
                thermalModel.LegendPosition = LegendPosition.RightTop;
                // Axes[0] is the time axis and Axes[1] the temperature axis, in the order
                // SetUpModel added them.
                thermalModel.Axes[0].Minimum = 0;
                thermalModel.Axes[0].Maximum = tmx_limit;
                thermalModel.Axes[0].Title = "Time (" + BaseUnits[4] +")";
                thermalModel.Axes[1].Minimum = 0;
                thermalModel.Axes[1].Maximum = tmy_limit;
            }
        }
        private void MeasurementsFromThermalFile()
        {
            // tm is cleared before the dialog opens, so a cancelled dialog leaves tm empty and the
            // show method returns false.
            tm.Clear();
            //Create OpenFileDialog
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Set filter for file extension and default file extension
            dlg.Filter = "thermal File|*.ttotal2D";
            // Display OpenFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool. Only an explicit true, meaning the user
            // confirmed a file, loads anything.
            if (result == true)
            {
                // Open document
                thermalName = dlg.FileName;
                string trdatapath = dlg.FileName;
                // Ensure that the syntax of ttotal2D file is correct
                // The time scale line is checked first. The full syntax check fills tm and needs
                // the parsed time scale.
                String[] StrOut = sycheckgraphs.checkTimeScale(thermalName);
                if (StrOut[0] == "OK")
                {
                    timescale = sycheckgraphs.getTimeScale(trdatapath);
                    try
                    {
                        StrOut = sycheckgraphs.checkTtotalSyntax (trdatapath, timescale, tm);
                        if (StrOut[0] != "OK") System.Windows.MessageBox.Show(StrOut[1], " Syntax Error");
                        else
                        {
                            // Titles are rebuilt only after a successful syntax check, so they
                            // line up one to one with the sets now in tm.
                            graphtitles = new string[tm.Count];
                            for (int i = 0; i < tm.Count; i++)
                            {
                                // The last set gets the "SoC" title that the SoC branch of
                                // CreatethermalCoreSeries looks up.
                                if (i == (tm.Count - 1)) graphtitles[i] = "SoC: Max thermal Graph (C)";
                                else graphtitles[i] = "Island I" + (i + 1).ToString() + ": Max thermal Graph (C)";
                            }
                        }
                    }
                    catch (System.IO.IOException e)
                    {
                        // tm is cleared so that the caller sees no data and shows no chart.
                        tm.Clear();
                        System.Windows.MessageBox.Show(e.Message, " Error");
                    }
                }
                else System.Windows.MessageBox.Show(StrOut[1], " Error");
            }
        }

        private void MeasurementsFromSoCTtraceFile()
        {
            tm.Clear();
            //Create OpenFileDialog
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Set filter for file extension and default file extension
            dlg.Filter = "SoC thermal Trace File|*.ttrace";
            // Display OpenFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                // Open document
                SocTtraceName = dlg.FileName;
                string trPath = dlg.FileName;
                // Ensure that the syntax of ttrace file is correct
                String[] StrOut = sycheckgraphs.checkTimeScale(SocTtraceName);
                if (StrOut[0] == "OK")
                {
                    timescale = sycheckgraphs.getTimeScale(trPath);
                    try
                    {
                        StrOut = sycheckgraphs.checkTtraceSyntax(trPath, timescale, tm);
                        if (StrOut[0] != "OK") System.Windows.MessageBox.Show(StrOut[1], " Syntax Error");
                        else
                        {
                            graphtitles = new string[tm.Count];
                            for (int i = 0; i < tm.Count; i++)
                            {
                                    // Each title includes the set's coreId, in the order of tm.
                                    graphtitles[i] = "Core " + tm[i].coreId + " thermal Graph";
                            }
                        }
                    }
                    catch (System.IO.IOException e)
                    {
                        tm.Clear();
                        System.Windows.MessageBox.Show(e.Message, " Error");
                    }
                }
                else System.Windows.MessageBox.Show(StrOut[1], " Error");
            }
        }

        private void MeasurementsFromCoreTtraceFile()
        {
            tm.Clear();
            //Create OpenFileDialog
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Set filter for file extension and default file extension
            dlg.Filter = "Core Thermal Trace File|*.cttrace";
            // Display OpenFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                // Open document
                CoreTtraceName = dlg.FileName;
                string trPath = dlg.FileName;
                // Ensure that the syntax of cttrace file is correct
                String[] StrOut = new String[] { "OK", "Proceed:Syntax OK. " };
                    try
                    {
                        StrOut = sycheckgraphs.checkCTtraceSyntaxSimple(trPath, tm);
                        if (StrOut[0] != "OK") System.Windows.MessageBox.Show(StrOut[1], " Syntax Error");
                        else
                        {
                            graphtitles = new string[tm.Count];
                            for (int i = 0; i < tm.Count; i++)
                            {
                                // Each title starts with the set's own coreId, in the order of tm.
                                graphtitles[i] = tm[i].coreId + " Thermal Graph";
                            }
                        }
                    }
                    catch (System.IO.IOException e)
                    {
                        tm.Clear();
                        System.Windows.MessageBox.Show(e.Message, " Error");
                    }
            }
        }
        #endregion
    }
}
