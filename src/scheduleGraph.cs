/*
 * Loads a 2D test schedule from a text file, can pair it with per-island power and thermal
 * profiles, and builds an OxyPlot model that draws the tests as rectangles on a
 * bandwidth-versus-time plane. readTestsFromFile fills solution, busNo, maxF, the unit strings and
 * the title, so it must run before FromItems, which reads those fields. FromItems turns file units
 * into display units and adds bus bands, one rectangle series per group and a labelled annotation
 * over each test. When power or thermal data is included, clicking a rectangle drops an arrow and
 * puts an interpolated readout from totalpower and totaltemperature in the subtitle. ClearModel
 * resets the loaded state and the axes so another schedule can be loaded.
 */
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using TDMSLibrary2DSoC;

namespace _2DTDMScheduler
{
    /// <summary>Code for the scheduleGraph </summary>
    public class scheduleGraph
    {
        /// <summary>
        /// Backing field of scheduleModel; the click handler in FromItems uses both names, and they
        /// refer to the same PlotModel.
        /// </summary>
        private PlotModel model;
        /// <summary>
        /// readTestsFromFile appends a title only after a file passes the syntax check, and
        /// FromItems reads entry 0, so a successful read must come first.
        /// </summary>
        private List<string> graphtitles = new List<string>();
        /// <summary>
        /// PowerStats and ThermalStats replace these lists with new instances rather than clearing
        /// them, so a caller holding an old reference keeps stale content.
        /// </summary>
        public List<string> PowerStatistics { get; set; }
        public List<string> ThermalStatistics { get; set; }
        public List<string> ScheduleStatistics { get; set; }
        public IList<testItem> Items { get; }
        /// <summary>
        /// An empty or missing SoCName makes readTestsFromFile open a file dialog. The two profile
        /// names are either set by the caller, derived from SoCName, or chosen in a dialog by the
        /// loaders.
        /// </summary>
        public string SoCName = "";
        public string SoCPowerName = "";
        public string SoCThermalName = "";
        /// <summary>
        /// Set from the "Bus" and "ATE_F" lines. Each bus is drawn as a band maxF wide, and the x
        /// range is the largest rectangle x times busNo.
        /// </summary>
        private int busNo = 0;
        private int maxF = 0;
        /// <summary>
        /// Unit abbreviations used as keys into mu.unitsByAbrev. unitT is overwritten by each time
        /// line in the file, so the last one read wins, and unitF falls back to "MHz" when the
        /// ATE_F unit is empty.
        /// </summary>
        private string unitF = "";
        private string unitT = "";
        public double hotspot = 0.0f;
        /// <summary>
        /// Holds the sample period used to map a clicked time to a profile sample. Each loader
        /// replaces it, so when both profiles load, the thermal file's value remains.
        /// </summary>
        TimeScale timescale = new TimeScale();
        /// <summary>
        /// Display units by index. The code reads index 3 for bandwidth, 4 for time and 5 for power
        /// when scaling values and building labels.
        /// </summary>
        public string[] BaseUnits
        {
            get { return baseunits; }
            set { baseunits = value; }
        }
        /// <summary>
        /// The caller sets these before FromItems. Each loader sets its flag back to false when its
        /// profile cannot be found or fails its check, and FromItems then skips the click handlers.
        /// </summary>
        public bool includePower = false;
        public bool includeThermal = false;
        public PlotModel scheduleModel
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// Schedule rectangles parsed from the file. FromItems sorts this list in place, first by x
        /// and then by y, so after drawing it is ordered by p.y.
        /// </summary>
        public List<cRectangle> solution = new List<cRectangle>();
        /// <summary>
        /// One inner list of samples per island, filled by the syntax checkers. The click readout
        /// interpolates between neighbouring entries of each inner list.
        /// </summary>
        public List<List<double>> totalpower = new List<List<double>>();
        public List<List<double>> totaltemperature = new List<List<double>>();
        public List<List<cPoint>> ttrace = new List<List<cPoint>>();
        GetMetricUnit mu = new GetMetricUnit();
        private string[] baseunits = { "nm", "um", "V", "MHz", "us", "uW", "um^2" };
        /// <summary>
        /// Multipliers from file units to the display units in BaseUnits, each built as a ratio of
        /// the c values in mu.unitsByAbrev. ClearModel resets them to 1.
        /// </summary>
        private float frequencyfactor = 1;
        private float timefactor = 1;
        private float powerfactor = 1;
        /// <summary>
        /// Validates and parses the input files, and supplies the palette and the readable text
        /// colors used in FromItems.
        /// </summary>
        SyntaxChecker sycheckgraphs = new SyntaxChecker();

        /// <summary>Constractor </summary>
        public scheduleGraph()
        {
            // Creates empty lists and a model with the two base axes, so that Axes[0] and Axes[1]
            // already exist when FromItems sets their ranges.
            this.Items = new List<testItem>();
            this.ScheduleStatistics = new List<string>();
            this.PowerStatistics = new List<string>();
            this.ThermalStatistics = new List<string>();

            this.scheduleModel = new PlotModel
            {
                TitleFontSize = 11,
            };
            this.SetUpModel();
        }

