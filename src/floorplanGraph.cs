/*
 * Draws a 2D SoC floorplan as an OxyPlot model and colours its cores by voltage island, by power
 * or temperature at a chosen time step, or by steady-state temperature.
 * SoC2DreadFloorplanFromFiles sets SoCName and fills benchsolution with core rectangles. One of
 * the FromItems methods then finds the sibling .soc and trace files by swapping the four-character
 * extension, asking through a dialog when a file is missing, and builds axes, a colour axis,
 * outline annotations and rectangle series. Later Update calls reuse the measurements, pm, tm and
 * scale factors left by the last FromItems call. ClearModel resets this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Annotations;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using TDMSLibrary2DSoC;


using System.Windows.Controls;


namespace _2DTDMScheduler
{
    /// <summary>
    /// One instance keeps a single PlotModel for all views. Each FromItems call edits Axes[0] and
    /// Axes[1] in place and appends a colour axis after them.
    /// </summary>
    public class floorplanGraph
    {
        /// <summary>
        /// Backing field for floorplanModel. Every view is drawn into this one object, which the
        /// getter returns.
        /// </summary>
        private PlotModel model;
        /// <summary>
        /// Steady-state temperatures. In core mode the keys are core names; in grid mode they are
        /// cell indices written as "0", "1", … MeasurementsFromSoCSteadyFile creates a new
        /// dictionary on each call.
        /// </summary>
        public Dictionary<string, float> CoreTempByName;

        public PlotModel floorplanModel
        {
            get { return model; }
            set { model = value; }
        }
        /// <summary>
        /// Entries are read by position: index 1 is the side-length unit, 5 the power unit and 6
        /// the area unit. A replacement array must keep that order, and each of those entries must
        /// be a key of mu.unitsByAbrev.
        /// </summary>
        public string[] BaseUnits
        {
            get { return baseunits; }
            set { baseunits = value; }
        }

        /// <summary>
        /// The title size set here lasts only until a FromItems call sets it to 16.
        /// </summary>
        public floorplanGraph()
        {
            floorplanModel = new PlotModel();
            floorplanModel.TitleFontSize = 11;
            SetUpModel();
        }
        /// <summary>
        /// Adds the bottom axis first and the left axis second, so Axes[0] is width and Axes[1] is
        /// height. Every FromItems method relies on that order, and ClearModel calls this again
        /// after removing all axes.
        /// </summary>
        private void SetUpModel()
        {
            
            var Xaxis = new LinearAxis()
            {
                Position = AxisPosition.Bottom,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IntervalLength = 80,
                Title = "Width"
            };
            floorplanModel.Axes.Add(Xaxis);
            var Yaxis = new LinearAxis()
            {
                Position = AxisPosition.Left,
                StartPosition = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                Title = "Height"
            };
            floorplanModel.Axes.Add(Yaxis);
        }

        /// <summary>
        /// Path of the .flp file. The .soc, .ptrace, .ttrace and .fsteady paths come from removing
        /// its last four characters and appending another extension.
        /// </summary>
        public string SoCName = "";
        /// <summary>
        /// Read from the SoC file by getTimeScale and passed to the power and thermal trace
        /// checkers.
        /// </summary>
        public TimeScale powerperiod = new TimeScale();
        /// <summary>
        /// Rebuilt by every FromItems call: the corebox line first, then the area line.
        /// </summary>
        public List<string> areainfo = new List<string>();
        /// <summary>
        /// Each of these three flags is set to true only when its trace file passes the syntax
        /// check. The matching FromItems method draws only when its flag is true.
        /// </summary>
        public bool includePower = false;
        public bool includeThermal = false;
        public bool includeSteadyThermal = false;
        /// <summary>
        /// Core rectangles filled by checkFLPSyntax. The FromItems methods sort the list in place
        /// by x and then by y, so it ends up in ascending y order.
        /// </summary>
        public List<cRectangle> benchsolution = new List<cRectangle>();
        /// <summary>
        /// One entry per core from IP2DSoCData, grouped by DetectorId into rectangle series. The
        /// Init and Update methods read the list set by the last FromItems call.
        /// </summary>
        private List<cMeasurement> measurements = new List<cMeasurement>();
        /// <summary>
        /// Per-core power series filled by checkPtraceSyntaxFP. Cores look up their entry by
        /// coreId, as in UpdateCorePower.
        /// </summary>
        public List<pMeasurementSet> pm = new List<pMeasurementSet>();
        /// <summary>
        /// Per-core temperature series filled by checkTtraceSyntaxFP and matched to cores the same
        /// way as pm.
        /// </summary>
        public List<tMeasurementSet> tm = new List<tMeasurementSet>();
        SyntaxChecker sycheckgraphs = new SyntaxChecker();
        GetMetricUnit mu = new GetMetricUnit();
        private string[] baseunits = {
            "nm", //Names
            "um", //SideLenght
            "V", //Voltage
            "MHz", //Frequency
            "us", //Time
            "uW", //Power
            "um^2" // area
        };
        /// <summary>
        /// Each factor is 1 divided by the unit's c value; for example, c = 0.001 gives 1000. Each
        /// FromItems call recomputes the factors it uses, and the Init and Update methods use
        /// whatever values are current.
        /// </summary>
        float areafactor = 1;
        float sidefactor = 1;
        float powerfactor = 1;


        /// <summary>
        /// Resets the model so a failed or new load starts from an empty chart.
        /// </summary>
        public void ClearModel() {
            floorplanModel.Series.Clear();
            floorplanModel.Annotations.Clear();
            // Removing all axes drops any colour axis a FromItems call appended. SetUpModel below
            // restores only the width and height axes.
            floorplanModel.Axes.Clear();
            floorplanModel.Title = "";
            benchsolution.Clear();
            measurements.Clear();
            pm.Clear();
            areainfo.Clear();
            SoCName = "";
            includePower = false;
            includeThermal = false;
            SetUpModel();
            // Passing true makes OxyPlot refresh its data before redrawing, so the view shows the
            // emptied model.
            floorplanModel.InvalidatePlot(true);
            powerperiod = new TimeScale();
        }


		/// <summary>
		/// Returns true only when a file name was obtained and checkFLPSyntax answered "OK". A
		/// non-empty argument is used as the path directly; an empty one opens a file dialog.
		/// </summary>
		public Boolean SoC2DreadFloorplanFromFiles(string flpFile)
		{
            // Nullable because ShowDialog returns bool?.
            Boolean? result = false;

            if (flpFile.Length != 0)
            {
                // open file from menu command
                SoCName = flpFile;
                result = true;
            }
            else
            {
                // Get name from "Open file..."
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "2D SoC Floorplan File|*.flp";
                // More than one file can be selected, but only FileName, the first selection, is
                // used.
                dlg.Multiselect = true;

                result = dlg.ShowDialog();

                if (result == true)
                {
                    SoCName = dlg.FileName;
                }
            }

            if (result == true)
            {
                try
                {
                    // The checker adds the parsed rectangles to benchsolution. Its answer puts the
                    // status in element 0 and the message shown on failure in element 1.
                    string[] check = sycheckgraphs.checkFLPSyntax(SoCName, benchsolution);
                    if (check[0] != "OK")
                    {
                        result = false;
                        MessageBox.Show(check[1], "Syntax Error");
                    }
                } catch (IOException ex)
                {
                    result = false;
                    MessageBox.Show(ex.Message, "Syntax Error");
                }

            }
            else
            {
                // When no file was chosen, the previous floorplan is discarded and replaced by an
                // empty list.
                benchsolution = new List<cRectangle>();
            }

            return (bool)result;
        }

        // generate an array which stores the number of component in a voltage island
        public string[] getislandspercore(string SoCfile) {
            string[] result = new string[1];

            string[] socLines = File.ReadAllLines(SoCfile);

            for (int i = 0; i < socLines.Length; i++) {
                string[] candidate = socLines[i].Split(':');
                if (candidate[0] == "ISLAND_ASSIGN") {
                    string[] cut1 = socLines[i].Split('[');
                    string[] cut2 = cut1[1].Split(']');
                    string noTabCut2 = cut2[0].Trim().Replace("\t", " ");
                    string[] splitCut2 = noTabCut2.Split(' ');
                    // Sized to half the token count, which fits a list of alternating core tags
                    // and island values. The kept tokens must not outnumber this size.
                    result = new string[splitCut2.Length / 2];
                    int j = 0;
                    for (int x = 0; x < splitCut2.Length; x++) {
                        if (!splitCut2[x].Contains("(C") && splitCut2[x] != "") {
                            result[j] = splitCut2[x];
                            j++;
                        }
                    }
                }
            }

            return result;
        }


        //Gets areainfo ready and generates model 
        public PlotModel FromItems()
        {
            double WIDTH = 0;
            double HEIGHT = 0;
            double maxw = 0;
            double maxh = 0;

            areainfo = new List<string>();
            string[] SoCinfo = null;

            // create side dimension conversion factor

            sidefactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[1]].c);
            areafactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[6]].c);



            // Requires SoCName to end in a four-character extension such as ".flp"; a shorter
            // string makes Remove throw.
            string SoCfileinput = SoCName.Remove(SoCName.Length - 4) + ".soc";

            // When no .soc sits beside the floorplan, the user is asked for one. Cancelling leaves
            // an empty path.
            if (!File.Exists(SoCfileinput)) {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SoC description File|*.soc";
                dlg.Title = "Include the .soc file of this design";
                dlg.Multiselect = false;

                Boolean? result2 = dlg.ShowDialog();

                if (result2 == true)
                    SoCfileinput = dlg.FileName;
                else SoCfileinput = "";
            }

            // SoCinfo stays null when no .soc was chosen, and it is passed on as null.
            if (SoCfileinput.Length > 0)
                SoCinfo = getislandspercore(SoCfileinput);

            // The rightmost core edge gives the chart width. For example, x = 900 and width = 100
            // in the file unit with sidefactor 1 give maxw = 1000 and an axis of 1100 after the
            // 10% margin. The list must not be empty.
            benchsolution.Sort((p1, p2) =>
            p1.p.x.CompareTo(p2.p.x));
            maxw = benchsolution.Max(c => c.p.x + c.width) * sidefactor;
            WIDTH = maxw + 0.1 * maxw;

            // Max does not depend on list order. The sort leaves benchsolution in ascending y
            // order for the steps that follow.
            benchsolution.Sort((p1, p2) =>
            p1.p.y.CompareTo(p2.p.y)); //ordering by y (earliest is the firts on the arr)

            maxh = benchsolution.Max(c => c.p.y + c.height) * sidefactor;
            // The same 10% margin applied to the height; for example, maxh 800 gives an axis of
            // 880.
            HEIGHT = maxh + 0.1 * maxh;

            //Adding Corebox areainfo

            areainfo.Add("Corebox(" + baseunits[1] + ") = (" + string.Format("{0:0.00}, ", 0)
                                                               + string.Format("{0:0.00}, ", 0)
                                                               + string.Format("{0:0.00}, ", maxw)
                                                               + string.Format("{0:0.00}", maxh) + ")");

            //Adding Full area areainfo
            double chipArea = benchsolution.Max(c => c.p.x + c.width) * benchsolution.Max(c => c.p.y + c.height) * areafactor;
            // The area is the chip width times its height (the rightmost and the topmost core
            // edges), times areafactor. With 1000 × 800 and a factor of 1, it reads
            // "Area = 800000.00um^2".
            areainfo.Add("Area = " + string.Format("{0:0.00}", chipArea) + mu.unitsByAbrev[baseunits[6]].abbrev);
			

            // Only the floorplan file name, without folder or extension, appears in the title.
            floorplanModel.Title = "Floorplan of " + Path.GetFileNameWithoutExtension(SoCName) + " SoC";
            floorplanModel.TitleFontSize = 16;
            floorplanModel.TitleColor = OxyColors.DarkSlateGray;




            // Both axes start at the origin and end at the 110% extents, so the corebox outline
            // sits inside the plot with room to spare.
            floorplanModel.Axes[0].Minimum = 0;
            floorplanModel.Axes[0].Maximum = WIDTH;
            floorplanModel.Axes[0].Title = "Width (" + baseunits[1] + ")";
            floorplanModel.Axes[1].Minimum = 0;
            floorplanModel.Axes[1].Maximum = HEIGHT;
            floorplanModel.Axes[1].Title = "Height (" + baseunits[1] + ")";




            // Maps each rectangle's value, here its island id, to a palette colour.
            // MinimumMajorStep 1 keeps the legend on whole island numbers.
            var floorplanIslands = new LinearColorAxis
            {
                Position = AxisPosition.Right,
                Palette = sycheckgraphs.MyOxyPalette(), //just a series of colors for each core
                MinimumMajorStep = 1,
                Title = "Voltage Island",
            };
            floorplanModel.Axes.Add(floorplanIslands);


            // Outline of the whole corebox from the origin to (maxw, maxh), already in scaled
            // units.
            floorplanModel.Annotations.Add(new RectangleAnnotation
            {
                MinimumY = 0,
                MaximumY = maxh,
                MinimumX = 0,
                MaximumX = maxw,
                FontWeight = 700,
                Fill = OxyColors.Transparent,
                TextColor = OxyColors.DarkSlateGray,
                FontSize = 12,
            });

            
            // Pairs each core with an island id, carried as DetectorId, taken from the .soc data.
            measurements = IP2DSoCData.GetCoreDataAndIsland(benchsolution, SoCinfo);

            // One group per island id, so each island becomes its own series.
            var dataPerDetector = measurements
                .GroupBy(m => m.DetectorId)
                .ToList();
            
            foreach (var detectorData in dataPerDetector)
            {
                // With OxyPlot's RectangleSeries tracker arguments, this shows the y-axis title
                // and y value, then the colour-axis title and the island number without decimals.
                var series = new RectangleSeries { CanTrackerInterpolatePoints = false, TrackerFormatString = "{3}: {4:0.0}\n{5}: {6:0}" };

                // Each core becomes a rectangle in scaled units whose value is its island id, so
                // the colour axis paints it with that island's colour.
                detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.core.p.x * sidefactor, (d.core.p.x + d.core.width) * sidefactor, d.core.p.y * sidefactor, (d.core.p.y + d.core.height) * sidefactor, d.DetectorId)));
                // The label colour contrasts with the island's fill. The palette index is
                // round(100 / max(1, groups - 1)) × id; for example, with 5 groups the step is
                // round(100 / 4) = 25, so island 2 gets index 50. The Max keeps a single group
                // from dividing by zero.
                detectorData.ToList().ForEach(d => floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = d.core.p.y * sidefactor,
                    MaximumY = (d.core.p.y + d.core.height) * sidefactor,
                    MinimumX = d.core.p.x * sidefactor,
                    MaximumX = (d.core.p.x + d.core.width) * sidefactor,
                    Fill = OxyColors.Transparent,
                    Text = d.core.core,
                    TextColor = sycheckgraphs.IdealTextColor(floorplanIslands.GetColor((int)Math.Round(100.0 / Math.Max(1, dataPerDetector.Count - 1)) * d.DetectorId)),
                    FontSize = 10,
                    Stroke = OxyColors.AntiqueWhite,
                    StrokeThickness = 1,
                }));

                // The series is added after its labels, one series per island group.
                floorplanModel.Series.Add(series);
            }


            return floorplanModel;
		} // FromItems

        //Gets areainfo ready and generates model 
        public PlotModel FromItemsPower()
        {
            double WIDTH = 0;
            double HEIGHT = 0;
            double maxw = 0;
            double maxh = 0;


            areainfo = new List<string>();

            // create side dimension conversion factor

            sidefactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[1]].c);
            // Converts trace power values into baseunits[5] for the colour range and the rectangle
            // values.
            powerfactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[5]].c);
            areafactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[6]].c);


            string SoCfileinput = SoCName.Remove(SoCName.Length - 4) + ".soc";

            if (!File.Exists(SoCfileinput))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SoC description File|*.soc";
                dlg.Title = "Include the .soc file of this design";
                dlg.Multiselect = false;

                Boolean? result2 = dlg.ShowDialog();

                if (result2 == true)
                    SoCfileinput = dlg.FileName;
                else SoCfileinput = "";
            }


            // Must run before the includePower test below, because it is what sets that flag and
            // fills pm.
            MeasurementsFromSoCPtraceFile();

            if (SoCfileinput != "" && includePower)
            {
                double minval = 1e14;
                double maxval = 0;
                // Scans every sample of every core. For example, samples 45, 120 and 300 give
                // minval 45 and maxval 300.
                foreach (pMeasurementSet p in pm) {
                    for (int i = 0; i < p.powerSerie.Count; i++)
                    {
                        if (minval > p.powerSerie[i].y) minval = p.powerSerie[i].y;
                        if (maxval < p.powerSerie[i].y) maxval = p.powerSerie[i].y;
                    }
                }

                benchsolution.Sort((p1, p2) =>
                p1.p.x.CompareTo(p2.p.x));
                maxw = benchsolution.Max(c => c.p.x + c.width) * sidefactor;
                WIDTH = maxw + 0.1 * maxw;

                benchsolution.Sort((p1, p2) =>
                p1.p.y.CompareTo(p2.p.y)); //ordering by y (earliest is the firts on the arr)

                maxh = benchsolution.Max(c => c.p.y + c.height) * sidefactor;
                HEIGHT = maxh + 0.1 * maxh;

                //Adding Corebox areainfo

                areainfo.Add("Corebox(" + baseunits[1] + ") = (" + string.Format("{0:0.00}, ", 0)
                                                                   + string.Format("{0:0.00}, ", 0)
                                                                   + string.Format("{0:0.00}, ", maxw)
                                                                   + string.Format("{0:0.00}", maxh) + ")");

                //Adding Full area areainfo
                double chipArea = benchsolution.Max(c => c.p.x + c.width) * benchsolution.Max(c => c.p.y + c.height) * areafactor;
                areainfo.Add("Area = " + string.Format("{0:0.00}", chipArea) + mu.unitsByAbrev[baseunits[6]].abbrev);

                floorplanModel.Title = "Power Profile of Test Schedule depicted on Floorplan of " + Path.GetFileNameWithoutExtension(SoCName) + " SoC";
                floorplanModel.TitleFontSize = 16;
                floorplanModel.TitleColor = OxyColors.DarkSlateGray;

                floorplanModel.Axes[0].Minimum = 0;
                floorplanModel.Axes[0].Maximum = WIDTH;
                floorplanModel.Axes[0].Title = "Width (" + baseunits[1] + ")";
                floorplanModel.Axes[1].Minimum = 0;
                floorplanModel.Axes[1].Maximum = HEIGHT;
                floorplanModel.Axes[1].Title = "Height (" + baseunits[1] + ")";

                // The colour range is the scanned range times powerfactor, in the same unit as the
                // rectangle values. The tiny MinimumMajorStep lets OxyPlot place fractional ticks.
                floorplanModel.Axes.Add(new LinearColorAxis
                {

                    Position = AxisPosition.Right,
                    Palette = sycheckgraphs.MyOxyPalette(),
                    MinimumMajorStep = 0.000001,
                    Title = "Core Power Consumption in " + baseunits[5],
                    Minimum = minval * powerfactor,
                    Maximum = maxval * powerfactor
                });


                floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = 0,
                    MaximumY = maxh,
                    MinimumX = 0,
                    MaximumX = maxw,
                    FontWeight = 700,
                    Fill = OxyColors.Transparent,
                    TextColor = OxyColors.DarkSlateGray,
                    FontSize = 12,
                });

                // Core data without island info. Here DetectorId serves to match each core with
                // its "C<n>" entry in pm.
                measurements = IP2DSoCData.GetCoreData(benchsolution);

                // Colours the cores by sample 0. Later time steps go through UpdateCorePower.
                return InitCorePower();
            }
            else {
                // Cancelling the .soc dialog or a failed power trace leaves an empty chart instead
                // of a partial one.
                ClearModel();
                return floorplanModel;
            }
        } // FromItemsPower

        //Gets areainfo ready and generates model 
        public PlotModel FromItemsThermal()
        {
            double WIDTH = 0;
            double HEIGHT = 0;
            double maxw = 0;
            double maxh = 0;


            areainfo = new List<string>();

            // create side dimension conversion factor

            sidefactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[1]].c);
            areafactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[6]].c);

            string SoCfileinput = SoCName.Remove(SoCName.Length - 4) + ".soc";

            if (!File.Exists(SoCfileinput))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SoC description File|*.soc";
                dlg.Title = "Include the .soc file of this design";
                dlg.Multiselect = false;

                Boolean? result2 = dlg.ShowDialog();

                if (result2 == true)
                    SoCfileinput = dlg.FileName;
                else SoCfileinput = "";
            }


            // Sets includeThermal and fills tm, so it must run before the test below.
            MeasurementsFromSoCTtraceFile();

            if (SoCfileinput != "" && includeThermal)
            {
                double minval = 1e14;
                double maxval = -50;
                // For example, temperatures of 41.5, 58.0 and 63.2 give a colour axis from 41.5 to
                // 63.2.
                foreach (tMeasurementSet t in tm) {
                    for (int i = 0; i < t.thermalSerie.Count; i++)
                    {
                        if (minval > t.thermalSerie[i].y) minval = t.thermalSerie[i].y;
                        if (maxval < t.thermalSerie[i].y) maxval = t.thermalSerie[i].y;
                    }
                }

                benchsolution.Sort((p1, p2) =>
                p1.p.x.CompareTo(p2.p.x));
                maxw = benchsolution.Max(c => c.p.x + c.width) * sidefactor;
                WIDTH = maxw + 0.1 * maxw;

                benchsolution.Sort((p1, p2) =>
                p1.p.y.CompareTo(p2.p.y)); //ordering by y (earliest is the firts on the arr)

                maxh = benchsolution.Max(c => c.p.y + c.height) * sidefactor;
                HEIGHT = maxh + 0.1 * maxh;

                //Adding Corebox areainfo

                areainfo.Add("Corebox(" + baseunits[1] + ") = (" + string.Format("{0:0.00}, ", 0)
                                                                   + string.Format("{0:0.00}, ", 0)
                                                                   + string.Format("{0:0.00}, ", maxw)
                                                                   + string.Format("{0:0.00}", maxh) + ")");

                //Adding Full area areainfo
                double chipArea = benchsolution.Max(c => c.p.x + c.width) * benchsolution.Max(c => c.p.y + c.height) * areafactor;
                areainfo.Add("Area = " + string.Format("{0:0.00}", chipArea) + mu.unitsByAbrev[baseunits[6]].abbrev);

                floorplanModel.Title = "Thermal Profile of Test Schedule depicted on Floorplan of " + Path.GetFileNameWithoutExtension(SoCName) + " SoC";
                floorplanModel.TitleFontSize = 16;
                floorplanModel.TitleColor = OxyColors.DarkSlateGray;

                floorplanModel.Axes[0].Minimum = 0;
                floorplanModel.Axes[0].Maximum = WIDTH;
                floorplanModel.Axes[0].Title = "Width (" + baseunits[1] + ")";
                floorplanModel.Axes[1].Minimum = 0;
                floorplanModel.Axes[1].Maximum = HEIGHT;
                floorplanModel.Axes[1].Title = "Height (" + baseunits[1] + ")";

                floorplanModel.Axes.Add(new LinearColorAxis
                {

                    Position = AxisPosition.Right,
                    Palette = sycheckgraphs.MyOxyPalette(),
                    MinimumMajorStep = 0.000001,
                    Title = "Core Temperature in Celsius",
                    Minimum = minval,
                    Maximum = maxval
                });


                floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = 0,
                    MaximumY = maxh,
                    MinimumX = 0,
                    MaximumX = maxw,
                    FontWeight = 700,
                    Fill = OxyColors.Transparent,
                    TextColor = OxyColors.DarkSlateGray,
                    FontSize = 12,
                });

                // As in the power view, DetectorId is what matches each core with its "C<n>" entry
                // in tm.
                measurements = IP2DSoCData.GetCoreData(benchsolution);

                // Colours the cores by sample 0. Later time steps go through
                // UpdateCoreTemperature.
                return InitCoreTemperature();
            }
            else {
                ClearModel();
                return floorplanModel;
            }
        } // FromItemsThermal


        //Gets areainfo ready and generates model 
        public PlotModel FromItemsSteady()
        {
            // Series are cleared at the start because this view draws without an Init call.
            floorplanModel.Series.Clear();
            double WIDTH = 0;
            double HEIGHT = 0;
            double maxw = 0;
            double maxh = 0;
            bool grid = false;
            float gridRows = 8;
            float gridColumns = 8;
            float cellWidth = 1;
            float cellHeight = 1;


            areainfo = new List<string>();
            List<cRectangle> benchsolutiongrid = new List<cRectangle>();

            // create dimension conversion factor

            sidefactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[1]].c);
            areafactor = Convert.ToSingle(1.0 / mu.unitsByAbrev[baseunits[6]].c);


            string SoCfileinput = SoCName.Remove(SoCName.Length - 4) + ".soc";

            if (!File.Exists(SoCfileinput))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SoC description File|*.soc";
                dlg.Title = "Include the .soc file of this design";
                dlg.Multiselect = false;

                Boolean? result2 = dlg.ShowDialog();

                if (result2 == true)
                    SoCfileinput = dlg.FileName;
                else SoCfileinput = "";
            }


            // The reader reports grid mode from the file name. A grid of n values is treated as
            // square; for example, 64 values give 8 × 8.
            grid = MeasurementsFromSoCSteadyFile();
            if(grid) gridColumns = gridRows = (float)Math.Sqrt(CoreTempByName.Count);

            if (SoCfileinput != "" && includeSteadyThermal)
            {
                float tmin = 1e14f;
                float tmax = -50;
                // In core mode, index i walks benchsolution, so the dictionary must not hold more
                // entries than there are cores, and every core name must be a key.
                for (int i = 0; i < CoreTempByName.Count; i++)
                {
                    string ccp = "";
                    if (grid) ccp = i.ToString();
                    else ccp = benchsolution[i].core;

                    if (tmin > CoreTempByName[ccp]) tmin = CoreTempByName[ccp];
                    if (tmax < CoreTempByName[ccp]) tmax = CoreTempByName[ccp];
                }

                benchsolution.Sort((p1, p2) =>
                p1.p.x.CompareTo(p2.p.x));
                maxw = benchsolution.Max(c => c.p.x + c.width) * sidefactor;
                WIDTH = maxw + 0.1 * maxw;

                benchsolution.Sort((p1, p2) =>
                p1.p.y.CompareTo(p2.p.y)); //ordering by y (earliest is the firts on the arr)

                maxh = benchsolution.Max(c => c.p.y + c.height) * sidefactor;
                HEIGHT = maxh + 0.1 * maxh;

                //Adding Corebox areainfo

                areainfo.Add("Corebox(" + baseunits[1] + ") = (" + string.Format("{0:0.00}, ", 0)
                                                                   + string.Format("{0:0.00}, ", 0)
                                                                   + string.Format("{0:0.00}, ", maxw)
                                                                   + string.Format("{0:0.00}", maxh) + ")");

                //Adding Full area areainfo
                double chipArea = benchsolution.Max(c => c.p.x + c.width) * benchsolution.Max(c => c.p.y + c.height) * areafactor;
                areainfo.Add("Area = " + string.Format("{0:0.00}", chipArea) + mu.unitsByAbrev[baseunits[6]].abbrev);

                if (grid)
                {
                    // Splits the scaled corebox evenly; for example, maxw 1000 with 8 columns
                    // gives cells 125 wide.
                    cellWidth = (float)maxw / gridColumns;
                    cellHeight = (float)maxh / gridRows;

                    for (int i = 0; i < CoreTempByName.Count; i++)
                    {
                        cRectangle rr = new cRectangle();
                        rr.core = i.ToString();
                        rr.p = new cPoint();
                        // The column is i mod the column count; for example, cell 9 with 8 columns
                        // is in column 1, at x = 125 when cells are 125 wide.
                        rr.p.x = (i % gridColumns) * cellWidth;
                        // Rows run from the top down. With 8 rows and maxh = 800, cell 9 has y =
                        // 800 - 100 - 1 × 100 = 600. i / gridColumns is a float division, so the
                        // Floor gives the row.
                        rr.p.y = (float)Math.Round(maxh) - (cellHeight) - ((float)Math.Floor(i / gridColumns) * cellHeight); 
                        rr.width = cellWidth;
                        rr.height = cellHeight;
                        benchsolutiongrid.Add(rr);
                    }
                }
                else benchsolutiongrid = benchsolution;

                floorplanModel.Title = "Steady Thermal Profile of Test Schedule depicted on Floorplan of " + Path.GetFileNameWithoutExtension(SoCName) + " SoC";
                floorplanModel.TitleFontSize = 16;
                floorplanModel.TitleColor = OxyColors.DarkSlateGray;

                floorplanModel.Axes[0].Minimum = 0;
                floorplanModel.Axes[0].Maximum = WIDTH;
                floorplanModel.Axes[0].Title = "Width (" + baseunits[1] + ")";
                floorplanModel.Axes[1].Minimum = 0;
                floorplanModel.Axes[1].Maximum = HEIGHT;
                floorplanModel.Axes[1].Title = "Height (" + baseunits[1] + ")";

                // The legend runs from the lowest to the highest steady temperature. Core labels
                // pick their text colour from this axis through getcolorindex.
                var floorplanTemps = new LinearColorAxis
                {
                    Position = AxisPosition.Right,
                    Palette = sycheckgraphs.MyOxyPalette(), //just a series of colors for each core
                    MinimumMajorStep = 0.000001,
                    Title = "SoC Temperature in Celsius",
                    Minimum = tmin,
                    Maximum = tmax,
                };

                floorplanModel.Axes.Add(floorplanTemps);


                floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = 0,
                    MaximumY = maxh,
                    MinimumX = 0,
                    MaximumX = maxw,
                    FontWeight = 700,
                    Fill = OxyColors.Transparent,
                    TextColor = OxyColors.DarkSlateGray,
                    FontSize = 12,
                });


                // Builds measurements from both the cores and the cells. The group whose key is -1
                // is drawn as filled rectangles, and every other group becomes outline annotations
                // only.
                measurements = IP2DSoCData.GetCoreData(benchsolution,benchsolutiongrid);
                var dataPerDetector = measurements
                .GroupBy(m => m.DetectorId)
                .ToList();


                foreach (var detectorData in dataPerDetector)
                {
                    var series = new RectangleSeries { CanTrackerInterpolatePoints = false };
                    series.TrackerFormatString = "{1}: {2:0.000}\n{3}: {4:0.000}\n{5}: {6:0.0000}Celsius";

                    if (detectorData.Key == -1)
                    {
                        // Grid cells were built from maxw and maxh and so are already scaled,
                        // while core rectangles are in file units and need sidefactor. Both take
                        // their value from CoreTempByName by name.
                        if (grid) detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.core.p.x, (d.core.p.x + d.core.width), d.core.p.y, (d.core.p.y + d.core.height), CoreTempByName[d.core.core])));
                        else detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.core.p.x * sidefactor, (d.core.p.x + d.core.width) * sidefactor, d.core.p.y * sidefactor, (d.core.p.y + d.core.height) * sidefactor, CoreTempByName[d.core.core])));

                    }
                    else
                    {
                        // In grid mode the colours under a label change from cell to cell, so the
                        // text is plain black. In core mode the text contrasts with the core's own
                        // fill colour.
                        if (grid) detectorData.ToList().ForEach(d => floorplanModel.Annotations.Add(new RectangleAnnotation
                        {
                            MinimumY = d.core.p.y * sidefactor,
                            MaximumY = (d.core.p.y + d.core.height) * sidefactor,
                            MinimumX = d.core.p.x * sidefactor,
                            MaximumX = (d.core.p.x + d.core.width) * sidefactor,
                            Text = d.core.core,
                            Fill = OxyColors.Transparent,
                            TextColor = OxyColors.Black,
                            FontSize = 10,
                            Stroke = OxyColors.DarkGray,
                            StrokeThickness = 1,
                        }));
                        else detectorData.ToList().ForEach(d => floorplanModel.Annotations.Add(new RectangleAnnotation
                        {
                            MinimumY = d.core.p.y * sidefactor,
                            MaximumY = (d.core.p.y + d.core.height) * sidefactor,
                            MinimumX = d.core.p.x * sidefactor,
                            MaximumX = (d.core.p.x + d.core.width) * sidefactor,
                            Text = d.core.core,
                            Fill = OxyColors.Transparent,
                            TextColor = sycheckgraphs.IdealTextColor(floorplanTemps.GetColor(getcolorindex(tmin, tmax, CoreTempByName[d.core.core]))),
                            FontSize = 10,
                            Stroke = OxyColors.DarkGray,
                            StrokeThickness = 1,
                        }));
                    }
                    // A series is added for every group, including groups that only produced
                    // annotations and so add an empty series.
                    floorplanModel.Series.Add(series);
                } //foreach


                return floorplanModel;
            }
            else
            {
                ClearModel();
                return floorplanModel;
            }
        } // FromItemsSteady


        /// <summary>
        /// Sets includePower and fills pm. The .ptrace file beside the floorplan is used if it
        /// exists; otherwise a dialog opens, but only when the floorplan file itself exists. The
        /// time scale is read first because the checker needs it.
        /// </summary>
        private void MeasurementsFromSoCPtraceFile()
        {
            powerperiod = sycheckgraphs.getTimeScale(SoCName);

            string ptraceFile = SoCName.Remove(SoCName.Length - 4) + ".ptrace";
            Boolean checker = false;

            if (File.Exists(SoCName) && File.Exists(ptraceFile)) checker = true;
            else if (File.Exists(SoCName))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SoC Power Profile|*.ptrace";
                dlg.Title = "Insert the power profile of the schedule of DUT " + Path.GetFileNameWithoutExtension(SoCName);

                Boolean? result = dlg.ShowDialog();

                if (result == true)
                {
                    // Only the first selected file is used.
                    ptraceFile = dlg.FileNames[0];
                    checker = true;
                }
                else {
                    includePower = false;
                    checker = false;
                }

            }

            if (checker)
            {
                try
                {
                    // pm is filled by the checker and is not cleared here; ClearModel empties it.
                    string[] checker2 = sycheckgraphs.checkPtraceSyntaxFP(ptraceFile, powerperiod, pm);
                    if (checker2[0] != "OK")
                    {
                        includePower = false;
                        MessageBox.Show(checker2[1], " Syntax Error");
                    }
                    else includePower = true;
                }
                catch (IOException ex)
                {
                    includePower = false;
                    MessageBox.Show(ex.Message, " Syntax Error");
                }
            }
            else
                includePower = false;
        }

        /// <summary>
        /// Same steps as the power reader, for the .ttrace file, tm and includeThermal.
        /// </summary>
        private void MeasurementsFromSoCTtraceFile()
        {
            powerperiod = sycheckgraphs.getTimeScale(SoCName);
            string ttraceFile = SoCName.Remove(SoCName.Length - 4) + ".ttrace";
            Boolean checker = false;

            if (File.Exists(SoCName) && File.Exists(ttraceFile)) checker = true;
            else if (File.Exists(SoCName))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SoC Thermal Profile|*.ttrace";
                dlg.Title = "Insert the thermal profile of the schedule of DUT " + Path.GetFileNameWithoutExtension(SoCName);

                Boolean? result = dlg.ShowDialog();

                if (result == true)
                {
                    // Only the first selected file is used.
                    ttraceFile = dlg.FileNames[0];
                    checker = true;
                }
                else {
                    includeThermal = false;
                    checker = false;
                }
            }

            if (checker)
            {
                try
                {
                    string[] checker2 = sycheckgraphs.checkTtraceSyntaxFP(ttraceFile, powerperiod, tm);
                    if (checker2[0] != "OK")
                    {
                        includeThermal = false;
                        MessageBox.Show(checker2[1], " Syntax Error");
                    }
                    else includeThermal = true;
                }
                catch (IOException ex)
                {
                    includeThermal = false;
                    MessageBox.Show(ex.Message, " Syntax Error");
                }
            }
            else
                includeThermal = false;
        }


        /// <summary>
        /// Fills CoreTempByName from a steady-state file and returns whether it is a grid file. The
        /// returned flag stays as found even when the check fails, so callers must also test
        /// includeSteadyThermal.
        /// </summary>
        private Boolean MeasurementsFromSoCSteadyFile()
        {
            string steadyFile = "";
            Boolean grid = false;
            string[] checker2 = {"OK"};

            CoreTempByName = new Dictionary<string, float>();

            // A .grid.fsteady file beside the floorplan is preferred over a plain .fsteady file.
            if (File.Exists(SoCName.Remove(SoCName.Length - 4) + ".grid.fsteady"))
            {
                steadyFile = SoCName.Remove(SoCName.Length - 4) + ".grid.fsteady";
                grid = true;
            }
            else steadyFile = SoCName.Remove(SoCName.Length - 4) + ".fsteady";
            Boolean checker = false;

            if (File.Exists(SoCName) && File.Exists(steadyFile)) checker = true;
            else if (File.Exists(SoCName))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SoC Thermal Profile|*.fsteady;*.grid.fsteady";
                dlg.Title = "Insert the steady thermal profile of the schedule of DUT " + Path.GetFileNameWithoutExtension(SoCName);

                Boolean? result = dlg.ShowDialog();

                if (result == true)
                {
                    steadyFile = dlg.FileNames[0];
                     // A file the user picks counts as a grid file when its path contains
                     // ".grid.fsteady".
                     if(steadyFile.Contains(".grid.fsteady")) grid = true;
                    checker = true;
                }
                else {
                    includeSteadyThermal = false;
                    checker = false;
                }

            }

            if (checker)
            {
                try
                {
                    // In core mode the checker is given the core count, so the file is checked
                    // against the number of parsed rectangles.
                    if(grid) checker2 = sycheckgraphs.checkGridSteadyTSyntax(steadyFile, CoreTempByName);
                    else checker2 = sycheckgraphs.checkSteadyTSyntax(steadyFile, benchsolution.Count, CoreTempByName);
                    if (checker2[0] != "OK")
                    {
                        includeSteadyThermal = false;
                        MessageBox.Show(checker2[1], " Syntax Error");
                    }
                    else includeSteadyThermal = true;
                }
                catch (IOException ex)
                {
                    includeSteadyThermal = false;
                    MessageBox.Show(ex.Message, " Syntax Error");
                }
            }
            else
                includeSteadyThermal = false;

            return grid;
        }

        /// <summary>
        /// Redraws the power colours for one time step, using the measurements, pm and powerfactor
        /// from the last FromItemsPower call. Series are replaced, and labels are added again on
        /// each call. timeindex must be a valid index into every matched power series.
        /// </summary>
        public PlotModel UpdateCorePower(int timeindex) {
            floorplanModel.Series.Clear();
            var dataPerDetector = measurements
                .GroupBy(m => m.DetectorId)
                .ToList();

            foreach (var detectorData in dataPerDetector) {
                var series = new RectangleSeries { CanTrackerInterpolatePoints = false, TrackerFormatString = "{5}: {6:0.000}" + baseunits[5]}; 

                // A core takes the first pm entry whose coreId starts with "_", or whose coreId is
                // "C" plus a number equal to its DetectorId; for example, id 3 matches "C3" and
                // also "C03". Every core needs a match, and every "C" id must hold an integer
                // after the "C".
                detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.core.p.x * sidefactor, (d.core.p.x + d.core.width) * sidefactor, d.core.p.y * sidefactor, (d.core.p.y + d.core.height) * sidefactor, pm.FirstOrDefault(x => (x.coreId.StartsWith("_")) || (x.coreId.StartsWith("C") && int.Parse(x.coreId.Substring(1)) == d.DetectorId)).powerSerie[timeindex].y*powerfactor)));
                detectorData.ToList().ForEach(d => floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = d.core.p.y * sidefactor,
                    MaximumY = (d.core.p.y + d.core.height) * sidefactor,
                    MinimumX = d.core.p.x * sidefactor,
                    MaximumX = (d.core.p.x + d.core.width) * sidefactor,
                    Text = d.core.core,
                    Fill = OxyColors.Transparent,
                    TextColor = OxyColors.LightGray,
                    FontSize = 10,
                    Stroke = OxyColors.AntiqueWhite,
                    StrokeThickness = 1,
                }));

                floorplanModel.Series.Add(series);
            }


            return floorplanModel;

        } //UpdateCorePower

        /// <summary>
        /// Same drawing as UpdateCorePower, fixed at sample 0. Its tracker also shows the x and y
        /// positions with the value.
        /// </summary>
        public PlotModel InitCorePower() {
            floorplanModel.Series.Clear();
            var dataPerDetector = measurements
                .GroupBy(m => m.DetectorId)
                .ToList();

            foreach (var detectorData in dataPerDetector) {
                var series = new RectangleSeries { CanTrackerInterpolatePoints = false, TrackerFormatString = "{1}: {2:0.000}\n{3}: {4:0.000}\n{5}: {6:0.0000}" + baseunits[5] };

                detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.core.p.x * sidefactor, (d.core.p.x + d.core.width) * sidefactor, d.core.p.y * sidefactor, (d.core.p.y + d.core.height) * sidefactor, pm.FirstOrDefault(x => (x.coreId.StartsWith("_")) || (x.coreId.StartsWith("C") && int.Parse(x.coreId.Substring(1)) == d.DetectorId)).powerSerie[0].y * powerfactor)));
                detectorData.ToList().ForEach(d => floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = d.core.p.y * sidefactor,
                    MaximumY = (d.core.p.y + d.core.height) * sidefactor,
                    MinimumX = d.core.p.x * sidefactor,
                    MaximumX = (d.core.p.x + d.core.width) * sidefactor,
                    Text = d.core.core,
                    Fill = OxyColors.Transparent,
                    TextColor = OxyColors.LightGray,
                    FontSize = 10,
                    Stroke = OxyColors.AntiqueWhite,
                    StrokeThickness = 1,
                }));

                floorplanModel.Series.Add(series);
            }


            return floorplanModel;

        } //InitCorePower



        /// <summary>
        /// Temperature version of UpdateCorePower. It reads tm without a unit factor and has the
        /// same matching rule and index range.
        /// </summary>
        public PlotModel UpdateCoreTemperature(int timeindex) {
            floorplanModel.Series.Clear();
            var dataPerDetector = measurements
                .GroupBy(m => m.DetectorId)
                .ToList();

            foreach (var detectorData in dataPerDetector) {
                var series = new RectangleSeries { CanTrackerInterpolatePoints = false, TrackerFormatString = "{5}: {6:0.000}Celsius" };

                detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.core.p.x * sidefactor, (d.core.p.x + d.core.width) * sidefactor, d.core.p.y * sidefactor, (d.core.p.y + d.core.height) * sidefactor, tm.FirstOrDefault(x => (x.coreId.StartsWith("_")) || (x.coreId.StartsWith("C") && int.Parse(x.coreId.Substring(1)) == d.DetectorId)).thermalSerie[timeindex].y)));
                detectorData.ToList().ForEach(d => floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = d.core.p.y * sidefactor,
                    MaximumY = (d.core.p.y + d.core.height) * sidefactor,
                    MinimumX = d.core.p.x * sidefactor,
                    MaximumX = (d.core.p.x + d.core.width) * sidefactor,
                    Text = d.core.core,
                    Fill = OxyColors.Transparent,
                    TextColor = OxyColors.LightGray,
                    FontSize = 10,
                    Stroke = OxyColors.AntiqueWhite,
                    StrokeThickness = 1,
                }));

                floorplanModel.Series.Add(series);
            }


            return floorplanModel;

        } //UpdateCoreTemperature

        /// <summary>
        /// Temperature version of InitCorePower, drawn at sample 0. FromItemsThermal calls it after
        /// setting the colour range.
        /// </summary>
        public PlotModel InitCoreTemperature() {
            floorplanModel.Series.Clear();
            var dataPerDetector = measurements
                .GroupBy(m => m.DetectorId)
                .ToList();

            foreach (var detectorData in dataPerDetector) {
                var series = new RectangleSeries { CanTrackerInterpolatePoints = false, TrackerFormatString = "{1}: {2:0.000}\n{3}: {4:0.000}\n{5}: {6:0.0000}Celsius" };

                detectorData.ToList().ForEach(d => series.Items.Add(new RectangleItem(d.core.p.x * sidefactor, (d.core.p.x + d.core.width) * sidefactor, d.core.p.y * sidefactor, (d.core.p.y + d.core.height) * sidefactor, tm.FirstOrDefault(x => (x.coreId.StartsWith("_")) || (x.coreId.StartsWith("C") && int.Parse(x.coreId.Substring(1)) == d.DetectorId)).thermalSerie[0].y)));
                detectorData.ToList().ForEach(d => floorplanModel.Annotations.Add(new RectangleAnnotation
                {
                    MinimumY = d.core.p.y * sidefactor,
                    MaximumY = (d.core.p.y + d.core.height) * sidefactor,
                    MinimumX = d.core.p.x * sidefactor,
                    MaximumX = (d.core.p.x + d.core.width) * sidefactor,
                    Text = d.core.core,
                    Fill = OxyColors.Transparent,
                    TextColor = OxyColors.LightGray,
                    FontSize = 10,
                    Stroke = OxyColors.AntiqueWhite,
                    StrokeThickness = 1,
                }));

                floorplanModel.Series.Add(series);
            }


            return floorplanModel;

        } //InitCoreTemperature

        /// <summary>
        /// Maps a temperature to a palette index in 0..L. For example, with tmin 20, tmax 70 and
        /// value 45, floor(100 × 25 / 50) = 50. When tmax equals tmin, the index is 0.
        /// </summary>
        private int getcolorindex(float tmin, float tmax, float value) {
            int L = 100; // maximum level in the color list
            // A value outside tmin to tmax gives an index below 0 or above 100; for example, 75
            // with the range 20 to 70 gives 110.
            int idx = tmax > tmin ? (int)Math.Floor(L * (value - tmin) / (double)(tmax - tmin)) : 0;
            return idx;
        }

    } //class

} //namespace