        /// <summary>Create Graph Model </summary>
        public PlotModel FromItems()
        {
            frequencyfactor = Convert.ToSingle(mu.unitsByAbrev[unitF].c / mu.unitsByAbrev[BaseUnits[3]].c);
            timefactor = Convert.ToSingle(mu.unitsByAbrev[unitT].c / mu.unitsByAbrev[BaseUnits[4]].c);
            powerfactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[BaseUnits[5]].c);

            double actual_x_range = 0; double actual_x_range_with_space = 0;
            double actual_y_range = 0; double actual_y_range_with_space = 0;

            // Power loads before thermal, so timescale ends up from the thermal file when both are
            // included.
            if (includePower) LoadBenchPowerProfile();
            if (includeThermal) LoadBenchThermalProfile();
            // After sorting by x, the last rectangle has the largest start x. For example, a
            // largest x of 40 with 2 buses gives a range of 80, and the 10% margin makes it 88.
            // solution must not be empty, and a failed read appends one entry for this reason.
            solution.Sort((p1, p2) => p1.p.x.CompareTo(p2.p.x));

            actual_x_range = solution[solution.Count - 1].p.x * busNo;
            actual_x_range_with_space = actual_x_range + 0.1 * actual_x_range;

            // Rectangles span from p.y - height up to p.y, so the largest p.y is the end of the
            // schedule. A top of 120 gives an axis maximum of 132 before the time factor is
            // applied.
            solution.Sort((p1, p2) => p1.p.y.CompareTo(p2.p.y));
            actual_y_range = solution[solution.Count - 1].p.y;
            actual_y_range_with_space = actual_y_range + 0.1 * actual_y_range;

            //Setting up the title
            this.scheduleModel.Title = graphtitles[0];
            this.scheduleModel.TitleFontSize = 16;
            this.scheduleModel.TitleColor = OxyColors.DarkSlateGray;
            //The ranges of the graph
            this.scheduleModel.Axes[0].Minimum = 0;
            // Axes[0] is the bottom bandwidth axis and Axes[1] is the left time axis, which relies
            // on the order in which SetUpModel adds them.
            this.scheduleModel.Axes[0].Maximum = actual_x_range_with_space * frequencyfactor;
            this.scheduleModel.Axes[0].Title = "Bandwidth (" + BaseUnits[3] + ")";
            this.scheduleModel.Axes[1].Minimum = 0;
            this.scheduleModel.Axes[1].Maximum = actual_y_range_with_space * timefactor;
            this.scheduleModel.Axes[1].Title = "Time (" + BaseUnits[4] + ")";

            // A single arrow variable is shared by the click handlers of every series, and each
            // click removes the annotation tagged "arrow" before adding a new one.
            ArrowAnnotation arrow = null;
            //Set the color palette for the graph
            LinearColorAxis ScheduleIslands = new LinearColorAxis { Position = AxisPosition.Right, MinimumMajorStep = 1.0d, Palette = sycheckgraphs.MyOxyPalette(), Title = "Voltage Island" };
            // The color axis maps each RectangleItem value (the test's island) to a palette color.
            // It is also sampled below to pick the annotation text color, and it is added on every
            // call to FromItems.
            this.scheduleModel.Axes.Add(ScheduleIslands);

            this.scheduleModel.Subtitle = "";

            //Write the bus rectangles
            for (int n = 0; n < busNo; n++)
            {
                // One translucent band per bus, with bus n spanning n*maxF to (n+1)*maxF. With
                // maxF 100 and a factor of 1, the second bus covers 100 to 200 and its label sits
                // at x 150, 5% above the schedule top. Its color is every tenth entry of a Jet
                // palette with busNo*10+1 colors, at alpha 50.
                scheduleModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumX = n * maxF * frequencyfactor,
                    MaximumX = (n * maxF + maxF) * frequencyfactor,
                    MinimumY = 0.0,
                    MaximumY = actual_y_range_with_space * timefactor,
                    Text = "Bus " + (n + 1) + "\n" + string.Format("{0:0.00}", maxF * frequencyfactor) + BaseUnits[3] + " Bandwidth",
                    TextPosition = new DataPoint((n * maxF + maxF / 2) * frequencyfactor, (actual_y_range + 0.05 * actual_y_range) * timefactor),
                    FontWeight = 700,
                    Fill = OxyColor.FromAColor(50, OxyPalettes.Jet(busNo * 10 + 1).Colors[n * 10]),
                    TextColor = OxyColors.DarkSlateGray,
                    FontSize = 12,
                });
            }

            // GetData turns the rectangles into measurements, and grouping by DetectorId gives one
            // RectangleSeries per group.
            var data = IP2DSoCData.GetData(solution);
            List<IGrouping<int, Measurement>> dataPerDetector = data.GroupBy(m => m.DetectorId).ToList();
            foreach (var detectorData in dataPerDetector)
            {
                // The tracker format shows two of the item's fields. Interpolation is off, so only
                // actual rectangles are reported.
                var series = new RectangleSeries { CanTrackerInterpolatePoints=false, TrackerFormatString = "{3}: {4:0.0}\n{5}: {6:0}" };
                //MRECTANGLE TDMS boxes and TEXT///
                detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.test.p.x * frequencyfactor, (d.test.p.x + d.test.width) * frequencyfactor, (d.test.p.y - d.test.height) * timefactor, d.test.p.y * timefactor, d.test.island)));
                // A second pass lays a transparent annotation over each rectangle to show core,
                // voltage and scaled width. The text color samples the color axis at
                // round(100/max(1, groups-1))*(DetectorId-1). With 3 groups the step is 50, so
                // detector 3 samples 100. Max(1, …) keeps a single group from dividing by zero.
                detectorData.ToList().ForEach(d => this.scheduleModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumX = d.test.p.x * frequencyfactor,
                    MaximumX = (d.test.p.x + d.test.width) * frequencyfactor,
                    MinimumY = (d.test.p.y - d.test.height) * timefactor,
                    MaximumY = d.test.p.y * timefactor,
                    Text = d.test.core + "," + d.test.voltage + "\n" + string.Format("{0:0.00}", d.test.width * frequencyfactor) + BaseUnits[3],
                    Fill = OxyColors.Transparent,
                    TextColor = sycheckgraphs.IdealTextColor(ScheduleIslands.GetColor((int)Math.Round(100.0 / Math.Max(1, dataPerDetector.Count - 1)) * (d.DetectorId - 1))),
                    FontSize = 10,
                    Stroke = OxyColors.AntiqueWhite,
                    StrokeThickness = 1,
                }));
                this.scheduleModel.Series.Add(series);
                // Click handling is attached only when profile data is wanted. The loaders may
                // already have cleared both flags, in which case no handler is added.
                if (includePower || includeThermal)
                {
                    this.scheduleModel.SubtitleFontSize = 11;
                    // Converts the click's pixel position to data coordinates through axes 0 and
                    // 1. It places a short arrow ending there, starting 0.1% of the time range
                    // below, and passes the clicked Y to the readout. InvalidatePlot(false)
                    // redraws without updating series data, since only annotations and the
                    // subtitle change.
                    series.MouseDown += new EventHandler<OxyMouseDownEventArgs>((s, e) =>
                    {
                        if (this.scheduleModel.Annotations.FirstOrDefault(x => x.Tag == "arrow") != null)
                            scheduleModel.Annotations.Remove(this.model.Annotations.FirstOrDefault(x => x.Tag == "arrow"));
                        arrow = new ArrowAnnotation { Tag = "arrow", Color = OxyColors.DarkGray };
                        arrow.EndPoint = Axis.InverseTransform(e.Position, this.model.Axes[0], model.Axes[1]);
                        arrow.StartPoint = new DataPoint(arrow.EndPoint.X, arrow.EndPoint.Y - 0.001 * actual_y_range * timefactor);
                        this.scheduleModel.Annotations.Add(arrow);
                        if (includePower || includeThermal) this.scheduleModel.Subtitle = Calculate2DSchedulePowerTemperature(series.InverseTransform(e.Position).Y);
                        this.scheduleModel.InvalidatePlot(false);
                    });
                }
            }
            return scheduleModel;
        }

        /// <summary>
        /// Adds the bottom and then the left axis. Index-based access in FromItems depends on this
        /// order. The bottom axis text is transparent, so tick labels do not show there.
        /// </summary>
        private void SetUpModel()
        {
            //SetUpModel
            LinearAxis a1 = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IntervalLength = 80,
                Title = "Bandwidth",
                TextColor = OxyColors.Transparent
            };
            this.scheduleModel.Axes.Add(a1);

            LinearAxis a2 = new LinearAxis
            {
                Position = AxisPosition.Left,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                Title = "Time",
            };
            this.scheduleModel.Axes.Add(a2);
        }

        /// <summary> Clear PlotModel</summary>
        public void ClearModel()
        {
            // Axes are cleared too, which removes the color axis FromItems added. SetUpModel then
            // rebuilds the two base axes so the indices stay the same for the next FromItems.
            this.SoCName = "";
            this.SoCPowerName = "";
            this.SoCThermalName = "";
            this.scheduleModel.Series.Clear();
            this.scheduleModel.Annotations.Clear();
            this.scheduleModel.Axes.Clear();
            this.scheduleModel.Title = "";
            this.solution.Clear();
            this.totalpower.Clear();
            this.totaltemperature.Clear();
            this.maxF = 0;
            this.busNo = 0;
            this.PowerStatistics.Clear();
            this.ThermalStatistics.Clear();
            this.ScheduleStatistics.Clear();

            SetUpModel();
            this.scheduleModel.InvalidatePlot(true);
            this.graphtitles.Clear();
            this.unitT = "";
            this.unitF = "";
            this.hotspot = 0.0f;
            this.timescale = new TimeScale();
            this.includePower = false;
            this.includeThermal = false;
            this.Items.Clear();
            this.ttrace.Clear();
            this.frequencyfactor = 1;
            this.timefactor = 1;
            this.powerfactor = 1;
        }

        /// <summary>Read txt file of TDMs</summary>
        /// <returns>
        /// readTestsFromFile </returns>
        public bool readTestsFromFile()
        {
            // Holds the syntax checker's result. Index 0 is "OK" on success, and the remaining
            // entries are messages shown on failure.
            string[] status = new string[2] { "OK", "Proceed:Syntax OK." };
            bool? result = false;
            // An existing SoCName is used directly. Otherwise the user picks a .r2d file, and
            // cancelling leaves result false.
            if (this.SoCName != "" && File.Exists(this.SoCName))
            {
                result = true;
            }
            else {
                Microsoft.Win32.OpenFileDialog dlg2 = new Microsoft.Win32.OpenFileDialog();       // Create OpenFileDialog to choose the schedule file
                dlg2.Filter = "2D schedule File|*.r2d";                       // Set filter for file extension and default file extension
                dlg2.Title = "Insert schedule file for 2D muticore design";   // Set title for OpenFileDialog
                dlg2.Multiselect = false;
                result = dlg2.ShowDialog();
                if (result == true)
                {
                    SoCName = dlg2.FileName;
                }
            }

            if (result == true)
            {
                try {
                    status = sycheckgraphs.CheckTestsFromFile(this.SoCName);
                    if (status[0] == "OK") //Bench has been checked
                    {
                        // Each successful read appends a title. FromItems shows only the first, so
                        // ClearModel must run between loads for a new title to appear.
                        graphtitles.Add("Test Schedule of " + Path.GetFileNameWithoutExtension(SoCName));
                        string[] lines = System.IO.File.ReadAllLines(this.SoCName);
                        for (int i = 0; i < lines.Length; ++i)
                        {
                            // Ignore empty lines or lines that start with "#".
                            if (lines[i] == "" || lines[i].StartsWith("#")) continue;
                            // Text after a '#' is dropped. Keyed lines are then split on ':' as
                            // key, value and unit, for example "Schedule_Time: 120.5 : us" gives
                            // value 120.5 and unit "us".
                            string line = lines[i].Split('#')[0].Trim();

                            // Parse this line.
                            if (line.StartsWith("Runtime"))
                            {
                                // Runtime is always converted to ms, while the two lines below use
                                // the display time unit BaseUnits[4].
                                unitT = line.Split(':')[2].Trim();
                                timefactor = Convert.ToSingle(mu.unitsByAbrev[unitT].c / mu.unitsByAbrev["ms"].c);
                                string time = string.Format("{0:0.000}", double.Parse(line.Split(':')[1].Trim(), CultureInfo.InvariantCulture.NumberFormat) * timefactor);
                                ScheduleStatistics.Add("Run Time =" + time + "ms");
                            }
                            else if (line.StartsWith("Schedule_Time"))
                            {
                                unitT = line.Split(':')[2].Trim();
                                timefactor = Convert.ToSingle(mu.unitsByAbrev[unitT].c / mu.unitsByAbrev[BaseUnits[4]].c);
                                string time = string.Format("{0:0.000}", double.Parse(line.Split(':')[1].Trim(), CultureInfo.InvariantCulture.NumberFormat) * timefactor);
                                ScheduleStatistics.Add("Total Schedule Time=" + time + BaseUnits[4]);
                            }
                            else if (line.StartsWith("Lower_Bound"))
                            {
                                unitT = line.Split(':')[2].Trim();
                                timefactor = Convert.ToSingle(mu.unitsByAbrev[unitT].c / mu.unitsByAbrev[BaseUnits[4]].c);
                                string time = string.Format("{0:0.000}", double.Parse(line.Split(':')[1].Trim(), CultureInfo.InvariantCulture.NumberFormat) * timefactor);
                                ScheduleStatistics.Add("Schedule's Lower Bound =" + time + BaseUnits[4]);
                            }
                            else if (lines[i].StartsWith("Bus"))
                            {
                                // Bus count and maxF are parsed with int.Parse, so they must be
                                // integers. Only IOException is caught around this loop.
                                busNo = int.Parse(line.Split(':')[1].Trim());
                            }
                            else if (lines[i].StartsWith("ATE_F"))
                            {
                                maxF = int.Parse(line.Split(':')[1].Trim());
                                unitF = line.Split(':')[2].Trim();
                                if (unitF == "") unitF = "MHz";
                            }
                            else
                            {
                                // Any other non-comment line is parsed as one schedule rectangle
                                // by the syntax checker.
                                solution.Add(sycheckgraphs.checkScheduleLinesSyntax(line));
                            }
                        }
                    }
                    else
                    {
                        result = false;
                        // With more than one message after index 0, all of them are joined into
                        // one dialog. Otherwise only status[1] is shown.
                        if (status.Length > 2)
                        {
                            string Allstatus = "";
                            for (int i = 1; i < status.Length; i++)
                            {
                                Allstatus += status[i] + "\n";
                            }
                            System.Windows.MessageBox.Show(Allstatus, " Syntax Error");
                        }
                        else
                            System.Windows.MessageBox.Show(status[1], " Syntax Error");
                    }
                } catch (IOException e)
                {
                    result = false;
                    System.Windows.MessageBox.Show(e.Message, " Error");
                }
            }
            if (result == false)
            {
                // On failure, appends default(cRectangle) so solution is not empty after a failed
                // read.
                solution.Add(default(cRectangle));
            }
            return (bool)result;
        }

        /// <summary>Read Bench </summary>
        public void LoadBenchPowerProfile()
        {
            // Three ways to find the power file are tried in turn: an existing SoCPowerName, a
            // .ptotal2D path built from SoCName minus its last eight characters, or a file dialog.
            // Each path validates and loads the time scale before ok is set.
            bool ok = false;
            if ((File.Exists(this.SoCName)) && (File.Exists(this.SoCPowerName)))
            {
                string[] status1 = sycheckgraphs.checkTimeScale(this.SoCPowerName);
                if (status1[0] == "OK")
                {
                    timescale = sycheckgraphs.getTimeScale(this.SoCPowerName);
                    ok = true;
                }
                else
                    System.Windows.MessageBox.Show(status1[1], " Error");
            }
            else if ((File.Exists(this.SoCName)) && (File.Exists(this.SoCName.Remove(this.SoCName.Length - 8) + ".ptotal2D")))
            {
                SoCPowerName = this.SoCName.Remove(this.SoCName.Length - 8) + ".ptotal2D";
                string[] status1 = sycheckgraphs.checkTimeScale(this.SoCPowerName);
                if (status1[0] == "OK")
                {
                    timescale = sycheckgraphs.getTimeScale(this.SoCPowerName);
                    ok = true;
                }
                else
                    System.Windows.MessageBox.Show(status1[1], " Error");
            }
            else if ((File.Exists(this.SoCName)))
            {
                Microsoft.Win32.OpenFileDialog dlg2 = new Microsoft.Win32.OpenFileDialog();       // Create OpenFileDialog to choose design.ptotal file
                dlg2.Filter = "SoC Power Profile|*.ptotal2D"; // Set filter for file extension and default file extension
                dlg2.Title = "Insert the Power Profile of the schedule" + Path.GetFileNameWithoutExtension(this.SoCName); // Set title for OpenFileDialog
                bool? result = dlg2.ShowDialog();
                if (result == true)
                {
                    SoCPowerName = dlg2.FileNames[0];
                    string[] status1 = sycheckgraphs.checkTimeScale(this.SoCPowerName);
                    if (status1[0] == "OK")
                    {
                        timescale = sycheckgraphs.getTimeScale(this.SoCPowerName);
                        ok = true;
                    }
                    else
                        System.Windows.MessageBox.Show(status1[1], " Error");
                }
            }
            else
                System.Windows.MessageBox.Show("Problem with .soc file", " Error");
            if (ok)
            {
                // The power profile is checked and read into totalpower with powerfactor applied.
                // Any failure clears includePower so FromItems adds no click handlers.
                string[] status = sycheckgraphs.checkPtotalSyntax(this.SoCPowerName, powerfactor, totalpower);
                if (status[0] == "OK") //Bench has been checked
                {
                    // One label per island list, numbered from 1.
                    string[] label = new string[totalpower.Count];
                    for (int i = 0; i < label.Length; ++i)
                    {
                        label[i] = "Statistics for SoC Power and Island: " + (i + 1);
                    }
                    PowerStats(totalpower, SoCPowerName, label, BaseUnits[5]);
                }
                else { includePower = false; System.Windows.MessageBox.Show(status[1], " Syntax Error"); }
            }
            else includePower = false;
        }

        /// <summary>Read Thermal </summary>
        public void LoadBenchThermalProfile()
        {
            // Mirrors LoadBenchPowerProfile for the .ttotal2D thermal file, with no unit factor
            // applied to the values.
            bool ok = false;
            if ((File.Exists(this.SoCName)) && (File.Exists(this.SoCThermalName)))
            {
                string[] status1 = sycheckgraphs.checkTimeScale(this.SoCThermalName);
                if (status1[0] == "OK")
                {
                    timescale = sycheckgraphs.getTimeScale(this.SoCThermalName);
                    ok = true;
                }
                else
                    System.Windows.MessageBox.Show(status1[1], " Error");
            }
            else if ((File.Exists(this.SoCName)) && (File.Exists(this.SoCName.Remove(this.SoCName.Length - 8) + ".ttotal2D")))
            {
                SoCThermalName = this.SoCName.Remove(this.SoCName.Length - 8) + ".ttotal2D";
                string[] status1 = sycheckgraphs.checkTimeScale(this.SoCThermalName);
                if (status1[0] == "OK")
                {
                    timescale = sycheckgraphs.getTimeScale(this.SoCThermalName);
                    ok = true;
                }
                else
                    System.Windows.MessageBox.Show(status1[1], " Error");
            }
            else if ((File.Exists(this.SoCName)))
            {
                Microsoft.Win32.OpenFileDialog dlg2 = new Microsoft.Win32.OpenFileDialog();       // Create OpenFileDialog to choose design.ttotal2D file
                dlg2.Filter = "SoC Thermal Profile|*.ttotal2D"; // Set filter for file extension and default file extension
                dlg2.Title = "Insert the Thermal Profile of the schedule" + Path.GetFileNameWithoutExtension(this.SoCName); // Set title for OpenFileDialog
                bool? result = dlg2.ShowDialog();
                if (result == true)
                {
                    SoCThermalName = dlg2.FileNames[0];
                    string[] status1 = sycheckgraphs.checkTimeScale(this.SoCThermalName);
                    if (status1[0] == "OK")
                    {
                        timescale = sycheckgraphs.getTimeScale(this.SoCThermalName);
                        ok = true;
                    }
                    else
                        System.Windows.MessageBox.Show(status1[1], " Error");
                }
            }
            else
                System.Windows.MessageBox.Show("Problem with .soc file", " Error");
            if (ok)
            {
                string[] status = sycheckgraphs.checkTtotalSyntax(this.SoCThermalName, totaltemperature);
                if (status[0] == "OK") //Bench has been checked
                {
                    // The last list that checkTtotalSyntax left in totaltemperature is removed
                    // before the statistics and the click readout use it.
                    totaltemperature.RemoveAt(totaltemperature.Count - 1);
                    string[] label = new string[totaltemperature.Count];
                    for (int i = 0; i < label.Length; ++i)
                    {
                        label[i] = "Statistics for SoC Thermal Profile and Island: " + (i + 1);
                    }
                    // Thermal values are reported in "Celsius", while power uses the display unit
                    // BaseUnits[5].
                    ThermalStats(totaltemperature, this.SoCThermalName, label, "Celsius");
                }
                else { includeThermal = false; System.Windows.MessageBox.Show(status[1], " Syntax Error"); }
            }
            else includeThermal = false;
        }

        /// <summary>Power Statistics</summary>
        /// <param name="totalpower">The power values per island.</param>
        /// <param name="Filename">The filename.</param>
        /// <param name="label"> The label</param>
        /// <param name="units">The units.</param>
        public void PowerStats(List<List<double>> totalpower, string Filename, string[] label, string units)
        {
            //Compute and write some stats
            PowerStatistics = new List<string>();
            // For each island it appends max, min, mean, variance, sample variance and standard
            // deviation, rounded to 6 decimals in invariant culture. An empty island list makes
            // LINQ Max throw InvalidOperationException.
            ReadWriteTextFile rwtf = new ReadWriteTextFile();
            for (int i = 0; i < totalpower.Count; ++i)
            {
                List<double> power = totalpower[i];
                PowerStatistics.Add(label[i] + " in " + units);
                double max = Math.Round(power.Max(), 6);
                PowerStatistics.Add("Max: " + max.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double min = Math.Round(power.Min(), 6);
                PowerStatistics.Add("Min: " + min.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double avg = Math.Round(power.Mean(), 6);
                PowerStatistics.Add("Mean: " + avg.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double variance = Math.Round(power.Variance(), 6);
                PowerStatistics.Add("Variance: " + variance.ToString(CultureInfo.InvariantCulture.NumberFormat));
                // The sample variance receives the mean already rounded to 6 decimals, not the
                // exact mean.
                double samplevariance = Math.Round(power.SampleVariance(avg, 0, power.Count), 6);
                PowerStatistics.Add("Sample Variance: " + samplevariance.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double sd = Math.Round(power.StandardDeviation(), 6);
                PowerStatistics.Add("Standard Deviation: " + sd.ToString(CultureInfo.InvariantCulture.NumberFormat));
                PowerStatistics.Add("######################################");
                //write power stats in a file
                rwtf.writeFileFromList(PowerStatistics, Filename.Remove(Filename.Length - 7) + "_powerStats_" + units + ".txt");
                //Write some stats in console
                Console.WriteLine(label[i] + " in " + units + " (also in stats file)");
                Console.WriteLine("Max: {0}, Min: {1}, Mean: {2}, Variance: {3}, SD: {4}, SampleVariance: {5}", max, min, avg, variance, sd, samplevariance);
                Console.WriteLine("########################################");
            }
        }

        /// <summary>Thermal Statistics</summary>
        /// <param name="totaltemperature">The temperature values per island.</param>
        /// <param name="Filename">The filename.</param>
        /// <param name="label"> The label</param>
        /// <param name="units">The units.</param>
        public void ThermalStats(List<List<double>> totaltemperature, string Filename, string[] label, string units)
        {
            //Compute and write some stats
            ThermalStatistics = new List<string>();
            // Same computation and file layout as PowerStats, written to a "_thermalStats_" file
            // and to ThermalStatistics.
            ReadWriteTextFile rwtf = new ReadWriteTextFile();
            for (int i = 0; i < totaltemperature.Count; ++i)
            {
                List<double> thermal = totaltemperature[i];
                ThermalStatistics.Add(label[i] + " in " + units);
                double max = Math.Round(thermal.Max(), 6);
                ThermalStatistics.Add("Max: " + max.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double min = Math.Round(thermal.Min(), 6);
                ThermalStatistics.Add("Min: " + min.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double avg = Math.Round(thermal.Mean(), 6);
                ThermalStatistics.Add("Mean: " + avg.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double variance = Math.Round(thermal.Variance(), 6);
                ThermalStatistics.Add("Variance: " + variance.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double samplevariance = Math.Round(thermal.SampleVariance(avg, 0, thermal.Count), 6);
                ThermalStatistics.Add("Sample Variance: " + samplevariance.ToString(CultureInfo.InvariantCulture.NumberFormat));
                double sd = Math.Round(thermal.StandardDeviation(), 6);
                ThermalStatistics.Add("Standard Deviation: " + sd.ToString(CultureInfo.InvariantCulture.NumberFormat));
                ThermalStatistics.Add("######################################");
                //write Thermal stats in a file
                rwtf.writeFileFromList(ThermalStatistics, Filename.Remove(Filename.Length - 7) + "_thermalStats_" + units + ".txt");
                //Write some stats in console
                Console.WriteLine(label[i] + " in " + units + " (also in stats file)");
                Console.WriteLine("Max: {0}, Min: {1}, Mean: {2}, Variance: {3}, SD: {4}, SampleVariance: {5}", max, min, avg, variance, sd, samplevariance);
                Console.WriteLine("########################################");
            }
        }

        /// <summary>
        /// Builds the subtitle text for a clicked time by linear interpolation between profile
        /// samples wholeno and wholeno+1. Which branch runs depends on which of totalpower and
        /// totaltemperature hold data.
        /// </summary>
        private string Calculate2DSchedulePowerTemperature(double y)
        {
            double time = 0;
            string temperature_on_time = "";
            try
            {
                time = y;
                // This message can be replaced below when the first rectangle's layer is also 0.
                // When layer is not 0, the method returns either this message or an empty string.
                if (this.solution[0].island == 0)
                { temperature_on_time = "Load data for 2D SoC"; }
                if (this.solution[0].layer == 0) //Combinational Power 2D SoC
                {
                    double rem = 0;
                    int wholeno = 0;
                    // With a zero period, wholeno stays 0 and the fraction falls back to the
                    // fractional part of y.
                    if (timescale.period != 0) wholeno = (int)Math.Truncate(y / timescale.period);
                    else { Console.WriteLine("Please fix your timescale file"); }
                    // The fraction is the position between samples wholeno and wholeno + 1.
                    // Example: y = 22.5 with period 10 gives wholeno 2 and fracpart 0.25, so the
                    // value is 0.75*p[2] + 0.25*p[3].
                    double fracpart = timescale.period != 0 ? y / timescale.period - wholeno : y - Math.Truncate(y);
                    // Power only: a time at or beyond the second-to-last sample uses the last
                    // sample unchanged. For example, with 5 samples and wholeno 4, p[4] is used.
                    // The subtitle lists each island and then the sum over islands.
                    if ((totalpower.Count != 0) && (totaltemperature.Count == 0))
                    {
                        string title = "(Time, "; string values = "(" + string.Format("{0:0.###}", time) + BaseUnits[4] + ", "; string total_title = "(Time, Total Power) = "; string t_values;
                        double[] total_p = new double[totalpower.Count];
                        for (int v = 0; v < totalpower.Count; v++)
                        {
                            if (wholeno >= totalpower[v].Count - 1) total_p[v] = (1 - rem) * totalpower[v][totalpower[v].Count - 1];
                            else total_p[v] = (1 - rem) * ((1 - fracpart) * totalpower[v][wholeno] + fracpart * totalpower[v][wholeno + 1]);
                            if (v == 0) { title += "(I" + (v + 1) + "_Power, "; values += "(" + string.Format("{0:0.00#}", total_p[v]) + BaseUnits[5] + ", "; }
                            else if (v == totalpower.Count - 1) { title += "I" + (v + 1) + "_Power)) = "; values += string.Format("{0:0.00#}", total_p[v]) + BaseUnits[5] + "))"; }
                            else { title += "I" + (v + 1) + "_Power, "; values += string.Format("{0:0.00#}", total_p[v]) + BaseUnits[5] + ", "; }
                        }
                        t_values = "(" + string.Format("{0:0.###}", time) + BaseUnits[4] + ", " + string.Format("{0:0.00#}", total_p.Sum()) + BaseUnits[5] + ")";
                        temperature_on_time = title + values + " / " + total_title + t_values;
                    }
                    else if ((totalpower.Count == 0) && (totaltemperature.Count != 0))
                    {
                        // Thermal only: there is no end clamp here, so a time past the last sample
                        // raises an index exception, which the catch turns into the "click on an
                        // adjusted area" text. The total shown is the hottest island, taken as the
                        // max of total_t.
                        string title = "(Time, "; string values = "(" + string.Format("{0:0.0#}", time) + BaseUnits[4] + ", "; string total_title = "(Time, Hotspot) = "; string t_values;
                        double[] total_t = new double[totaltemperature.Count];
                        for (int v = 0; v < totaltemperature.Count; v++)
                        {
                            total_t[v] = (1 - rem) * ((1 - fracpart) * totaltemperature[v][wholeno] + fracpart * totaltemperature[v][wholeno + 1]);
                            if (v == 0) { title += "(I" + (v + 1) + "_hotspot, "; values += "(" + string.Format("{0:0.0#}", total_t[v]) + "C, "; }
                            else if (v == totaltemperature.Count - 1) { title += "I" + (v + 1) + "_hotspot)) = "; values += string.Format("{0:0.0#}", total_t[v]) + "C))"; }
                            else { title += "I" + (v + 1) + "_hotspot, "; values += string.Format("{0:0.0#}", total_t[v]) + "C, "; }
                        }
                        t_values = "(" + string.Format("{0:0.###}", time) + BaseUnits[4] + ", " + string.Format("{0:0.00#}", total_t.Max()) + "C)";
                        temperature_on_time = title + values + " / " + total_title + t_values;
                    }
                    else if ((totalpower.Count == 0) && (totaltemperature.Count == 0))
                    {
                        // With no profile data, only the clicked time is reported.
                        temperature_on_time = "(Time) = (" + string.Format("{0:0.###}", time) + BaseUnits[4] + ")";
                    }
                    else
                    {
                        // Both profiles: one loop over the temperature islands interpolates power
                        // and temperature at the same index v and prints each pair as
                        // (temperature, power).
                        string title = "(Time, "; string values = "(" + string.Format("{0:0.###}", time) + BaseUnits[4] + ", ";
                        double[] total_p = new double[totalpower.Count];
                        double[] total_t = new double[totaltemperature.Count];
                        for (int v = 0; v < totaltemperature.Count; v++)
                        {
                            total_p[v] = (1 - rem) * ((1 - fracpart) * totalpower[v][wholeno] + fracpart * totalpower[v][wholeno + 1]);
                            total_t[v] = (1 - rem) * ((1 - fracpart) * totaltemperature[v][wholeno] + fracpart * totaltemperature[v][wholeno + 1]);
                            if (v == 0) { title += "((I" + (v + 1) + "_power, I" + (v + 1) + "_temp), "; values += "((" + string.Format("{0:0.###}", total_t[v]) + "C, " + string.Format("{0:0.###}", total_p[v])  + BaseUnits[5] + "), "; }
                            else if (v == totaltemperature.Count - 1) { title += "(I" + (v + 1) + "_power, I" + (v + 1) + "_temp))"; values += "(" + string.Format("{0:0.###}", total_t[v]) + "C, " + string.Format("{0:0.###}", total_p[v])  + BaseUnits[5] + "))"; }
                            else { title += "(I" + (v + 1) + "_power, I" + (v + 1) + "_temp), "; values += "(" + string.Format("{0:0.###}", total_t[v]) + "C, " + string.Format("{0:0.###}", total_p[v])  + BaseUnits[5] + "), "; }
                        }
                        temperature_on_time = title + values;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as an out-of-range sample index, is written to the console
                // and replaced by a hint to click elsewhere.
                Console.WriteLine(e.Message);
                temperature_on_time = "click on an adjusted area";
            }
            return temperature_on_time;
        }

        /// <summary>
        /// A one-way WPF value converter that gives the Frequency of the testItem under the
        /// tracker, or null when the value is not a TrackerHitResult. ConvertBack is not supported.
        /// </summary>
        public class TrackerHitResultConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var t = value as TrackerHitResult;
                return t != null ? (object)(t.Item as testItem).Frequency : null;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Pairs a schedule rectangle with a frequency value. TrackerHitResultConverter reads
        /// Frequency from the tracker's item.
        /// </summary>
        public class testItem
        {
            public cRectangle test { get; set; }
            public double Frequency { get; set; }
        }
    }
}
