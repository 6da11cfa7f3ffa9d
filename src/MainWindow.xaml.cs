/*
 * Runs the main window of a WPF tool that turns core data and initialization files into 2D SoC
 * designs, writes a scheduler configuration file, launches the scheduler, hotfloorplan and hotspot
 * as processes in an embedded console, and plots the resulting schedules, power and thermal traces
 * and floorplans. Menu actions arrive through ListView SelectionChanged handlers that branch on
 * the selected item's Name. Long jobs are started as console processes. Their completion is found
 * by CompositionTargetRendering, which at most once every 5 seconds compares the flag fields with
 * the console's process state and then runs the next stage, concludes the design or sends
 * notifications. Shared fields carry state between handlers: SOCName and TAMName from the
 * selections, CONFIG from storeConfigFile, hotspotSOC and scheduleSOC for the design a pending job
 * belongs to, and timeindex, barindex and playspeed for the floorplan playback driven by
 * CountTimer.
 */
using Apex.MVVM;
using ConsoleControl.WPF;
using Emailing;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using System.Xml;
using TDMSLibrary2DSoC;
using OxyPlot;
using WPFTaskbarNotifier;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Runtime.CompilerServices;

namespace _2DTDMScheduler
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Playback clock for the floorplan power and thermal sessions. Its Tick handler, set in
        /// the constructor, steps UpdateCorePower or UpdateCoreThermal depending on currentFG. The
        /// session views start it, btStart and btStopF start and stop it, and the speed buttons
        /// change its Interval through playspeed.
        /// </summary>
        private DispatcherTimer CountTimer;
        /// <summary>
        /// Built in the poll loop on each pass whose hotspot parameter check returns OK, so it
        /// reflects the current hotspot controls. It supplies the list of processes for the thermal
        /// stages and writes the total file after the last stage.
        /// </summary>
        private hotspotConf2D hotspotConf;
        /// <summary>
        /// Stopwatch reading of the last poll in CompositionTargetRendering. A pass runs only when
        /// the elapsed time exceeds this value by more than 5000 ms. ClearData resets it to 0
        /// together with stopwatch.Restart, so the gate matches the restarted clock.
        /// </summary>
        private long lastUpdateMilliSeconds;
        /// <summary>
        /// Account id of the signed-in user. The update handlers pass it to the stored procedures
        /// as the old id. Notification emails go to the backing field useremail, and the part
        /// before '@' is placed in the attachment strings.
        /// </summary>
        public string USEREMAIL { get { return (this.useremail); } set { this.useremail = value; } }
        public TDMSchedulerTaskbarNotifier TaskbarNotifier { get { return (this.taskbarNotifier); } }

        /// <summary>
        /// Popup notifier that lists NotifyObject entries. It is replaced by a new instance
        /// whenever checkNotifications is checked, and closed when that box is unchecked or the
        /// tray exit is used, so code reaches it through this field each time.
        /// </summary>
        private TDMSchedulerTaskbarNotifier taskbarNotifier;
        MainViewModel mainViewModel;

        /// <summary>
        /// Names of the views last opened in the thermal, power and schedule areas. The unit
        /// comboboxes compare these strings to redraw the same view in the new unit. currentTG and
        /// currentPG are set only after a file opened; currentSG is set before the file is read.
        /// </summary>
        private string currentTG = "";
        private string currentPG = "";
        private string currentSG = "";

        /// <summary>
        /// Test time reached by floorplan playback, shown on proBar. Each tick adds the trace
        /// period times timefactor, so it is kept in the graph's time unit. Session starts and the
        /// end of a trace reset it to 0.
        /// </summary>
        private double barindex = 0.0000;
        /// <summary>
        /// Ratio of the unitsByAbrev c values for the SoC's timescale unit and the graph's time
        /// unit. For example, c values of 1000 and 1 give 1000, so a period of 2 advances the bar
        /// by 2000.
        /// </summary>
        private float timefactor = 1.0f;
        /// <summary>
        /// Index of the next sample a playback tick draws. It grows by one per tick until it
        /// reaches the sample count, then resets to 0.
        /// </summary>
        private int timeindex = 0;

        private string currentFG = "";
        /// <summary>
        /// Seconds between playback ticks. btInc halves it and btDec multiplies it by 1.5, and each
        /// copies it into CountTimer.Interval. Session starts, the end of a trace and ClearData set
        /// the field back to 2.0.
        /// </summary>
        private double playspeed = 2.0; //seconds
        /// <summary>
        /// Full path of the config.c2d file written by storeConfigFile for the current run.
        /// StartNewProcessCommand_Executed passes it to the scheduler, so it must be set before
        /// that call.
        /// </summary>
        private string CONFIG = "";
        /// <summary>
        /// Paths of the chosen .tam file and, below, the .soc file. execute_TDM accepts them only
        /// with those extensions. Once both extension checks pass it clears both names, so a new
        /// run needs both files chosen again.
        /// </summary>
        private string TAMName = "";
        private List<string> DUTCoreFiles = new List<string>();
        private string SOCName = "";
        /// <summary>
        /// Hotspot processes for the current thermal job. Index 0 is started in the first stage,
        /// and index 1, when present, in the second. It is reset to an empty list when a run with
        /// hotspot is armed and when a stop interrupts the first two stages.
        /// </summary>
        private List<ProcessStartInfo> executeHotspot = new List<ProcessStartInfo>();

        private GetMetricUnit mu = new GetMetricUnit();
        /// <summary>
        /// Unit abbreviations in the slot order used by the graphs' BaseUnits arrays. The handlers
        /// write frequency to slot 3, time to slot 4 and power to slot 5, and LENGTH 1 and LENGTH 2
        /// units to slots 1 and 6. The session views print slot 4 after the test time, and
        /// create_configFile writes the same list to its Units line.
        /// </summary>
        private string[] baseunits = new string[] { "nm", "um", "V", "MHz", "us", "uW", "um^2" };
        /// <summary>
        /// Timescale read from the SoC by sycheck.getTimeScale when a session starts; its unit
        /// selects the numerator of timefactor. It is replaced by a fresh TimeScale when playback
        /// ends or the data is cleared.
        /// </summary>
        private TimeScale timescale = new TimeScale();

        #region State Flags

        /// <summary>
        /// Stages of the thermal job driven by the poll loop. First is set by execute_TDM and means
        /// the first hotspot process still has to start. Second means a second process is pending.
        /// Third means the last process was started and the total file must be written once it
        /// finishes. With two processes the flags go First, First+Second, Third, none; with one
        /// process they go First, Third, none.
        /// </summary>
        private bool hotspotFirstFLAG = false;
        private bool hotspotSecondFLAG = false;
        private bool hotspotThirdFLAG = false;
        /// <summary>
        /// Path of the .soc file whose floorplan or thermal job is in flight. Notification titles
        /// and folders come from it, and it is cleared when that job concludes or its check fails.
        /// </summary>
        private string hotspotSOC = "";
        /// <summary>
        /// Result of Derive2DIPSoCWFP for the design being created. Its COREMESSAGE list is checked
        /// for errors, and its StartInfo launches the floorplan process. Once that process has
        /// finished, the poll loop hands it to concludeFloorplanWFP and clears it.
        /// </summary>
        private IP2DSoC dataIPSoC = new IP2DSoC();
        /// <summary>
        /// Each check call that reports through SCResults is followed at once by a read of the
        /// matching array. ClearData replaces the whole checker, and DUT_selection resets SCResults
        /// before a new .soc check.
        /// </summary>
        private SyntaxChecker sycheck = new SyntaxChecker();
        /// <summary>
        /// Design builder shared by SoC creation, the frequency compatibility check and the config
        /// syntax check. ClearData replaces it with a new instance.
        /// </summary>
        private createSoC soc2d = new createSoC();

        /// <summary>
        /// Set when the user picks IP-core SoC creation. When the floorplan finishes, both branches
        /// of the completion code run the same steps and reset it to false.
        /// </summary>
        private bool IPCOREFLAG = false;
        /// <summary>
        /// True from the moment a design passes its checks in createSoCfromIPCores until the poll
        /// loop concludes it or a stop clears it. While it is true, a second creation is refused
        /// with a message.
        /// </summary>
        private bool floorplanFLAG = false;
        #endregion

        private string useremail = "";

        /// <summary>
        /// Sends the completion emails. Every send is wrapped in try/catch, and a failure becomes a
        /// tray notification instead.
        /// </summary>
        private EmailNotifications emailing = new EmailNotifications("TDM Scheduler Notification", "");
        /// <summary>
        /// Path of the .soc whose schedule is running. It is set together with schedulerFLAG in
        /// execute_TDM and cleared after the ready message.
        /// </summary>
        private string scheduleSOC = "";
        /// <summary>
        /// Set when the scheduler is launched. The first poll that finds no running process reports
        /// the schedule as ready and clears it.
        /// </summary>
        private bool schedulerFLAG = false;

        /// <summary>
        /// Clock for the 5-second poll gate. It is started in the constructor and restarted by
        /// ClearData.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();

        //Constructor
        public MainWindow()
        {
            // The view model becomes the DataContext before InitializeComponent, so XAML bindings
            // find it as soon as the elements exist. The Rendering handler registered next runs
            // once per rendered frame but does its work only about every 5 seconds.
            mainViewModel = new MainViewModel();
            DataContext = mainViewModel;

            //Render Event
            CompositionTarget.Rendering += CompositionTargetRendering;

            // Start rendering stopwatch
            stopwatch.Start();

            //Regiser a Highlight XML color palette
            IHighlightingDefinition customHighlighting;
                      
            // Loads the syntax highlighting definition from an embedded resource. A missing
            // resource throws, so the constructor fails before the window is built. The definition
            // is then registered for the listed design and trace extensions so the editor colours
            // those files.
            using (Stream s =
                Assembly.GetExecutingAssembly().GetManifestResourceStream(
                                                    "_2DTDMScheduler.TDMSHighlighting.xshd"))
            {
                if (s == null)
                   throw new InvalidOperationException("Could not find embedded resource");
                using (XmlReader reader = new XmlTextReader(s))
                {
                    customHighlighting = HighlightingLoader.Load(reader,
                                          HighlightingManager.Instance);
                }
            }
            // and register it in the HighlightingManager
            HighlightingManager.Instance.RegisterHighlighting("Custom Highlighting",
                                                                new string[] { ".soc", ".tam", ".init2D", ".c2d", ".cdf", ".r2d", ".cttrace", ".ttrace", ".ttotal2D", ".cptrace", ".ptrace", ".ptotal2D",".flp" },
                                                                customHighlighting);



            // The notifier is created before InitializeComponent but shown only afterward.
            // SetButtons and InitConfigurationTab below touch named controls, so they must follow
            // InitializeComponent.
            taskbarNotifier = new TDMSchedulerTaskbarNotifier();
            InitializeComponent();

            SetButtons(false);

            InitConfigurationTab();//Intializes the panel with hotspot parameters

            // The editor tab binds to the shared Workspace instance instead of the window's view
            // model.
            AvalonEditorTab.DataContext = TabViewModel.Workspace.This;

            taskbarNotifier.Show();

            // The tick handler draws one playback step for the two session views and does nothing
            // for any other currentFG value. The interval starts at playspeed, 2 seconds.
            CountTimer = new DispatcherTimer();
            CountTimer.Interval = TimeSpan.FromSeconds(playspeed);
            CountTimer.Tick += delegate (object c, EventArgs d)
            {
                if (currentFG == "floorplanPowerSession") { UpdateCorePower(); }
                if (currentFG == "floorplanThermalSession") { UpdateCoreThermal(); }
            };

            // Tool paths saved in user settings by console_Click are restored here.
            // create_configFile later copies them into the configuration file.
            process.Text = Properties.Settings.Default.schedulerpath;
            hotspot.Text = Properties.Settings.Default.hotspotpath;

            consoleControl.WriteOutput("Ready to play\n", Colors.White);
        }
        private bool reallyCloseWindow = false;
        /// <summary>
        /// Closing is cancelled unless the exit menu item has set reallyCloseWindow. In that case
        /// the window is only hidden, so the application keeps running behind the tray icon. The
        /// Hide is queued at Background priority so it runs after the Closing event returns. The
        /// exit path hides the tray icon, closes the notifier and shuts the application down.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!reallyCloseWindow)
            {
                e.Cancel = true;

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(delegate(object o)
                {
                    this.Hide();
                                       
                    return null;
                }),
                 null);
            }
            else
            { // finally exit the application
                NotifyIcon.Visibility = Visibility.Collapsed;
                if (this.taskbarNotifier != null) this.taskbarNotifier.Close();
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Completion poll for all background jobs. Rendering fires every frame, so the stopwatch
        /// gate lets a pass through only when more than 5000 ms have passed since the last one.
        /// Each pass refreshes ProcessState first. Each job block then acts only if its flag is set
        /// and ProcessState does not start with "Running". For example, a schedule is reported
        /// ready at the first pass after the scheduler exits, within roughly one 5-second gap.
        /// </summary>
        private void CompositionTargetRendering(object sender, EventArgs e)
        {
            // Check process state every 5 seconds
            if (stopwatch.ElapsedMilliseconds > lastUpdateMilliSeconds + 5000)
            {
                lastUpdateMilliSeconds = stopwatch.ElapsedMilliseconds;

                UpdateProcessState();
                
                //TDM Schedule ready
                if ((schedulerFLAG) && (!mainViewModel.ProcessState.StartsWith("Running", StringComparison.InvariantCultureIgnoreCase)))
                {
                    // The flag is cleared first so the ready message and notifications go out
                    // once. scheduleSOC is cleared only at the end because the messages use it.
                    schedulerFLAG = false;
                    consoleControl.WriteOutput("SoC TDM Schedule Ready.\n", Colors.White);

                    //--------------------notification-------------------------
                    if (checkNotifications.IsChecked == true)
                    {
                        AddNotification(Path.GetFileNameWithoutExtension(scheduleSOC), "TDM Schedule process finished.", Path.GetDirectoryName(scheduleSOC));
                    }

                    if (checkEmailNotifications.IsChecked == true)
                    {
                        // Six strings handed to SendNotificationEmail: an image path, two labels,
                        // the part of the user id before '@', and the design's name and folder. A
                        // user id without '@' is passed whole.
                        string[] attachments = new string[] { "/Resources/tdms.png", "TDM Scheduler", useremail.Split('@')[0], "TDM Scheduler", Path.GetFileNameWithoutExtension(scheduleSOC), Path.GetDirectoryName(scheduleSOC) };

                        // A failed send is caught and reported as a tray notification with the
                        // current time, so a network error does not interrupt the poll.
                        try
                        {
                            emailing.SendNotificationEmail("", "scheduler.notify@mail.example", "TDM Scheduler", this.useremail,
                                                       "", Path.GetFileNameWithoutExtension(scheduleSOC) + " schedule ready", attachments);
                        }
                        catch
                        {
                            AddNotification(Path.GetFileNameWithoutExtension(scheduleSOC), "email Failure. Check network. (" + DateTime.Now.ToString() + ")", Path.GetDirectoryName(scheduleSOC));
                        }
                    }
                    scheduleSOC = "";
                    //----------------------------------------------------------------
                }

                //Floorplan Ready
                if ((floorplanFLAG) && (!mainViewModel.ProcessState.StartsWith("Running", StringComparison.InvariantCultureIgnoreCase)))
                {
                    // Floorplan completion. The design collected in dataIPSoC is concluded and
                    // cleared, the user is told the configuration is ready, and hotspotSOC is
                    // cleared. Both branches do the same, whichever value IPCOREFLAG had.
                    floorplanFLAG = false;
                    if (IPCOREFLAG)
                    {
                        soc2d.concludeFloorplanWFP(dataIPSoC);
                        dataIPSoC.clear();
                        //---------------------
                        IPCOREFLAG = false;
                        consoleControl.WriteOutput("SoC configuration Ready\n", Colors.White);
                        //--------------------notification-------------------------
                        if (checkNotifications.IsChecked == true)
                        {
                            AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "SoC Floorplan Ready (Hotfloorplan tool).", Path.GetDirectoryName(hotspotSOC));
                        }
                        if (checkEmailNotifications.IsChecked == true)
                        {
                            string[] attachments = new string[] { "/Resources/tdms.png", "TDM Scheduler", useremail.Split('@')[0], "TDM Scheduler", Path.GetFileNameWithoutExtension(hotspotSOC), Path.GetDirectoryName(hotspotSOC) };

                            try
                            {
                                emailing.SendNotificationEmail("", "scheduler.notify@mail.example", "TDM Scheduler", this.useremail,
                                                           "", Path.GetFileNameWithoutExtension(hotspotSOC) + " SoC floorplan ready (Hotfloorplan tool).", attachments);
                            }
                            catch
                            {
                                AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "email failure. Check Network. (" + DateTime.Now.ToString() + ")", Path.GetDirectoryName(hotspotSOC));
                            }
                        }
                        hotspotSOC = "";
                        //----------------------------------------------------------------
                    }
                    else
                    {
                        soc2d.concludeFloorplanWFP(dataIPSoC);
                        dataIPSoC.clear();
                        //---------------------
                        IPCOREFLAG = false;
                        consoleControl.WriteOutput("SoC configuration Ready\n", Colors.White);
                        //--------------------notification-------------------------
                        if (checkNotifications.IsChecked == true)
                        {
                            AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "SoC Floorplan Ready (Hotfloorplan tool).", Path.GetDirectoryName(hotspotSOC));
                        }
                        if (checkEmailNotifications.IsChecked == true)
                        {
                            string[] attachments = new string[] { "/Resources/tdms.png", "TDM Scheduler", useremail.Split('@')[0], "TDM Scheduler", Path.GetFileNameWithoutExtension(hotspotSOC), Path.GetDirectoryName(hotspotSOC) };

                            try
                            {
                                emailing.SendNotificationEmail("", "scheduler.notify@mail.example", "TDM Scheduler", this.useremail,
                                                           "", Path.GetFileNameWithoutExtension(hotspotSOC) + " SoC floorplan ready (Hotfloorplan tool).", attachments);
                            }
                            catch
                            {
                                AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "email failure. Check Network. (" + DateTime.Now.ToString() + ")", Path.GetDirectoryName(hotspotSOC));
                            }
                        }
                        hotspotSOC = "";
                        //----------------------------------------------------------------
                    }

                }
                //Thermal Annotated Schedule Ready
                if (((hotspotFirstFLAG) || (hotspotThirdFLAG)) && (!mainViewModel.ProcessState.StartsWith("Running", StringComparison.InvariantCultureIgnoreCase)))
                {
                    sycheck.checkHotspotParameters(hotspotSOC, (bool)enhotspot.IsChecked, hotspot.Text, (bool)WinvsWSL.IsChecked, HinitTemp.Text, (bool)enfloor.IsChecked, (bool)enGrid.IsChecked);
                    string[] hotspotmessages = sycheck.SCResults.HOTSPOTMESSAGES;
                    if (hotspotmessages[0].Split(':')[1] == "OK")
                    {
                        hotspotConf = new hotspotConf2D(hotspotSOC, hotspot.Text, sycheck.SCResults.HOTSPOTPARAMETERS);
                        if ((hotspotmessages[1].Split(':')[0] == "Warning") && (!hotspotThirdFLAG))
                            consoleControl.WriteOutput(hotspotmessages[1].Split(':')[1] + "\n", Colors.Yellow);
                        // With WinvsWSL checked the tools start directly as Windows processes.
                        // Unchecked, they run through cmd.exe; see
                        // StartWSLHotspotProcessCommand_Executed. Both branches otherwise follow
                        // the same stages.
                        if ((bool)WinvsWSL.IsChecked)
                        {
                            // First stage: the finished scheduler's console process is stopped,
                            // the process list is built and entry 0 is started. Starting it
                            // refreshes ProcessState to "Running ...", so the checks below see a
                            // running process and wait for a later pass. With more than one entry
                            // the second stage is armed; otherwise the job goes straight to the
                            // last stage.
                            if ((hotspotFirstFLAG) && (!hotspotSecondFLAG) && (!hotspotThirdFLAG))
                            {
                                consoleControl.StopProcess();
                                executeHotspot = hotspotConf.InstantTemperatureWFP();
                                StartWINHotspotProcessCommand_Executed(executeHotspot[0]);
                                if (executeHotspot.Count > 1) { hotspotSecondFLAG = true; }
                                else { hotspotFirstFLAG = false; hotspotThirdFLAG = true; }
                               
                            }
                            // Second stage, reached on a later pass once entry 0 has exited. Entry
                            // 1 is started, and only the last-stage flag remains.
                            if ((hotspotSecondFLAG) && (!mainViewModel.ProcessState.StartsWith("Running", StringComparison.InvariantCultureIgnoreCase)))
                            {
                                consoleControl.StopProcess();
                                StartWINHotspotProcessCommand_Executed(executeHotspot[1]);
                                hotspotFirstFLAG = false; hotspotSecondFLAG = false; hotspotThirdFLAG = true;
                            }
                            //Hotfloorplan initializes the tables: Write the 3D data structure
                            if ((hotspotThirdFLAG) && (!mainViewModel.ProcessState.StartsWith("Running", StringComparison.InvariantCultureIgnoreCase)))
                            {
                                // Last stage: the last process has exited. The total file is
                                // written for the design with the initial temperature from
                                // HinitTemp, the configuration tab is reset and notifications are
                                // sent.
                                hotspotThirdFLAG = false;
                                hotspotConf.WriteSoCTtotalFile(hotspotSOC, HinitTemp.Text);
                                consoleControl.WriteOutput("Thermal Tool Finished.\n", Colors.GreenYellow);
                                InitConfigurationTab();
                                //--------------------notification-------------------------
                                if (checkNotifications.IsChecked == true)
                                {
                                    AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "Thermal Tool process finished (Hotspot tool).", Path.GetDirectoryName(hotspotSOC));
                                }
                                if (checkEmailNotifications.IsChecked == true)
                                {
                                    string[] attachments = new string[] { @"Resources/tdms.png", "TDM Scheduler", useremail.Split('@')[0], "TDM Scheduler", Path.GetFileNameWithoutExtension(hotspotSOC), Path.GetDirectoryName(hotspotSOC) };

                                    try
                                    {
                                        emailing.SendNotificationEmail("", "scheduler.notify@mail.example", "TDM Scheduler", this.useremail,
                                                                   "", Path.GetFileNameWithoutExtension(hotspotSOC) + ": Thermal Tool process finished (Hotspot tool).", attachments);
                                    }
                                    catch
                                    {
                                        AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "email failure. Check Network. (" + DateTime.Now.ToString() + ")", Path.GetDirectoryName(hotspotSOC));
                                    }
                                }
                                hotspotSOC = "";
                                //----------------------------------------------------------------                            
                            }
                        }
                        else
                        {
                            if ((hotspotFirstFLAG) && (!hotspotSecondFLAG) && (!hotspotThirdFLAG))
                            {
                                consoleControl.StopProcess();
                                executeHotspot = hotspotConf.InstantTemperatureWSL();
                                StartWSLHotspotProcessCommand_Executed(executeHotspot[0]);
                                if (executeHotspot.Count > 1) { hotspotSecondFLAG = true; }
                                else { hotspotFirstFLAG = false; hotspotThirdFLAG = true; }                                                                        
                            }
                            // Same as the Windows branch, with an extra guard that the list really
                            // holds a second entry.
                            if ((hotspotSecondFLAG) && (!mainViewModel.ProcessState.StartsWith("Running", StringComparison.InvariantCultureIgnoreCase)) && executeHotspot.Count > 1)
                            {
                                consoleControl.StopProcess();
                                StartWSLHotspotProcessCommand_Executed(executeHotspot[1]);
                                hotspotFirstFLAG = false; hotspotSecondFLAG = false; hotspotThirdFLAG = true;
                            }
                            //Hotfloorplan initializes the tables: Write the 3D data structure
                            if ((hotspotThirdFLAG) && (!mainViewModel.ProcessState.StartsWith("Running", StringComparison.InvariantCultureIgnoreCase)))
                            {
                                hotspotThirdFLAG = false;
                                hotspotConf.WriteSoCTtotalFile(hotspotSOC, HinitTemp.Text);
                                consoleControl.WriteOutput("Thermal Tool Finished.\n", Colors.GreenYellow);
                                InitConfigurationTab();
                                //--------------------notification-------------------------
                                if (checkNotifications.IsChecked == true)
                                {
                                    AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "Thermal Tool process finished (Hotspot tool).", Path.GetDirectoryName(hotspotSOC));
                                }
                                if (checkEmailNotifications.IsChecked == true)
                                {
                                    string[] attachments = new string[] { "Resources/tdms.png", "TDM Scheduler", useremail.Split('@')[0], "TDM Scheduler", Path.GetFileNameWithoutExtension(hotspotSOC), Path.GetDirectoryName(hotspotSOC) };

                                    try
                                    {
                                        emailing.SendNotificationEmail("", "scheduler.notify@mail.example", "TDM Scheduler", this.useremail,
                                                                   "", Path.GetFileNameWithoutExtension(hotspotSOC) + ": Thermal Tool process finished (Hotspot tool).", attachments);
                                    }
                                    catch
                                    {
                                        AddNotification(Path.GetFileNameWithoutExtension(hotspotSOC), "email failure. Check Network. (" + DateTime.Now.ToString() + ")", Path.GetDirectoryName(hotspotSOC));
                                    }
                                }
                                hotspotSOC = "";
                                //----------------------------------------------------------------                            
                            }
                        }
                    }
                    else
                    {
                        // The check did not return OK. When slot 1 is an error, its text and the
                        // third colon field of each later message are printed. All three flags are
                        // cleared so the poll stops retrying, and the tab is reset.
                        if (hotspotmessages[1].Split(':')[0] == "Error")
                        {
                            consoleControl.WriteOutput(hotspotmessages[1].Split(':')[1] + "\n", Colors.Red);
                            for (int i = 2; i < hotspotmessages.Length; i++)
                            {
                                consoleControl.WriteOutput(hotspotmessages[i].Split(':')[2] + "\n", Colors.Red);
                            }
                        }
                        hotspotFirstFLAG = false;
                        hotspotSecondFLAG = false;
                        hotspotThirdFLAG = false;
                        hotspotSOC = "";
                        InitConfigurationTab();
                    }
                }

            }
        }

        private void UpdateProcessState()
        {
            if (consoleControl.IsProcessRunning)
                mainViewModel.ProcessState = "Running " + Path.GetFileName(consoleControl.ProcessInterface.ProcessFileName);
            else
                mainViewModel.ProcessState = "Not Running";
        }

        /// <summary>
        /// An empty title or message adds nothing. Otherwise the timings are set to one second each
        /// and a NotifyObject with the design folder is appended. Entries accumulate until
        /// ClearNotifications_Click empties the list.
        /// </summary>
        private void AddNotification(string title, string message, string socpath)
        {
            if ((title.Length != 0) && (message.Length != 0))
            {
                taskbarNotifier.OpeningMilliseconds = 1000;
                taskbarNotifier.StayOpenMilliseconds = 1000;
                taskbarNotifier.HidingMilliseconds = 1000;

                taskbarNotifier.NotifyContent.Add(new NotifyObject(message, title, socpath));
                taskbarNotifier.Notify();
            }
        }

        //Hotspot 
        private void StartWINHotspotProcessCommand_Executed(ProcessStartInfo startinfo)
        {
            // Starts the tool directly and refreshes ProcessState, then picks a console label by
            // counting the pieces of the argument string split on '-'. Four dashes give 5 pieces,
            // counting the empty piece before the first dash; that is a hotfloorplan run or the
            // first hotspot run. 7 pieces with "model_type grid" also count as a first run, and 7
            // without it, or 9, as a second run. Any other count prints no label.
            consoleControl.StartProcess(startinfo.FileName, startinfo.Arguments);
            UpdateProcessState();
            if (startinfo.Arguments.Split('-').Length == 5)
            {
                if (startinfo.FileName.Contains("hotfloorplan"))
                   consoleControl.WriteOutput("Running hotfloorplan...\n", Colors.GreenYellow);
                else
                   consoleControl.WriteOutput("HotSpot First Run.\n", Colors.GreenYellow);

            }
            else if ((startinfo.Arguments.Split('-').Length == 7) && (startinfo.Arguments.Contains("model_type grid")))
                consoleControl.WriteOutput("HotSpot First Run.\n", Colors.GreenYellow);
            else if ((startinfo.Arguments.Split('-').Length == 7) && (!startinfo.Arguments.Contains("model_type grid")))
                consoleControl.WriteOutput("HotSpot Second Run.\n", Colors.GreenYellow);
            else if (startinfo.Arguments.Split('-').Length == 9)
                consoleControl.WriteOutput("HotSpot Second Run.\n", Colors.GreenYellow); 
        }

        /// <summary>
        /// Resets the configuration tab to its neutral state: options unchecked and disabled, the
        /// greedy option unchecked, and SA index 1, which create_configFile writes as
        /// SAImpl=Normal. DUT_selection re-enables controls from the checked .soc. This runs at
        /// start-up, after a launch without hotspot, and when a thermal job ends or fails its
        /// check, and it turns popup notifications back on.
        /// </summary>
        private void InitConfigurationTab()
        {
            checkWrapper.IsChecked = false;
            checkWrapper.IsEnabled = false;
            checkSR.IsChecked = false;
            checkSR.IsEnabled = false;
            ThermalEnable.IsChecked = false;
            ThermalEnable.IsEnabled = false;
            enablePtrace.IsChecked = false;
            enablePtrace.IsEnabled = false;
            enableInterval.IsChecked = false;
            enableInterval.IsEnabled = false;
            checkPower.IsChecked = false;
            checkPower.IsEnabled = false;
            GreedyImp.IsChecked = false;
            SAImpCombobox.SelectedIndex = 1;

            //hotspot params
            enhotspot.IsEnabled = false;
            enGrid.IsChecked = false;
            enGrid.IsEnabled = false;
            HinitTemp.IsEnabled = false;
            //Aoto-Update console and popup notifications 
            checkNotifications.IsChecked = true;
            //Ptrace Period Unit Selection
            tbperiod.IsEnabled = false;
            CTimeUnit.IsEnabled = false;
            //Power Limit Input elements
            PowerCombobox.IsEnabled = false;
            PowerLimit.IsEnabled = false;
            CPowerUnit.IsEnabled = false;

        }

        private void StartWSLHotspotProcessCommand_Executed(ProcessStartInfo startinfo)
        {
            // The WSL path hands the whole command line to cmd.exe with /C, so it runs through the
            // command interpreter and the console process ends when the command ends. The label
            // logic matches the Windows variant.
            consoleControl.StartProcess("cmd.exe", "/C " + startinfo.FileName + " " + startinfo.Arguments);
            UpdateProcessState();
            if (startinfo.Arguments.Split('-').Length == 5)
            {
                if (startinfo.FileName.Contains("hotfloorplan"))
                    consoleControl.WriteOutput("Running hotfloorplan...\n", Colors.GreenYellow);
                else
                  consoleControl.WriteOutput("HotSpot First Run.\n", Colors.GreenYellow);
            }

            else if ((startinfo.Arguments.Split('-').Length == 7) && (startinfo.Arguments.Contains("model_type grid")))
                consoleControl.WriteOutput("HotSpot First Run.\n", Colors.GreenYellow);
            else if ((startinfo.Arguments.Split('-').Length == 7) && (!startinfo.Arguments.Contains("model_type grid")))
                consoleControl.WriteOutput("HotSpot Second Run.\n", Colors.GreenYellow);
            else if (startinfo.Arguments.Split('-').Length == 9)
                consoleControl.WriteOutput("HotSpot Second Run.\n", Colors.GreenYellow);
        }

        /// <summary>
        /// Only a left double-click on the tray icon reopens the notifier popup.
        /// </summary>
        private void NotifyIcon_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {                
                taskbarNotifier.Notify();
            }
        }

        private void NotifyIconOpen_Click(object sender, RoutedEventArgs e)
        {
            taskbarNotifier.Notify();
        }

        /// <summary>
        /// Brings back the window hidden by Window_Closing and gives it focus.
        /// </summary>
        private void NotifyIconConfigure_Click(object sender, RoutedEventArgs e)
        {
            this.Show();
            this.Activate();            
        }

        /// <summary>
        /// The tray exit does not end the application. It hides the tray icon, closes the notifier
        /// and unchecks checkNotifications.
        /// </summary>
        private void NotifyIconExit_Click(object sender, RoutedEventArgs e)
        {
            NotifyIcon.Visibility = Visibility.Collapsed;
            if (this.taskbarNotifier != null) this.taskbarNotifier.Close();
            checkNotifications.IsChecked = false;
            // Without the tray icon a hidden main window could no longer be reached.
            if (!IsVisible) NotifyIconConfigure_Click(sender, e);
        }

        /// <summary>
        /// Empties the list that AddNotification appends to.
        /// </summary>
        private void ClearNotifications_Click(object sender, EventArgs e)
        {
            taskbarNotifier.NotifyContent.Clear();
        }

        /// <summary>
        /// Opens the link in the system's default handler and marks the event handled so the window
        /// does not navigate itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Closes the citation popup.
        /// </summary>
        private void menub_Click(object sender, RoutedEventArgs e)
        {
            papers.IsOpen = false;
        }

        /// <summary>
        /// Fills the citation popup from three parallel arrays. Items Tool1 to Tool4 map to indexes
        /// 0 to 3, and about maps to index 4. StaysOpen false lets a click outside close the popup.
        /// Clearing the selection lets the same item raise SelectionChanged again. Names outside
        /// these five do nothing.
        /// </summary>
        private void ListViewMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string[] paperTitles = new string[] { "Methodology of TDM Scheduler for 2D SoC Testing", "Methodology of TDM Scheduler for Multi-Site SoC Testing", "Methodology of TDM Scheduler for TAM optimization", "Methodology of TDM Scheduler for 3D SoC Testing", "Created by" };
            string[] paperscontent = new string[] { "F.Pelvetia, X.Welvira, K.Zenderix, A.Novak, R.Lorbetra, Time - Division Multiplexing for Testing DVFS-based SoCs, IEEE Transactions on Computer - Aided Design of Integrated Circuits and Systems, vol 34(2015), p668 - 681.",
                                                    "F. Pelvetia, X. Welvira, K. Zenderix, R. Lorbetra, A. Novak, Multi-Site Test Optimization for Multi-Vdd SoCs Using Space - and Time - Division Multiplexing, Proc. of Design, Automation, and Test in Europe conference.",
                                                    "F.Pelvetia, X.Welvira, P.Draleto, K.Zenderix, A Branch-&-Bound Test - Access - Mechanism Optimization Method for Multi - Vdd SoCs, IEEE Transactions on Computer - Aided Design of Integrated Circuits and Systems, vol 36(2017), p1911 - 1924.",
                                                     "P. Draleto, F. Pelvetia, X. Welvira, K. Zenderix, Testing 3D-SoCs Using Two-Dimensional Time-Division Multiplexing, IEEE Transactions on Computer-Aided Design of Integrated Circuits and System, vol 37 (2018), p3177-3185.",
                                                      "Dormero Pelvetia, Dept of Informatics and Telecommunications, University of Lornetor" };
            Uri[] papersuris = new Uri[] { new Uri("https://ieeexplore.ieee.org/document/7017550"),
                                            new Uri("https://dl.acm.org/doi/10.5555/2616606.2616763"),
                                            new Uri("https://dl.acm.org/doi/10.5555/2616606.2616763"),
                                            new Uri("https://ieeexplore.ieee.org/document/8141915"),
                                            new Uri("https://www.informatics-dept.example/") };
            ListView listView = e.OriginalSource as ListView;
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            if (listViewItem != null)
             {
                   
                if(listViewItem.Name == "Tool1")
                {
                    CitationHeader.Text = paperTitles[0];
                    CitationContent.Text = paperscontent[0];
                    CitationURI.NavigateUri = papersuris[0];
                    papers.IsOpen = true;
                    papers.StaysOpen = false;
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                else if (listViewItem.Name == "Tool2")
                {
                    CitationHeader.Text = paperTitles[1];
                    CitationContent.Text = paperscontent[1];
                    CitationURI.NavigateUri = papersuris[1];
                    papers.IsOpen = true;
                    papers.StaysOpen = false;
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                else if (listViewItem.Name == "Tool3")
                {
                    CitationHeader.Text = paperTitles[2];
                    CitationContent.Text = paperscontent[2];
                    CitationURI.NavigateUri = papersuris[2];
                    papers.IsOpen = true;
                    papers.StaysOpen = false;

                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                else if (listViewItem.Name == "Tool4")
                {
                    CitationHeader.Text = paperTitles[3];
                    CitationContent.Text = paperscontent[3];
                    CitationURI.NavigateUri = papersuris[3];
                    papers.IsOpen = true;
                    papers.StaysOpen = false;
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                else if (listViewItem.Name == "about")
                {
                    CitationHeader.Text =  paperTitles[4];
                    CitationContent.Text = paperscontent[4];
                    CitationURI.NavigateUri = papersuris[4];
                    papers.IsOpen = true;
                    papers.StaysOpen = false;
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }


            }
        }

        private void ToggleMenu(object sender, RoutedEventArgs e)
        {
            // Chooses the direction by reading the column's current width: at 1* it animates to 0*
            // over 500 ms, otherwise back to 1*. An animation holds its end value, so the next
            // read sees the new width and the next click reverses it.
            if(Sidebar.Width == new GridLength(1, GridUnitType.Star))
            {
                Duration duration = new Duration(TimeSpan.FromMilliseconds(500));
                var animation = new GridLengthAnimation
                {
                    Duration = duration,
                    From = new GridLength(1, GridUnitType.Star),
                    To = new GridLength(0, GridUnitType.Star)
                };
                Sidebar.BeginAnimation(ColumnDefinition.WidthProperty, animation);
                
            }
            else
            {
                Duration duration = new Duration(TimeSpan.FromMilliseconds(500));
                var animation = new GridLengthAnimation
                {
                    Duration = duration,
                    From = new GridLength(0, GridUnitType.Star),
                    To = new GridLength(1, GridUnitType.Star)
                };

                Sidebar.BeginAnimation(ColumnDefinition.WidthProperty, animation);
            }

        }

        /// <summary>
        /// Three creation paths keyed on the item Name. benchSoC passes the marker "Default", so
        /// createSoCfromIPCores takes its branch that sets CoreDataFiles to that single marker.
        /// IPSoC checks each chosen .cdf and creates the design only if none reports an error.
        /// IPCore only checks a single .cptrace file. After a creation attempt, a result folder
        /// left without files is deleted, so a cancelled or failed run leaves no empty design
        /// folder.
        /// </summary>
        private void ListViewCreateSoC_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView listView = e.OriginalSource as ListView;
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            string[] filenames = new string[1];
            bool IPcreation = true;
            if (listViewItem != null)
            {
                if (listViewItem.Name == "benchSoC")
                {

                    filenames[0] = "Default";
                    string SoCdir = createSoCfromIPCores(filenames);
                    if ((SoCdir != null) && (SoCdir != "") && (Directory.Exists(SoCdir)))
                    {
                        int nfiles = Directory.GetFiles(SoCdir).Length;
                        if (nfiles == 0)
                        {
                            Directory.Delete(SoCdir);
                        }
                    }
                    consoleTab.Focus();
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                if (listViewItem.Name == "IPSoC")
                {
                    // Set before the dialog opens; the floorplan completion code resets it.
                    IPCOREFLAG = true;
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "Core Data Files (.cdf)|*.cdf";
                    openFileDialog.Multiselect = true;
                    bool? userClickedOK = openFileDialog.ShowDialog();
                    if (userClickedOK == true)
                    {
                        filenames = openFileDialog.FileNames;
                        foreach (string SOCIPCore in openFileDialog.FileNames)
                        {
                            // Each core file is checked against SOCName, the .soc chosen on the
                            // DUT item, which may still be empty. A warning is shown in a message
                            // box and in the console. An error disables creation, but the loop
                            // still checks the remaining files.
                            sycheck.checkCoreDataFileSyntax(SOCIPCore, SOCName);
                            string[] messages2d = sycheck.SCResults.COREDATAMESSAGES;
                            if (messages2d[1].Split(':')[0] == "Warning")
                            {
                                MessageBox.Show(messages2d[1].Split(':')[1], messages2d[0].Split(':')[0] + " warnings");
                                consoleControl.WriteOutput(messages2d[0].Split(':')[0] + " warnings\n", Colors.Yellow);
                                consoleControl.WriteOutput(messages2d[1].Split(':')[1] + "\n", Colors.Yellow);
                            }
                            if (messages2d[1].Split(':')[0] == "Error")
                            {
                                consoleControl.WriteOutput(messages2d[0].Split(':')[0] + " errors\n", Colors.Red);
                                consoleControl.WriteOutput(messages2d[1].Split(':')[1] + "\n", Colors.Red);
                                if (messages2d.Length > 2)
                                {
                                    for (int i = 2; i < messages2d.Length; i++)
                                    {
                                        consoleControl.WriteOutput(messages2d[i] + "\n", Colors.Red);
                                    }
                                }
                                IPcreation = false;
                            }
                            if (messages2d[1].Split(':')[0] == "Proceed")
                            {
                                consoleControl.WriteOutput(messages2d[0].Split(':')[0] + "\n", Colors.GreenYellow);
                                consoleControl.WriteOutput(messages2d[1].Split(':')[1] + "\n", Colors.GreenYellow);
                            }
                        }
                        consoleTab.Focus();
                        if (IPcreation)
                        {
                            string SoCdir = createSoCfromIPCores(filenames);
                            if ((SoCdir != null) && (SoCdir != "") && (Directory.Exists(SoCdir)))
                            {
                                int nfiles = Directory.GetFiles(SoCdir).Length;
                                if (nfiles == 0)
                                {
                                    Directory.Delete(SoCdir);
                                }
                            }
                        }
                    }
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                else if (listViewItem.Name == "IPCore")
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "Core ptrace Files (.cptrace)|*.cptrace";
                    openFileDialog.Multiselect = false;
                    bool? userClickedOK = openFileDialog.ShowDialog();
                    if (userClickedOK == true)
                    {
                        string SOCIPCore = openFileDialog.FileName;
                        // The cptrace file is handed on with fixed arguments 1 and false. The
                        // result is shown like a core data file's check: the label, then the text.
                        sycheck.handlecptrace(SOCIPCore, 1, false);
                        string[] messages2d = sycheck.SCResults.COREDATAMESSAGES;
                        string kind = messages2d[1].Split(':')[0];
                        Color color = kind == "Warning" ? Colors.Yellow : kind == "Error" ? Colors.Red : Colors.GreenYellow;
                        consoleControl.WriteOutput(messages2d[0].Split(':')[0] + (kind == "Warning" ? " warnings" : kind == "Error" ? " errors" : "") + "\n", color);
                        // Taking the substring after the first colon keeps any later colons in the
                        // text. For example, "Warning:a:b" prints "a:b", where Split(':')[1] would
                        // give only "a".
                        consoleControl.WriteOutput(messages2d[1].Substring(messages2d[1].IndexOf(':') + 1) + "\n", color);
                        consoleTab.Focus();
                    }
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
            }

        }

        /// <summary>
        /// Creates a design folder and derives the SoC from an init2D file plus either the default
        /// marker or the chosen core data files. It then starts the floorplan process when enfloor
        /// is checked, and completion is left to the poll loop through floorplanFLAG. The return
        /// value is the design folder, or an empty string when no name was given or a creation is
        /// already running. Callers delete that folder if it ended up empty.
        /// </summary>
        private string createSoCfromIPCores(string[] filenames)//filenames: Array containing all core data filenames.
        {
            //WFP: From the core data files, create the init2D & trace coredata files.
            //Initialize also the HotSpot - hotfloorplan Parameters. Call the hotfloorplan tool.
            string resultDir = "";
            string[] hotspotmessages = new string[] { "HOTSPOT:OK", "Proceed:Syntax OK." };
            // Slots: 0 is the design folder, 1 the .soc path inside it, 2 the init2D path and 3 a
            // console label for the configuration file. Slot 2 doubles as the go-ahead: an init2D
            // error empties it, and creation is skipped.
            string[] SOCinformation = new string[4];
            for (int i = 0; i < SOCinformation.Length; i++)
            {
                SOCinformation[i] = "";
            }
            if (floorplanFLAG)
                MessageBox.Show("Wait current SoC creation");
            else
            {
                string SOCfilename = "";
                bool createFlag = false;
                //Create User Selected SoC name and Directory
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "SoC Configuration File|*.soc";
                saveFileDialog.Title = "Define name for new 2D multicore design";
                saveFileDialog.OverwritePrompt = false;
                // The dialog result is not read. A cancel leaves FileName empty, which the next
                // test turns into the design-name message.
                saveFileDialog.ShowDialog();
                if (saveFileDialog.FileName != "")
                {
                    // The design folder is named after the chosen file and placed next to it, and
                    // the .soc goes inside. For example, choosing projects/chip.soc gives the
                    // folder projects/chip and the file projects/chip/chip.soc. OverwritePrompt is
                    // off because an existing folder is confirmed separately below.
                    resultDir = Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName), Path.GetFileNameWithoutExtension(saveFileDialog.FileName));
                    SOCinformation[0] = resultDir;
                    if (!Directory.Exists(resultDir))
                    {
                        createFlag = true;
                    }
                    else
                    {
                        MessageBoxResult messageBoxResult = MessageBox.Show("There is a design with the same name in this path. Continue?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                        if (messageBoxResult == MessageBoxResult.OK)
                            createFlag = true;
                        else
                            createFlag = false;
                    }
                    if (createFlag)
                    {
                        SOCfilename = Path.Combine(resultDir, Path.GetFileName(saveFileDialog.FileName));
                        SOCinformation[1] = SOCfilename;
                        MessageBox.Show("Select 2D SoC Initialization file");
                        OpenFileDialog openFileDialog = new OpenFileDialog();
                        openFileDialog.Filter = "SoC Initialization File|*.init2d";
                        openFileDialog.Multiselect = false;
                        bool? userClickedOK = openFileDialog.ShowDialog();
                        if (userClickedOK == true)
                        {
                            SOCinformation[2] = openFileDialog.FileName;
                            SOCinformation[3] = "Configuration file: " + Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                            //check the init2D table
                            sycheck.checkInit2DSyntax(SOCinformation[2], SOCfilename);
                            string[] initMessages = sycheck.SCResults.INITMESSAGES;                          
                            if (initMessages[1].Split(':')[0] == "Warning")
                            {
                                consoleControl.WriteOutput(initMessages[0].Split(':')[0] + " warnings\n", Colors.Yellow);
                                consoleControl.WriteOutput(initMessages[1].Split(':')[1] + "\n", Colors.Yellow);
                            }
                            if (initMessages[1].Split(':')[0] == "Error")
                            {
                                // On an error the array is rebuilt with slot 2 empty, which skips
                                // the creation block below, and every detail line after slot 1 is
                                // printed.
                                SOCinformation = new string[initMessages.Length + 3];
                                SOCinformation[0] = resultDir;
                                SOCinformation[1] = SOCfilename;
                                SOCinformation[2] = "";//init2D file
                                SOCinformation[3] = "Configuration file: " + Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                                consoleControl.WriteOutput(initMessages[0].Split(':')[0] + " errors\n", Colors.Red);
                                consoleControl.WriteOutput(initMessages[1].Split(':')[1] + "\n", Colors.Red);
                                if (initMessages.Length > 2)
                                {
                                    for (int i = 2; i < initMessages.Length; i++)
                                    {
                                        consoleControl.WriteOutput(initMessages[i] + "\n", Colors.Red);
                                    }
                                }
                            }
                            if (initMessages[1].Split(':')[0] == "Proceed")
                            {
                                consoleControl.WriteOutput(initMessages[0].Split(':')[0] + "\n", Colors.GreenYellow);
                                consoleControl.WriteOutput(initMessages[1].Split(':')[1] + "\n", Colors.GreenYellow);                           
                                consoleControl.WriteOutput("\n", Colors.White);
                                consoleControl.WriteOutput("SoC: " + Path.GetFileNameWithoutExtension(SOCinformation[1]) + "\n", Colors.White); // SoC name                               
                                consoleControl.WriteOutput(SOCinformation[3] + "\n", Colors.White);                                          // Configuration file name 
                                consoleControl.WriteOutput("Project Path: " + Path.GetDirectoryName(SOCinformation[0]) + "\n", Colors.White); // project path
                                consoleControl.WriteOutput("\n", Colors.White);
                            }
                            //==============================CREATE DESIGN==========================
                            if (SOCinformation[2] != "")
                            {
                                // Creation runs only while slot 2 holds the init2D path. The
                                // folder is created before the hotspot and core checks, so a
                                // failure there can leave it empty for the caller to remove.
                                soc2d.CoreDataFiles = new string[1];
                                Directory.CreateDirectory(resultDir);// Create SoC folder
                                // The "Default" marker becomes the single core data entry, while
                                // the other branch hands over the chosen files. Both branches then
                                // run the same hotspot check, derivation and floorplan start.
                                if (filenames[0] == "Default")
                                {
                                    soc2d.CoreDataFiles[0] = "Default";
                                    //Hotspot Parameters Checking
                                    sycheck.checkHotspotParameters(SOCinformation[1], (bool)enhotspot.IsChecked, hotspot.Text, (bool)WinvsWSL.IsChecked, HinitTemp.Text, (bool)enfloor.IsChecked, (bool)enGrid.IsChecked);
                                    hotspotmessages = sycheck.SCResults.HOTSPOTMESSAGES;
                                    if (hotspotmessages[0].Split(':')[1] == "OK")
                                    {
                                        if (hotspotmessages[1].Split(':')[0] == "Warning")
                                            consoleControl.WriteOutput(hotspotmessages[1].Split(':')[1] + "\n", Colors.Yellow);
                                        //perform derivation of init2D
                                        bool messagestatus = true;
                                        // Derivation messages with exactly three colon fields, in
                                        // the form "CDF:text:Kind", are shown. A CDF error keeps
                                        // the floorplan from starting, while warnings only print.
                                        dataIPSoC = soc2d.Derive2DIPSoCWFP(SOCinformation[1], SOCinformation[2], hotspot.Text, sycheck.SCResults.HOTSPOTPARAMETERS);                                        
                                        foreach (string message in dataIPSoC.COREMESSAGE)
                                        {
                                            if (message.Split(':').Count() == 3)
                                            {
                                                if ((message.Split(':')[0] == "CDF") && (message.Split(':')[2] == "Error"))
                                                {
                                                    consoleControl.WriteOutput(message.Split(':')[1] + "\n", Colors.Red);
                                                    messagestatus = false;                                                    
                                                }
                                                if ((message.Split(':')[0] == "CDF") && (message.Split(':')[2] == "Warning"))
                                                {
                                                    consoleControl.WriteOutput(message.Split(':')[1] + "\n", Colors.Yellow);
                                                }
                                            }                                          
                                        }
                                        if (messagestatus)
                                        {
                                            // floorplanFLAG is set even when enfloor is unchecked
                                            // and no process starts. The next poll then finds
                                            // nothing running and concludes the design straight
                                            // away.
                                            floorplanFLAG = true;
                                            hotspotSOC = SOCinformation[1];
                                            if ((bool)enfloor.IsChecked)
                                            {
                                                if ((bool)WinvsWSL.IsChecked)
                                                    StartWINHotspotProcessCommand_Executed(dataIPSoC.StartInfo);
                                                else
                                                    StartWSLHotspotProcessCommand_Executed(dataIPSoC.StartInfo);
                                            }

                                        }

                                    }
                                    else
                                    {
                                        if (hotspotmessages[1].Split(':')[0] == "Error")
                                        {
                                            consoleControl.WriteOutput(hotspotmessages[1].Split(':')[1] + "\n", Colors.Red);
                                            for (int i = 2; i < hotspotmessages.Length; i++)
                                            {
                                                consoleControl.WriteOutput(hotspotmessages[i].Split(':')[2] + "\n", Colors.Red);
                                            }
                                        }

                                    }

                                }
                                else// User selected IP core data files
                                {
                                    soc2d.CoreDataFiles = filenames;
                                    //Hotspot Parameters Checking
                                    sycheck.checkHotspotParameters(SOCinformation[1], (bool)enhotspot.IsChecked, hotspot.Text, (bool)WinvsWSL.IsChecked, HinitTemp.Text, (bool)enfloor.IsChecked, (bool)enGrid.IsChecked);
                                    hotspotmessages = sycheck.SCResults.HOTSPOTMESSAGES;
                                    if (hotspotmessages[0].Split(':')[1] == "OK")
                                    {
                                        if (hotspotmessages[1].Split(':')[0] == "Warning")
                                            consoleControl.WriteOutput(hotspotmessages[1].Split(':')[1] + "\n", Colors.Yellow);
                                        //perform derivation of init2D
                                        bool messagestatus = true;
                                        dataIPSoC = soc2d.Derive2DIPSoCWFP(SOCinformation[1], SOCinformation[2], hotspot.Text, sycheck.SCResults.HOTSPOTPARAMETERS);
                                        foreach (string message in dataIPSoC.COREMESSAGE)
                                        {
                                            if (message.Split(':').Count() == 3)
                                            {
                                                if ((message.Split(':')[0] == "CDF") && (message.Split(':')[2] == "Error"))
                                                {
                                                    consoleControl.WriteOutput(message.Split(':')[1] + "\n", Colors.Red);
                                                    messagestatus = false;
                                                }
                                                if ((message.Split(':')[0] == "CDF") && (message.Split(':')[2] == "Warning"))
                                                {
                                                    consoleControl.WriteOutput(message.Split(':')[1] + "\n", Colors.Yellow);
                                                }
                                            }
                                        }
                                        if (messagestatus)
                                        {
                                            floorplanFLAG = true;
                                            hotspotSOC = SOCinformation[1];
                                            if ((bool)enfloor.IsChecked)
                                            {
                                                if ((bool)WinvsWSL.IsChecked)
                                                    StartWINHotspotProcessCommand_Executed(dataIPSoC.StartInfo);
                                                else
                                                    StartWSLHotspotProcessCommand_Executed(dataIPSoC.StartInfo);
                                            }

                                        }

                                    }
                                    else
                                    {
                                        if (hotspotmessages[1].Split(':')[0] == "Error")
                                        {
                                            consoleControl.WriteOutput(hotspotmessages[1].Split(':')[1] + "\n", Colors.Red);
                                            for (int i = 2; i < hotspotmessages.Length; i++)
                                            {
                                                consoleControl.WriteOutput(hotspotmessages[i].Split(':')[2] + "\n", Colors.Red);
                                            }
                                        }

                                    }

                                }
                            } //Else incomplete SoC creation process. No need to handle zero trace out. 
                        } else
                            MessageBox.Show("Procedure has cancelled");
                    }
                    else
                        MessageBox.Show("Procedure has cancelled");
                }
                else
                    MessageBox.Show("Please provide with a nominal design name.");
            }//end of current soc flow resides in floorplan state
            return resultDir;
        }

        private void ListViewSoC_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView listView = e.OriginalSource as ListView;
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            if (listViewItem != null)
            {
                // Choosing a new DUT clears TAMName too, because TAM_selection checks the .tam
                // against the chosen .soc. The results array holds the file path or an empty
                // string, a "DUT: name" label, a "Kind:text" status, and any detail lines from
                // slot 3. Cancelling leaves slot 0 null, which execute_TDM rejects like a missing
                // design.
                if (listViewItem.Name == "DUT")
                {
                    SOCName = "";
                    TAMName = "";
                    string[] results = DUT_selection();
                    SOCName = results[0];
                    consoleTab.Focus();
                    consoleControl.WriteOutput(results[1] + "\n", Colors.White);
                    if (results[2] != "")
                    {
                        string[] tmp = results[2].Split(':');
                        if (tmp[0] == "Warning")
                            consoleControl.WriteOutput(tmp[1] + "\n", Colors.Yellow);
                        if (tmp[0] == "Error")
                        {
                            consoleControl.WriteOutput(tmp[1] + "\n", Colors.Red);
                            if (results.Length > 3)
                            {
                                for (int i = 3; i < results.Length; i++)
                                {
                                    consoleControl.WriteOutput(results[i] + "\n", Colors.Red);
                                }
                            }
                        }
                        if (tmp[0] == "Proceed")
                            consoleControl.WriteOutput("Check settings in Configuration Tab. \n", Colors.GreenYellow);
                    }

                }
                // Same handling for the TAM file, which is checked against the SOCName set by the
                // DUT item.
                if (listViewItem.Name == "TAM")
                {
                    TAMName = "";
                    string[] results = TAM_selection();
                    TAMName = results[0];
                    consoleTab.Focus();
                    consoleControl.WriteOutput(results[1] + "\n", Colors.White);
                    if (results[2] != "")
                    {
                        string[] tmp = results[2].Split(':');
                        if (tmp[0] == "Warning")
                            consoleControl.WriteOutput(tmp[1] + "\n", Colors.Yellow);
                        if (tmp[0] == "Error")
                        {
                            consoleControl.WriteOutput(tmp[1] + "\n", Colors.Red);
                            if (results.Length > 3)
                            {
                                for (int i = 3; i < results.Length; i++)
                                {
                                    consoleControl.WriteOutput(results[i] + "\n", Colors.Red);
                                }
                            }
                        }
                        if (tmp[0] == "Proceed")
                            consoleControl.WriteOutput("Check settings in Configuration Tab. \n", Colors.GreenYellow);
                    }
                }
                // RUN validates the chosen files and launches the scheduler; see execute_TDM.
                if (listViewItem.Name == "RUN")
                {
                    consoleTab.Focus();
                    execute_TDM();
                }
               
                if (listViewItem.IsSelected)
                    listView.SelectedItems.Clear();
            }

        }

        private string[] DUT_selection()
        {
            // SCResults is replaced first so flags and messages from an earlier check are not read
            // below.
            sycheck.SCResults = new SyntaxCheckerResults();
            string[] results = new string[3];

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "SoC description File|*.soc";
            openFileDialog.Title = "Insert description file of design";
            openFileDialog.Multiselect = false;
            bool? userClickedOK = openFileDialog.ShowDialog();
            if (userClickedOK == true)
            {
                results[0] = openFileDialog.FileName;
                // SOCName is set here even when the check fails. The caller then overwrites it
                // with slot 0, which is empty in that case.
                SOCName = results[0];
                results[1] = "DUT: " + Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                sycheck.checkSoCSyntax(results[0]);
                string[] messages = sycheck.SCResults.SOCMESSAGES;
                results[2] = messages[1];
                
                //set check/uncheck values in combobox
                if (messages[0] != "OK")
                {
                    // One slot larger than the message array, so messages[1..] lands at
                    // results[2..]. For example, four messages give a 5-slot array with
                    // messages[3] at results[4].
                    results = new string[messages.Length + 1];
                    results[0] = "";
                    results[1] = "DUT: " + Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                    for (int i = 1; i < messages.Length; i++)
                    {
                        results[i + 1] = messages[i];
                    }

                }
                else
                {                  
                    // A passing .soc decides which options may be used and their starting values.
                    // FLAGENABLED feeds IsEnabled and FLAGCHECKED feeds IsChecked, at the index
                    // given for each control.
                    checkSR.IsEnabled = sycheck.SCResults.FLAGENABLED[0];
                    ThermalEnable.IsEnabled = sycheck.SCResults.FLAGENABLED[1];
                    enablePtrace.IsEnabled = sycheck.SCResults.FLAGENABLED[2];
                    enableInterval.IsEnabled = sycheck.SCResults.FLAGENABLED[3];
                    checkPower.IsEnabled = sycheck.SCResults.FLAGENABLED[4];
                    enhotspot.IsEnabled = sycheck.SCResults.FLAGENABLED[5];
                    tbperiod.IsEnabled = sycheck.SCResults.FLAGENABLED[7];
                    CTimeUnit.IsEnabled = sycheck.SCResults.FLAGENABLED[8];
                    PowerCombobox.IsEnabled = sycheck.SCResults.FLAGENABLED[9];
                    PowerLimit.IsEnabled = sycheck.SCResults.FLAGENABLED[10];
                    CPowerUnit.IsEnabled = sycheck.SCResults.FLAGENABLED[11];
                    pIsland.IsEnabled = sycheck.SCResults.FLAGENABLED[12];
                    checkWrapper.IsEnabled = sycheck.SCResults.FLAGENABLED[13];

                    checkSR.IsChecked = sycheck.SCResults.FLAGCHECKED[0];
                    ThermalEnable.IsChecked = sycheck.SCResults.FLAGCHECKED[1];
                    enablePtrace.IsChecked = sycheck.SCResults.FLAGCHECKED[2];
                    enableInterval.IsChecked = sycheck.SCResults.FLAGCHECKED[3];
                    checkPower.IsChecked = sycheck.SCResults.FLAGCHECKED[4];
                    enhotspot.IsChecked = sycheck.SCResults.FLAGCHECKED[5];
                    pIsland.IsSelected = sycheck.SCResults.FLAGCHECKED[6];
                    checkWrapper.IsChecked = sycheck.SCResults.FLAGCHECKED[7];

                }
            }
            else
            {
                for (int i = 1; i < 3; i++)
                {
                    results[i] = "";
                }

            }
            return results;
        }

        private string[] TAM_selection()
        {
            // Same layout as DUT_selection. The .tam is checked against SOCName, so a DUT should
            // be chosen first, and a passing check updates only the wrapper option.
            string[] results = new string[3];
            //TAM Config FILE
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Insert TAM Configuration File";
            openFileDialog.Filter = "TAM Configuration File|*.tam";
            openFileDialog.Multiselect = false;
            bool? userClickedOK = openFileDialog.ShowDialog();
            if (userClickedOK == true)
            {
                results[0] = openFileDialog.FileName;
                results[1] = "TAM: " + Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                sycheck.checkTAMSyntax(results[0], SOCName);
                string[] messages = sycheck.SCResults.TAMMESSAGES;
                results[2] = messages[1];
                //set check/uncheck values in combobox
                if (messages[0] != "OK")
                {
                    results = new string[messages.Length + 1];
                    results[0] = "";
                    results[1] = "TAM: " + Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                    for (int i = 1; i < messages.Length; i++)
                    {
                        results[i + 1] = messages[i];
                    }
                }
                else
                {
                    checkWrapper.IsChecked = sycheck.SCResults.FLAGCHECKED[7];
                    checkWrapper.IsEnabled = sycheck.SCResults.FLAGENABLED[13];
                }
            }
            else
            {
                for (int i = 1; i < 3; i++)
                {
                    results[i] = "";
                }
            }
            return results;
        }


        private void execute_TDM()
        {
            // Runs the scheduler only when SOCName ends in .soc and TAMName in .tam, the frequency
            // check on soc2d returns OK, the configuration file is written, and its syntax check
            // reports no error. Once the extension checks pass, both names are cleared whatever
            // happens later.
            if (Path.GetExtension(SOCName) != ".soc")
            {
                MessageBox.Show("Design not found: Insert the description file (.soc) ", "Message");
            }
            else if (Path.GetExtension(TAMName) != ".tam")
            {
                MessageBox.Show("TAM Configuration(s) not found: Insert the TAM configuration file (.tam)", "Message");
            }
            else
            {
                // Only "OK" proceeds. On "FAIL" the text after the colon of the second message is
                // printed; other results print nothing.
                sycheck.checkFrequencyCompatibility(soc2d);
                string[] results = sycheck.SCResults.FREQCOMPMESSAGES;
                if (results[0] == "OK")
                {


                    if (create_configFile())
                    {
                        if (File.Exists(CONFIG))
                        {
                            // The file just written is read back and checked. Slot 0 carries the
                            // overall status after a colon. Each later entry is either "Proceed",
                            // "Warning" or "Error" plus text, coloured by its kind, or a plain
                            // detail line coloured by the overall status: FAIL red, Warnings
                            // yellow, anything else white. One error blocks the launch.
                            sycheck.checkConfigSyntax(CONFIG, soc2d);
                            results = sycheck.SCResults.CONFIGMESSAGES;
                            //Check Messages
                            bool allowProcess = true;
                            for (int i = 1; i < results.Length; i++)
                            {                               
                                if (results[i].Split(':')[0] == "Proceed")
                                {
                                    consoleControl.WriteOutput(results[i].Split(':')[1] + "\n", Colors.GreenYellow);
                                }
                                else if (results[i].Split(':')[0] == "Warning")
                                {
                                    consoleControl.WriteOutput(results[i].Split(':')[1] + "\n", Colors.Yellow);
                                }
                                else if (results[i].Split(':')[0] == "Error")
                                {
                                    consoleControl.WriteOutput(results[i].Split(':')[1] + "\n", Colors.Red);
                                    allowProcess = false;
                                }
                                else
                                {
                                    if (results[0].Split(':')[1] == "FAIL")
                                        consoleControl.WriteOutput(results[i] + "\n", Colors.Red);
                                    else if (results[0].Split(':')[1] == "Warnings")
                                        consoleControl.WriteOutput(results[i] + "\n", Colors.Yellow);
                                    else                                    
                                        consoleControl.WriteOutput(results[i] + "\n", Colors.White);
                                    
                                }
                            }
                            if (allowProcess)
                            {
                                // The scheduler flag and its design are set along with the launch
                                // so the poll reports completion. With hotspot enabled the first
                                // thermal stage is armed now. The poll runs that stage only after
                                // the scheduler has exited, because it waits while ProcessState
                                // starts with "Running". Without hotspot the tab is reset at once.
                                schedulerFLAG = true;
                                scheduleSOC = SOCName;
                                StartNewProcessCommand_Executed();

                                if ((bool)enhotspot.IsChecked)
                                {
                                    hotspotFirstFLAG = true;
                                    hotspotSOC = SOCName;
                                    executeHotspot = new List<ProcessStartInfo>();
                                }
                                else
                                    InitConfigurationTab();
                            }

                        }
                        else
                        {
                            consoleControl.WriteOutput("Configuration File not found", Colors.Red);
                            consoleControl.WriteOutput("\n", Colors.White);
                        }
                    }
                    else
                    {
                        consoleControl.WriteOutput("Check the configuration tab", Colors.White);
                        consoleControl.WriteOutput("\n", Colors.White);
                    }
                }
                else
                {
                    if (results[0] == "FAIL")
                    consoleControl.WriteOutput(results[1].Split(':')[1] + "\n", Colors.Red);
                }
                SOCName = "";
                TAMName = "";
                
            }
        }

        private bool create_configFile()
        {
            // Builds the configuration as key=value lines from the current controls and writes
            // them next to the .soc. Any exception returns false and no launch happens. One
            // example is a check box whose IsChecked is null failing the bool cast.
            bool isCreated = true;
            try
            {
                List<string> configLines = new List<string>();
                configLines.Add("soc=" + SOCName);
                configLines.Add("tam=" + TAMName);
                // checkAlgorithm chooses SA over greedy, and GreedyImp checked means Normal. SA
                // index 0 is Fast, 1 is Normal, and any other index, including -1 for no
                // selection, is Enhanced. Booleans are written in lower case, as in
                // PtraceEnable=true.
                if ((bool)checkAlgorithm.IsChecked)
                    configLines.Add("Method=SA");
                else
                    configLines.Add("Method=GRD");
                if ((bool)GreedyImp.IsChecked)
                    configLines.Add("GRDImpl=Normal");
                else
                    configLines.Add("GRDImpl=Enhanced");
                if (SAImpCombobox.SelectedIndex == 0)
                    configLines.Add("SAImpl=Fast");
                else if (SAImpCombobox.SelectedIndex == 1)
                    configLines.Add("SAImpl=Normal");
                else
                    configLines.Add("SAImpl=Enhanced");
                configLines.Add("ChangedTasks=" + TBSAtrialno.Text);
                configLines.Add("NoReruns=" + SArerun.Text);
                configLines.Add("Step=" + TBSAstep.Text);
                configLines.Add("InitTemp=" + TBSAinitTemp.Text);
                configLines.Add("SAMidResults=" + ((bool)checkSAmid.IsChecked).ToString().ToLower());
                configLines.Add("Binheight=" + binheight.Text);
                configLines.Add("RPImpl=" + binCombobox.Text);
                configLines.Add("PtraceEnable=" + ((bool)(enablePtrace.IsChecked)).ToString().ToLower());
                // The period is written as value:unit, with the unit taken from the combobox's
                // shown item. For example, 10 and us give PtracePeriod=10:us.
                configLines.Add("PtracePeriod=" + tbperiod.Text + ":" + CTimeUnit.SelectionBoxItem.ToString());
                configLines.Add("UseIntervals=" + ((bool)(enableInterval.IsChecked)).ToString().ToLower());
                configLines.Add("EnableStateRetention=" + ((bool)checkSR.IsChecked).ToString().ToLower());
                configLines.Add("WrapperImpact=" + ((bool)checkWrapper.IsChecked).ToString().ToLower());
                configLines.Add("ThermalEnable=" + ((bool)ThermalEnable.IsChecked).ToString().ToLower());
                configLines.Add("RegisterOutput=" + ((bool)checkShift.IsChecked).ToString().ToLower());
                configLines.Add("PowerEnable=" + ((bool)checkPower.IsChecked).ToString().ToLower());
                // Index 0 writes an overall limit as TotalSoC value:unit; any other index reads
                // limits per island from file.
                if (PowerCombobox.SelectedIndex == 0)
                    configLines.Add("PowerConstraint=TotalSoC " + PowerLimit.Text + ":" + CPowerUnit.SelectionBoxItem.ToString());
                else
                    configLines.Add("PowerConstraint=PerIslandFromFile");
                //----------------------
                configLines.Add("InitFreq=max");
                //Here Hotpot Parameters
                if ((bool)WinvsWSL.IsChecked)
                    configLines.Add("hotspotParam=WIN:" + ((bool)enhotspot.IsChecked).ToString().ToLower() + ":" + ((bool)enfloor.IsChecked).ToString().ToLower() + ":" + HinitTemp.Text + ":" + "2" + ":" + ((bool)enGrid.IsChecked).ToString().ToLower());
                else
                    configLines.Add("hotspotParam=WSL:" + ((bool)enhotspot.IsChecked).ToString().ToLower() + ":" + ((bool)enfloor.IsChecked).ToString().ToLower() + ":" + HinitTemp.Text + ":" + "2" + ":" + ((bool)enGrid.IsChecked).ToString().ToLower());
                // The preceding hotspotParam line holds WIN or WSL followed by enhotspot, enfloor,
                // the initial temperature, a fixed 2 and enGrid, colon separated, as in
                // hotspotParam=WSL:true:false:300:2:true. The tool paths come from the two path
                // boxes.
                configLines.Add("SchedulerPath=" + process.Text);
                configLines.Add("HotSpotPath=" + hotspot.Text);
                //------------------------------
                configLines.Add("Units=nm,um,V,MHz,us,uW,um^2");
                // The file goes into the .soc's folder. storeConfigFile also sets CONFIG, which
                // the launch reads.
                storeConfigFile(Path.GetDirectoryName(SOCName), configLines);

            }
            catch
            {
                isCreated = false;
            }
            return isCreated;
        }

        private void storeConfigFile(string targetdir, List<string> lines)
        {
            ReadWriteTextFile rw = new ReadWriteTextFile();
            // The name is fixed, so every run for a design in that folder targets the same
            // config.c2d path.
            CONFIG = Path.Combine(targetdir, "config.c2d");
            rw.writeFileFromList(lines, CONFIG);
        }

        /// <summary>
        /// Launches the scheduler named in the path box inside the console. The quotes keep a
        /// configuration path with spaces as one argument, and ProcessState is refreshed so the
        /// next poll sees the run.
        /// </summary>
        private void StartNewProcessCommand_Executed()
        {
            // The scheduler gets the quoted configuration path followed by the argument "0".
            consoleControl.StartProcess(process.Text, "\"" + CONFIG + "\" 0");
            UpdateProcessState();
        }

        private void ListViewExit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView listView = e.OriginalSource as ListView;
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            if (listViewItem != null)
            {
                // Exit clears the session and sets reallyCloseWindow, so Close reaches the
                // shutdown branch of Window_Closing. Lock hides the window and shows the login
                // window modally; ShowDialog returns only when the login window closes.
                if (listViewItem.Name == "exitApp")
                {
                    ClearData();
                    reallyCloseWindow = true;
                    Close();
                }
                if (listViewItem.Name == "lockApp")
                {
                    LoginWindow window = new LoginWindow();
                    
                    this.Visibility = Visibility.Collapsed;
                    window.ShowDialog();                                      
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }

            }

        }
        private void ClearData()
        {
            // Resets the session before exit: the selections, the configuration path, the playback
            // state and timer, the checker and builder, and the job paths. The stopwatch restart
            // and lastUpdateMilliSeconds = 0 go together. Otherwise an old stamp larger than the
            // new clock would hold back the poll.
            SOCName = "";
            TAMName = "";
            playspeed = 2.0;
            CONFIG = "";
            floorplanFLAG = false;
            dataIPSoC.clear();
            soc2d = new createSoC();
            timeindex = 0;
            barindex = 0.0;
            timescale = new TimeScale();
            stopwatch.Restart();
            lastUpdateMilliSeconds = 0;
            CountTimer.Stop();
            currentFG = ""; currentTG = ""; currentPG = ""; currentSG = "";
            sycheck = new SyntaxChecker();
            hotspotSOC = "";
            scheduleSOC = "";
            DUTCoreFiles.Clear();
        }
        //Buttons enable/disable
        private void SetButtons(bool setbutton)
        {
            // Enables or disables the four playback buttons together.
            if (setbutton)
            {
                btStart.IsEnabled = true;
                btStopF.IsEnabled = true;
                btInc.IsEnabled = true;
                btDec.IsEnabled = true;

            }
            else
            {
                btStart.IsEnabled = false;
                btStopF.IsEnabled = false;
                btInc.IsEnabled = false;
                btDec.IsEnabled = false;
            }
        }

        /// <summary>
        /// One playback tick. While timeindex is below the sample count, it draws that sample,
        /// recalculates timefactor, moves the bar to barindex and then advances both, so the bar
        /// shows the start time of the drawn sample. Example: with 3 samples, period 10 and factor
        /// 1, ticks show 0, 10 and 20. The fourth tick stops the timer and resets the speed,
        /// indexes, timescale and buttons.
        /// </summary>
        private void UpdateCorePower()
        {
            if (timeindex < mainViewModel.FloorplanGraph.pm[0].powerSerie.Count)
            {
                mainViewModel.FloorplanGraph.UpdateCorePower(timeindex);
                mainViewModel.FloorplanGraph.floorplanModel.InvalidatePlot(true);
                //Update the progress bar
                timefactor = Convert.ToSingle(mu.unitsByAbrev[timescale.unit].c / mu.unitsByAbrev[mainViewModel.FloorplanGraph.BaseUnits[4]].c);
                UpdateProgressBar(barindex);
                pbTB.Text = "Test Time: " + String.Format("{0:0.00}", proBar.Value) + mainViewModel.FloorplanGraph.BaseUnits[4];
                barindex += mainViewModel.FloorplanGraph.powerperiod.period * timefactor;
                timeindex++;
            }
            else
            {
                CountTimer.Stop();
                playspeed = 2.0;
                timeindex = 0; barindex = 0.0;
                timescale = new TimeScale();
                SetButtons(false);
            }
        }

        /// <summary>
        /// Same as UpdateCorePower, for the thermal trace. The step still uses powerperiod.period.
        /// The session's maximum is (count − 1) × period × factor, so with 3 samples, period 10 and
        /// factor 1 the bar ends at 20, the last sample's time.
        /// </summary>
        private void UpdateCoreThermal()
        {
            if (timeindex < mainViewModel.FloorplanGraph.tm[0].thermalSerie.Count)
            {
                mainViewModel.FloorplanGraph.UpdateCoreTemperature(timeindex);
                mainViewModel.FloorplanGraph.floorplanModel.InvalidatePlot(true);
                //Update the progress bar
                timefactor = Convert.ToSingle(mu.unitsByAbrev[timescale.unit].c / mu.unitsByAbrev[mainViewModel.FloorplanGraph.BaseUnits[4]].c);
                UpdateProgressBar(barindex);
                pbTB.Text = "Test Time: " + String.Format("{0:0.00}", proBar.Value) + mainViewModel.FloorplanGraph.BaseUnits[4];
                barindex += mainViewModel.FloorplanGraph.powerperiod.period * timefactor;
                timeindex++;
            }
            else
            {
                CountTimer.Stop();
                playspeed = 2.0;
                timeindex = 0; barindex = 0.0;
                timescale = new TimeScale();
                SetButtons(false);
            }
        }

        /// <summary>
        /// Writes directly when on the UI thread; otherwise it marshals the write through
        /// Dispatcher.Invoke and waits for it.
        /// </summary>
        public void UpdateProgressBar(double value)
        {
            if (this.CheckAccess())
                proBar.Value = value;
            else
            {
                this.Dispatcher.Invoke(new Action(() => proBar.Value = value));
            }
        }

        /// <summary>
        /// Opens one of three schedule views. Each clears the graph and both statistic boxes first.
        /// The plain schedule hides the statistics group, and the annotated views show it with a
        /// matching header. currentSG is set before the file is read, so the unit combobox redraws
        /// the view even if this read failed.
        /// </summary>
        private void ListViewGraph_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            ListView listView = e.OriginalSource as ListView;            
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            if (listViewItem != null)
            {
                if (listViewItem.Name == "scheduleGraph")
                {
                    currentSG = "scheduleGraph";
                    mainViewModel.Graph.ClearModel();
                    ScheduleStats.Text = "";
                    Stats.Text = "";
                    if (groupStats.Visibility == Visibility.Visible)
                        groupStats.Visibility = Visibility.Hidden;
                    showScheduleGraph();
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                if (listViewItem.Name == "PowerAnnotatedSchedule")
                {
                    currentSG = "PowerAnnotatedSchedule";
                    mainViewModel.Graph.ClearModel();
                    ScheduleStats.Text = "";
                    groupHeader.Text = "Power - related Statistics";
                    Stats.Text = "";
                    if (groupStats.Visibility == Visibility.Hidden)
                        groupStats.Visibility = Visibility.Visible;
                    showPowerAnnotatedSchedule();
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                if (listViewItem.Name == "ThermalAnnotatedSchedule")
                {
                    currentSG = "ThermalAnnotatedSchedule";
                    mainViewModel.Graph.ClearModel();
                    ScheduleStats.Text = "";
                    groupHeader.Text = "Thermal - related Statistics";
                    Stats.Text = "";
                    if (groupStats.Visibility == Visibility.Hidden)
                        groupStats.Visibility = Visibility.Visible;
                    showThermalAnnotatedSchedule();
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }

            }
        }        
        private void showScheduleGraph()
        {
            // If readTestsFromFile returns false, the cleared graph and the current tab stay as
            // they are. Otherwise the statistic lines are appended, one per line, to the box the
            // caller cleared.
            bool checksread = mainViewModel.Graph.readTestsFromFile();
            if (checksread)
            {
                mainViewModel.Graph.includePower = false;
                mainViewModel.Graph.FromItems();
                mainViewModel.Graph.scheduleModel.InvalidatePlot(true);
                //statistics
                if (mainViewModel.Graph.ScheduleStatistics.Count > 0)
                {
                    foreach (string statItem in mainViewModel.Graph.ScheduleStatistics)
                        ScheduleStats.Text += statItem + "\n";
                }

                scheduleTab.Focus();
            }
        }
        private void showPowerAnnotatedSchedule()
        {
            // The power annotation turns thermal off and power on before the items are built; the
            // power statistics go into the second box.
            bool checksread = mainViewModel.Graph.readTestsFromFile();
            if (checksread)
            {
                mainViewModel.Graph.includeThermal = false;
                mainViewModel.Graph.includePower = true;
                mainViewModel.Graph.FromItems();
                mainViewModel.Graph.scheduleModel.InvalidatePlot(true);
                //statistics
                if (mainViewModel.Graph.ScheduleStatistics.Count > 0)
                {
                    foreach (string statItem in mainViewModel.Graph.ScheduleStatistics)
                        ScheduleStats.Text += statItem + "\n";
                }
                if (mainViewModel.Graph.PowerStatistics.Count > 0)
                {
                    foreach (string statItem in mainViewModel.Graph.PowerStatistics)
                        Stats.Text += statItem + "\n";
                }
                scheduleTab.Focus();
            }
        }
        private void showThermalAnnotatedSchedule()
        {
            // The thermal annotation mirrors the power view with the two flags swapped.
            bool checksread = mainViewModel.Graph.readTestsFromFile();
            if (checksread)
            {
                mainViewModel.Graph.includePower = false;
                mainViewModel.Graph.includeThermal = true;
                mainViewModel.Graph.FromItems();
                mainViewModel.Graph.scheduleModel.InvalidatePlot(true);
                //statistics
                if (mainViewModel.Graph.ScheduleStatistics.Count > 0)
                {
                    foreach (string statItem in mainViewModel.Graph.ScheduleStatistics)
                        ScheduleStats.Text += statItem + "\n";
                }
                if (mainViewModel.Graph.ThermalStatistics.Count > 0)
                {
                    foreach (string statItem in mainViewModel.Graph.ThermalStatistics)
                        Stats.Text += statItem + "\n";
                }
                scheduleTab.Focus();
            }
        }
        
        /// <summary>
        /// Each item clears the list source and the model, then loads its file. Only when the file
        /// opened are the list rebound, the plot redrawn and currentPG updated, so a cancelled or
        /// failed open keeps the previous currentPG.
        /// </summary>
        private void ListViewPower_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool openFile = false;
            
            ListView listView = e.OriginalSource as ListView;
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            if (listViewItem != null)
             {
                   
                if (listViewItem.Name == "powerGraph")
                {
                    PowerTraceList.ItemsSource = null;
                    mainViewModel.PowerGraph.ClearModel();
                    openFile = mainViewModel.PowerGraph.showpmTotalPower();
                    if (openFile)
                    {
                        currentPG = "powerGraph";
                        PowerTraceList.ItemsSource = mainViewModel.PowerGraph.pm;
                        mainViewModel.PowerGraph.powerModel.InvalidatePlot(true);
                        powerTab.Focus();
                    }
                        

                }
                else if (listViewItem.Name == "socptraceGraph")
                {
                    PowerTraceList.ItemsSource = null;
                    mainViewModel.PowerGraph.ClearModel();
                    openFile = mainViewModel.PowerGraph.showpmSoCPower();
                    if (openFile)
                    {
                        currentPG = "socptraceGraph";
                        PowerTraceList.ItemsSource = mainViewModel.PowerGraph.pm;
                        mainViewModel.PowerGraph.powerModel.InvalidatePlot(true);
                        powerTab.Focus();
                    }
                }
                else if (listViewItem.Name == "coreptraceGraph")
                {
                    PowerTraceList.ItemsSource = null;
                    mainViewModel.PowerGraph.ClearModel(); 
                    openFile = mainViewModel.PowerGraph.showpmCorePower();
                    if (openFile)
                    {
                        currentPG = "coreptraceGraph";
                        PowerTraceList.ItemsSource = mainViewModel.PowerGraph.pm;
                        mainViewModel.PowerGraph.powerModel.InvalidatePlot(true);
                        powerTab.Focus();
                    }

                }
                   
                if (listViewItem.IsSelected)
                    listView.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Thermal counterpart of ListViewPower_SelectionChanged, in the same order: clear, load,
        /// then rebind and record currentTG only when the file opened.
        /// </summary>
        private void ListViewThermal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool openFile = false;
            
            ListView listView = e.OriginalSource as ListView;
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            if (listViewItem != null)
            {
                if (listViewItem.Name == "thermalGraph")
                {
                    ThermalTraceList.ItemsSource = null;
                    mainViewModel.ThermalGraph.ClearModel();
                    openFile = mainViewModel.ThermalGraph.showtmTotalthermal();
                    if (openFile)
                    {
                        currentTG = "thermalGraph";
                        ThermalTraceList.ItemsSource = mainViewModel.ThermalGraph.tm;
                        mainViewModel.ThermalGraph.thermalModel.InvalidatePlot(true);
                        thermalTab.Focus();
                    }


                }
                else if (listViewItem.Name == "socttraceGraph")
                {
                    ThermalTraceList.ItemsSource = null;
                    mainViewModel.ThermalGraph.ClearModel();
                    openFile = mainViewModel.ThermalGraph.showtmSoCthermal();
                    if (openFile)
                    {
                        currentTG = "socttraceGraph";
                        ThermalTraceList.ItemsSource = mainViewModel.ThermalGraph.tm;
                        mainViewModel.ThermalGraph.thermalModel.InvalidatePlot(true);
                        thermalTab.Focus();
                    }
                }
                else if (listViewItem.Name == "corettraceGraph")
                {
                    ThermalTraceList.ItemsSource = null;
                    mainViewModel.ThermalGraph.ClearModel();
                    openFile = mainViewModel.ThermalGraph.showtmCorethermal();
                    if (openFile)
                    {
                        currentTG = "corettraceGraph";
                        ThermalTraceList.ItemsSource = mainViewModel.ThermalGraph.tm;
                        mainViewModel.ThermalGraph.thermalModel.InvalidatePlot(true);
                        thermalTab.Focus();
                    }

                }

                if (listViewItem.IsSelected)
                    listView.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Records currentFG, which also tells the CountTimer tick which update to run, then opens
        /// the view with an empty path. FUCombobox_SelectionChanged calls the same views with the
        /// loaded SoCName to redraw that design.
        /// </summary>
        private void ListViewFloorplanGraph_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView listView = e.OriginalSource as ListView;
            ListViewItem listViewItem = listView.SelectedItem as ListViewItem;
            if (listViewItem != null)
            {
                if (listViewItem.Name == "floorplanGraph")
                {
                    currentFG = "floorplanGraph";
                    showFloorplanGraph("");
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                if (listViewItem.Name == "floorplanPowerSession")
                {
                    currentFG = "floorplanPowerSession";
                    showFloorplanPowerSession("");
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                if (listViewItem.Name == "floorplanThermalSession")
                {
                    currentFG = "floorplanThermalSession";
                    showFloorplanThermalSession("");
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
                if (listViewItem.Name == "floorplanSteadyThermalSession")
                {
                    currentFG = "floorplanSteadyThermalSession"; 
                    showFloorplanSteadyThermalSession("");
                    if (listViewItem.IsSelected)
                        listView.SelectedItems.Clear();
                }
            }
        }

        /// <summary>
        /// Static floorplan: the playback buttons and the bar are collapsed, and the row above the
        /// plot shrinks to height 0. Area lines are shown when the floorplan files were read.
        /// </summary>
        private void showFloorplanGraph(string flpFile)
        {
            bool checksread;

            proBar.Value = 0;
            proBar.Maximum = 0;
            btInc.Visibility = Visibility.Collapsed;
            btDec.Visibility = Visibility.Collapsed;
            btStart.Visibility = Visibility.Collapsed;
            btStopF.Visibility = Visibility.Collapsed;
            proBar.Visibility = Visibility.Collapsed;
            grid5.RowDefinitions[0].Height = new GridLength(0);

            mainViewModel.FloorplanGraph.ClearModel();
            FloorPlanstats.Text = "";
            checksread = mainViewModel.FloorplanGraph.SoC2DreadFloorplanFromFiles(flpFile);
            if (checksread)
            {
                mainViewModel.FloorplanGraph.FromItems();
                mainViewModel.FloorplanGraph.floorplanModel.InvalidatePlot(true);
                //statistics
                if (mainViewModel.FloorplanGraph.areainfo.Count > 0)
                {
                    foreach (string statItem in mainViewModel.FloorplanGraph.areainfo)
                        FloorPlanstats.Text += statItem + "\n";
                }

                floorplanTab.Focus();
            }
        }

        /// <summary>
        /// Animated power view. The timer is stopped first so a running session does not tick into
        /// the new model. Playback controls appear in a row of height 50, and the bar keeps maximum
        /// 1 until data is read. Once the SoC's timescale passes its check and FromItemsPower sets
        /// includePower, the maximum becomes sample count × period × timefactor, e.g. 100 × 5 × 1 =
        /// 500, and the timer starts. A failed timescale check shows its message, and with
        /// includePower false nothing more happens.
        /// </summary>
        private void showFloorplanPowerSession(string flpFile)
        {
            CountTimer.Stop();
            bool checksread;
            SetButtons(true);
            playspeed = 2.0;
            grid5.RowDefinitions[0].Height = new GridLength(50);
            btStart.Visibility = Visibility.Visible;
            btStopF.Visibility = Visibility.Visible;
            btInc.Visibility = Visibility.Visible;
            btDec.Visibility = Visibility.Visible;
            pbTB.Text = "Test Time: ";
            proBar.Value = 0;
            proBar.Minimum = 0;
            proBar.Maximum = 1;
            proBar.Visibility = Visibility.Visible;
            mainViewModel.FloorplanGraph.ClearModel();
            FloorPlanstats.Text = "";
            checksread = mainViewModel.FloorplanGraph.SoC2DreadFloorplanFromFiles(flpFile);
            if (checksread)
            {
                string[] results = sycheck.checkTimeScale(mainViewModel.FloorplanGraph.SoCName);
                if (results[0] == "OK")
                {
                    mainViewModel.FloorplanGraph.FromItemsPower();
                    if (mainViewModel.FloorplanGraph.includePower)
                    {
                        mainViewModel.FloorplanGraph.floorplanModel.InvalidatePlot(true);
                        //statistics
                        if (mainViewModel.FloorplanGraph.areainfo.Count > 0)
                        {
                            foreach (string statItem in mainViewModel.FloorplanGraph.areainfo)
                                FloorPlanstats.Text += statItem + "\n";
                        }
                        floorplanTab.Focus();
                        //PowerSession
                        //Obtain time factor
                        timescale = sycheck.getTimeScale(mainViewModel.FloorplanGraph.SoCName);
                        timefactor = Convert.ToSingle(mu.unitsByAbrev[timescale.unit].c / mu.unitsByAbrev[mainViewModel.FloorplanGraph.BaseUnits[4]].c);
                        proBar.Maximum = mainViewModel.FloorplanGraph.pm[0].powerSerie.Count * mainViewModel.FloorplanGraph.powerperiod.period * timefactor;
                        barindex = 0.0000;
                        pbTB.Text = "Test Time: " + String.Format("{0:0.00}", proBar.Value) + baseunits[4];
                        CountTimer.Start();
                    }

                }
                else
                    MessageBox.Show(results[1], "Error");
            }
        }

        /// <summary>
        /// Thermal version of the power session. It needs includeThermal from FromItemsThermal, and
        /// its maximum uses one sample fewer; see UpdateCoreThermal.
        /// </summary>
        private void showFloorplanThermalSession(string flpFile)
        {
            CountTimer.Stop();
            bool checksread;
            SetButtons(true);
            playspeed = 2.0;
            grid5.RowDefinitions[0].Height = new GridLength(50);
            btStart.Visibility = Visibility.Visible;
            btStopF.Visibility = Visibility.Visible;
            btInc.Visibility = Visibility.Visible;
            btDec.Visibility = Visibility.Visible;

            pbTB.Text = "Test Time: ";
            proBar.Value = 0;
            proBar.Minimum = 0;
            proBar.Maximum = 1;
            proBar.Visibility = Visibility.Visible;

            mainViewModel.FloorplanGraph.ClearModel();
            FloorPlanstats.Text = "";
            checksread = mainViewModel.FloorplanGraph.SoC2DreadFloorplanFromFiles(flpFile);
            if (checksread)
            {
                string[] results = sycheck.checkTimeScale(mainViewModel.FloorplanGraph.SoCName);
                if (results[0] == "OK")
                {
                    mainViewModel.FloorplanGraph.FromItemsThermal();
                    if (mainViewModel.FloorplanGraph.includeThermal)
                    {
                        mainViewModel.FloorplanGraph.floorplanModel.InvalidatePlot(true);
                        //statistics
                        if (mainViewModel.FloorplanGraph.areainfo.Count > 0)
                        {
                            foreach (string statItem in mainViewModel.FloorplanGraph.areainfo)
                                FloorPlanstats.Text += statItem + "\n";
                        }
                        floorplanTab.Focus();
                        //ThermalSession
                        //Obtain time factor
                        timescale = sycheck.getTimeScale(mainViewModel.FloorplanGraph.SoCName);
                        timefactor = Convert.ToSingle(mu.unitsByAbrev[timescale.unit].c / mu.unitsByAbrev[mainViewModel.FloorplanGraph.BaseUnits[4]].c);
                        proBar.Maximum = (mainViewModel.FloorplanGraph.tm[0].thermalSerie.Count - 1) * mainViewModel.FloorplanGraph.powerperiod.period * timefactor;
                        barindex = 0.0000;
                        pbTB.Text = "Test Time: " + String.Format("{0:0.00}", proBar.Value) + baseunits[4];
                        CountTimer.Start();
                    }

                }
                else
                    MessageBox.Show(results[1], "Error");
            }
        }

        /// <summary>
        /// Steady thermal view without playback. It has the same layout as the static floorplan,
        /// with the items built by FromItemsSteady.
        /// </summary>
        private void showFloorplanSteadyThermalSession(string flpFile)
        {
            bool checksread;

            proBar.Value = 0;
            proBar.Maximum = 0;
            btInc.Visibility = Visibility.Collapsed;
            btDec.Visibility = Visibility.Collapsed;
            btStart.Visibility = Visibility.Collapsed;
            btStopF.Visibility = Visibility.Collapsed;
            proBar.Visibility = Visibility.Collapsed;
            grid5.RowDefinitions[0].Height = new GridLength(0);

            mainViewModel.FloorplanGraph.ClearModel();
            FloorPlanstats.Text = "";
            checksread = mainViewModel.FloorplanGraph.SoC2DreadFloorplanFromFiles(flpFile);
            if (checksread)
            {
                mainViewModel.FloorplanGraph.FromItemsSteady();
                mainViewModel.FloorplanGraph.floorplanModel.InvalidatePlot(true);
                //statistics
                if (mainViewModel.FloorplanGraph.areainfo.Count > 0)
                {
                    foreach (string statItem in mainViewModel.FloorplanGraph.areainfo)
                        FloorPlanstats.Text += statItem + "\n";
                }

                floorplanTab.Focus();
            }
        }

        /// <summary>
        /// Shared Checked handler that branches on the box's Name. checkPower turns power traces on
        /// and enables the limit inputs, and enablePtrace enables the period inputs.
        /// checkNotifications builds a new notifier, because the old one is closed on uncheck, and
        /// shows the tray icon. checkAlgorithm switches from the greedy option to the SA combobox.
        /// enableInterval disables the period inputs.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = e.OriginalSource as CheckBox;
            if (checkBox.Name == "checkPower")
            {
                enablePtrace.IsChecked = true;
                PowerCombobox.IsEnabled = true;
                PowerLimit.IsEnabled = true;
                CPowerUnit.IsEnabled = true;
            }
            if (checkBox.Name == "enablePtrace") 
            {
                tbperiod.IsEnabled = true;
                CTimeUnit.IsEnabled = true;
            }
            if (checkBox.Name == "checkNotifications")
            {
                //Renew TDMScheduler Taskbar Notifier
                taskbarNotifier = new TDMSchedulerTaskbarNotifier();
                taskbarNotifier.Show();
                NotifyIcon.Visibility = Visibility.Visible;
            }
            if (checkBox.Name == "checkAlgorithm")
            {
                GreedyImp.IsEnabled = false;
                SAImpCombobox.IsEnabled = true;
            }
            if (checkBox.Name == "enableInterval")
            {
                tbperiod.IsEnabled = false;
                CTimeUnit.IsEnabled = false;
            }
        }
        /// <summary>
        /// Reverses the Checked branches. Turning traces off also unchecks checkPower and
        /// enhotspot, so neither stays on without traces; in turn, checkPower and
        /// Hotspot_CheckBox_Checked switch traces back on.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = e.OriginalSource as CheckBox;
            if (checkBox.Name == "checkPower")
            {
                enablePtrace.IsChecked = false;                
                PowerCombobox.IsEnabled = false;
                PowerLimit.IsEnabled = false;
                CPowerUnit.IsEnabled = false;
            }
            if (checkBox.Name == "enablePtrace")
            {
                checkPower.IsChecked = false;                
                enhotspot.IsChecked = false;
                tbperiod.IsEnabled = false;
                CTimeUnit.IsEnabled = false;
            }
            if (checkBox.Name == "checkNotifications")
            {
                NotifyIcon.Visibility = Visibility.Collapsed; 
                if (this.taskbarNotifier != null) this.taskbarNotifier.Close();
                checkNotifications.IsChecked = false;
            }
            if (checkBox.Name == "checkAlgorithm")
            {
                SAImpCombobox.IsEnabled = false;
                GreedyImp.IsEnabled = true;
            }
            if (checkBox.Name == "enableInterval")
            {
                tbperiod.IsEnabled = true;
                CTimeUnit.IsEnabled = true;
            }
        }

        /// <summary>
        /// Selects a tool path and saves it in user settings. The scheduler box stores the chosen
        /// file, while the hotspot box stores only the folder of the chosen file.
        /// </summary>
        private void console_Click(object sender, RoutedEventArgs e)
        {
            Button button = e.OriginalSource as Button;
            string result = "";
            OpenFileDialog dialog = new OpenFileDialog();
            if(button.Name == "SchedulerPath")
                 dialog.Filter = "Scheduler Path|*.exe|WSL Console File|*.*";
            else
                dialog.Filter = "Hotspot Config File|*.config|WSL Console File|*.*";
            bool? userClickedOK = dialog.ShowDialog();
            if (userClickedOK == true)
            {
                result = dialog.FileName;
                if (result != null)
                {
                    if (button.Name == "SchedulerPath")
                    {
                        process.Text = result;
                        Properties.Settings.Default.schedulerpath = result;
                        Properties.Settings.Default.Save();
                    }
                    else
                    if (button.Name == "HotspotPath")
                    {
                        hotspot.Text = Path.GetDirectoryName(result);
                        Properties.Settings.Default.hotspotpath = Path.GetDirectoryName(result);
                        Properties.Settings.Default.Save();
                    }
                        
                }
            }
        }

        /// <summary>
        /// Changes the account email or password through stored procedures. The email must match
        /// the pattern: a letter first, then letters, digits, underscores, dots or dashes ending in
        /// a letter or digit, an '@', and a domain ending in a dot and letters. n is the
        /// affected-row count. Only exactly one updated row counts as success, and a database
        /// exception leaves n at 0.
        /// </summary>
        private void update_Click(object sender, RoutedEventArgs e)
        {
            Button button = e.OriginalSource as Button;
            CryptoEngine crypt = new CryptoEngine();
            int n = 0;// for checking "CommandExecuteNonQuery "
            if (button.Name == "UserEmail")
            {
                
                if (email.Text.Length == 0) // check weather "user id textbox" is empty or not by checking text length.
                {
                    MessageBox.Show("Enter an email.", "Troubleshooting", MessageBoxButton.OK);
                    email.Background = Brushes.Red;
                    email.Focus();
                }
                // Check email pattern
                else if (!Regex.IsMatch(email.Text,
                     @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$"))
                {
                    MessageBox.Show("Enter a valid email.", "Troubleshooting", MessageBoxButton.OK);
                    email.Background = Brushes.Red;
                    email.Select(0, email.Text.Length);
                    email.Focus();
                }
                else
                {
                    email.Background = Brushes.Green;

                    var connection = new DBconnection();// database connectivity using singleton class
                    connection.connection();//Calling Connection method From "my Database class"

                    SqlCommand cmd1 = new SqlCommand("user_Sp_Update_email", connection.con);// calling stored procedure "user_Sp_Update_email"
                    cmd1.CommandType = CommandType.StoredProcedure;

                    //we used AddWithValue <for sending Parameters>
                    cmd1.Parameters.AddWithValue("@UserIdNew", email.Text.Trim());//passing TextBox value to CommandExecuteNonQueryProcedure
                    cmd1.Parameters.AddWithValue("@UserIdOld", USEREMAIL);
                    try
                    {
                        n = cmd1.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Cannot connect to Database.", "Troubleshooting", MessageBoxButton.OK);
                    }

                    // On success a new login window opens, and this window's Close goes through
                    // Window_Closing. With reallyCloseWindow false the window is only hidden, so
                    // the application keeps running.
                    if (n == 1)// check weather CommandExecuteNonQuery executed or not
                    {
                        USEREMAIL = email.Text.Trim();
                        LoginWindow window = new LoginWindow();
                        window.Show();
                        this.Close();
                    }
                }
            }
            else if (button.Name == "UserPwd")
            {
                // The password may not be empty or contain a space, either quote, a backtick or a
                // backslash, and it must equal the confirmation box. It is passed through
                // KeyEncrypt before it is sent.
                if (pwd1.Password.Length == 0 || pwd1.Password.Contains(" ") || pwd1.Password.Contains("'") || pwd1.Password.Contains("\"") || pwd1.Password.Contains("`") || pwd1.Password.Contains("\\"))
                {
                    MessageBox.Show("Enter a valid password.", "Troubleshooting", MessageBoxButton.OK);
                    pwd1.Background = Brushes.Red;
                    pwd1.Focus();
                }
                else if (pwd1.Password != pwd2.Password)
                {
                    MessageBox.Show("Retype correctly your Password.", "Troubleshooting", MessageBoxButton.OK);
                    pwd1.Background = Brushes.Red;
                    pwd2.Background = Brushes.Red;
                    pwd1.Focus();
                }
                else
                {
                    pwd1.Background = Brushes.Green;
                    pwd2.Background = Brushes.Green;


                    var connection = new DBconnection();// database connectivity using singleton class
                    connection.connection();//Calling Connection method From "my Database class"

                    SqlCommand cmd1 = new SqlCommand("user_Sp_Update_pwd", connection.con);// calling stored procedure "user_Sp_Update_pwd"
                    cmd1.CommandType = CommandType.StoredProcedure;

                    //we used AddWithValue <for sending Parameters>
                    cmd1.Parameters.AddWithValue("@pwd", crypt.KeyEncrypt(pwd1.Password));//passing TextBox value to CommandExecuteNonQueryProcedure
                    cmd1.Parameters.AddWithValue("@UserId", USEREMAIL);
                    try
                    {
                        n = cmd1.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Cannot connect to Database.", "Troubleshooting", MessageBoxButton.OK);
                    }

                    if (n == 1)// check weather CommandExecuteNonQuery executed or not
                    {                        
                        LoginWindow window = new LoginWindow();
                        window.Show();
                        this.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Checking hotspot also turns enablePtrace on, and it enables the grid and initial
        /// temperature inputs.
        /// </summary>
        private void Hotspot_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            enablePtrace.IsChecked = true;
            enGrid.IsEnabled = true;
            HinitTemp.IsEnabled = true;
        }
        /// <summary>
        /// Disables the grid and initial temperature inputs without changing their values.
        /// </summary>
        private void Hotspot_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            enGrid.IsEnabled = false;
            HinitTemp.IsEnabled = false;
        }

        /// <summary>
        /// Matching on the item's content text, it shows the power limit and its unit for the
        /// overall option and hides them for the per-island option. The PowerLimit null test covers
        /// a selection event that arrives before InitializeComponent has assigned that element.
        /// </summary>
        private void PowerCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = e.OriginalSource as ComboBox;
            ComboBoxItem comboboxItem = combobox.SelectedItem as ComboBoxItem;
            if (comboboxItem != null)
            {
                if (PowerLimit != null)
                {
                    if (comboboxItem.Content.ToString() == "Overall Power Limit")
                    {
                        if (PowerLimit.Visibility == Visibility.Collapsed)
                            PowerLimit.Visibility = Visibility.Visible;
                        if (CPowerUnit.Visibility == Visibility.Collapsed)
                            CPowerUnit.Visibility = Visibility.Visible;

                    }
                    if (comboboxItem.Content.ToString() == "Power Limit per Island")
                    {
                        if (PowerLimit.Visibility == Visibility.Visible)
                            PowerLimit.Visibility = Visibility.Collapsed;
                        if (CPowerUnit.Visibility == Visibility.Visible)
                            CPowerUnit.Visibility = Visibility.Collapsed;
                    }
                }

            }
        }

        private void btClear_Click(object sender, RoutedEventArgs e)
        {
            ClearOutputCommand_Executed();
        }
        /// <summary>
        /// Clears the console and writes the ready banner again.
        /// </summary>
        private void ClearOutputCommand_Executed()
        {
            consoleControl.ClearOutput();
            consoleControl.WriteOutput("Ready to play\n", Colors.White);
            consoleControl.WriteOutput("\n", Colors.White);
        }
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            StopProcessCommand_Executed();
        }
        /// <summary>
        /// Stops whatever the console runs and drops a pending floorplan and the first two thermal
        /// stages. The stored hotspot parameters are replaced by a new 5-slot array, and the
        /// process list is emptied.
        /// </summary>
        private void StopProcessCommand_Executed()
        {
            consoleControl.StopProcess();
            UpdateProcessState();
            //Reset Hotspot state flags
            if (floorplanFLAG)
            {
                floorplanFLAG = false;
                dataIPSoC.clear();
            }
            if ((hotspotFirstFLAG)|| (hotspotSecondFLAG))
            {
                hotspotFirstFLAG = false; hotspotSecondFLAG = false; hotspotSOC = "";
                sycheck.SCResults.HOTSPOTPARAMETERS = new string[5];
                executeHotspot = new List<ProcessStartInfo>();
            }
        }
        private void btCMD_Click(object sender, RoutedEventArgs e)
        {
            StartCommandPromptCommand_Executed();
        }

        /// <summary>
        /// Opens an interactive cmd.exe in the console. While it runs, ProcessState starts with
        /// "Running", so the poll holds back any pending job stage.
        /// </summary>
        private void StartCommandPromptCommand_Executed()
        {
            consoleControl.StartProcess("cmd.exe", "");
            UpdateProcessState();
        }

        /// <summary>
        /// Applies a unit to the schedule graph. The MetricUnit flags decide the slot: FREQUENCY to
        /// 3, TIME to 4 and POWER to 5, matching the order of baseunits. The current view is then
        /// rebuilt. Its file names are saved before ClearModel and written back afterward so the
        /// redraw reads the same files.
        /// </summary>
        private void SUCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = e.OriginalSource as ComboBox;
            ComboBoxItem comboboxItem = combobox.SelectedItem as ComboBoxItem;
            if (comboboxItem != null)
             {
                MetricUnit selectedunit = mu.unitsByAbrev[comboboxItem.Content.ToString()];
                if (selectedunit.FREQUENCY == 1) mainViewModel.Graph.BaseUnits[3] = selectedunit.abbrev;
                if (selectedunit.TIME == 1) mainViewModel.Graph.BaseUnits[4] = selectedunit.abbrev;
                if (selectedunit.POWER == 1) mainViewModel.Graph.BaseUnits[5] = selectedunit.abbrev;

            }
            //currentSG switch
            if (currentSG == "scheduleGraph")
            {
                string tmpsoc = mainViewModel.Graph.SoCName;
                mainViewModel.Graph.ClearModel();
                ScheduleStats.Text = "";
                Stats.Text = "";
                if (groupStats.Visibility == Visibility.Visible)
                    groupStats.Visibility = Visibility.Hidden;
                mainViewModel.Graph.SoCName = tmpsoc;
                showScheduleGraph();
            }
            if (currentSG == "PowerAnnotatedSchedule")
            {
                string tmpsoc = mainViewModel.Graph.SoCName; //schedule
                string tmpsocpow = mainViewModel.Graph.SoCPowerName; //power annotated
                mainViewModel.Graph.ClearModel();
                ScheduleStats.Text = "";
                Stats.Text = "";
                groupHeader.Text = "Power - related Statistics";
                if (groupStats.Visibility == Visibility.Hidden)
                    groupStats.Visibility = Visibility.Visible;
                mainViewModel.Graph.SoCName = tmpsoc;
                mainViewModel.Graph.SoCPowerName = tmpsocpow;
                showPowerAnnotatedSchedule();
            }
            if (currentSG == "ThermalAnnotatedSchedule")
            {
                string tmpsoc = mainViewModel.Graph.SoCName; //schedule
                string tmpsocpow = mainViewModel.Graph.SoCThermalName; //thermal annotated
                mainViewModel.Graph.ClearModel();
                ScheduleStats.Text = "";
                Stats.Text = "";
                groupHeader.Text = "Thermal - related Statistics";
                if (groupStats.Visibility == Visibility.Hidden)
                    groupStats.Visibility = Visibility.Visible;
                mainViewModel.Graph.SoCName = tmpsoc;
                mainViewModel.Graph.SoCThermalName = tmpsocpow;
                showThermalAnnotatedSchedule();
            }
        }
        /// <summary>
        /// Each row check box's DataContext is the measurement set it stands for. Checking adds
        /// that core's curve to the plot, and unchecking removes it.
        /// </summary>
        private void power_core_Checked(object checkBoxObject, RoutedEventArgs e)
        {
            mainViewModel.PowerGraph.AddCorePowerCurve(GetCorePowerSet(checkBoxObject));
        }
        private void power_core_Unchecked(object checkBoxObject, RoutedEventArgs e)
        {
            mainViewModel.PowerGraph.RemoveCorePowerCurve(GetCorePowerSet(checkBoxObject));
        }
        /// <summary>
        /// The casts throw if the sender is not a CheckBox whose DataContext is a pMeasurementSet.
        /// </summary>
        private pMeasurementSet GetCorePowerSet(object checkBoxObject)
        {
            return (pMeasurementSet)((CheckBox)checkBoxObject).DataContext;
        }

        /// <summary>
        /// Power graph units: TIME goes to slot 4 and POWER to slot 5. The current power view is
        /// then reloaded from its file through updatePowerGraphUnit.
        /// </summary>
        private void PUCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = e.OriginalSource as ComboBox;
            ComboBoxItem comboboxItem = combobox.SelectedItem as ComboBoxItem;
            if (comboboxItem != null)
            {
                MetricUnit selectedunit = mu.unitsByAbrev[comboboxItem.Content.ToString()];              
                if (selectedunit.TIME == 1) mainViewModel.PowerGraph.BaseUnits[4] = selectedunit.abbrev;
                if (selectedunit.POWER == 1) mainViewModel.PowerGraph.BaseUnits[5] = selectedunit.abbrev;

            }
            //currentPG switch
            if (currentPG == "powerGraph")
            {
                updatePowerGraphUnit(mainViewModel.PowerGraph.PowerName);                
            }
            if (currentPG == "socptraceGraph")
            {
                updatePowerGraphUnit(mainViewModel.PowerGraph.SocPtraceName);                
            }
            if (currentPG == "coreptraceGraph")
            {
                updatePowerGraphUnit(mainViewModel.PowerGraph.CorePtraceName);
                
            }

        }
        /// <summary>
        /// Reloads the file in the new units while keeping the user's curve selection. Series tags
        /// are recorded before and after the reload, and every tag that appears only after it is
        /// removed again. Example: shown before {total, c1}, after the reload {total, c1, c2, c3};
        /// c2 and c3 are removed, leaving what was shown before.
        /// </summary>
        private void updatePowerGraphUnit(string file)
        {
           
                        
            string[] oldseries = new string[mainViewModel.PowerGraph.powerModel.Series.Count];
            for (int i = 0; i < oldseries.Length; i++)
            {
                oldseries[i] = mainViewModel.PowerGraph.powerModel.Series[i].Tag.ToString();
            }
            mainViewModel.PowerGraph.SoC2DLoadpmGraphs(file);

            string[] newseries = new string[mainViewModel.PowerGraph.powerModel.Series.Count];
            for (int i = 0; i < newseries.Length; i++)
            {
                newseries[i] = mainViewModel.PowerGraph.powerModel.Series[i].Tag.ToString();
            }
            List<string> rmseries = newseries.Except(oldseries).ToList();
            foreach (var series in rmseries)
            {
                mainViewModel.PowerGraph.RemoveCorePowerCurve(mainViewModel.PowerGraph.pm.Find(x => x.coreId == series));
            }
            mainViewModel.PowerGraph.powerModel.InvalidatePlot(true);
        }
        /// <summary>
        /// Thermal check boxes work like the power ones, with a tMeasurementSet as DataContext.
        /// </summary>
        private void thermal_core_Checked(object checkBoxObject, RoutedEventArgs e)
        {
            mainViewModel.ThermalGraph.AddCorethermalCurve(GetCoreThermalSet(checkBoxObject));
        }
        private void thermal_core_Unchecked(object checkBoxObject, RoutedEventArgs e)
        {
            mainViewModel.ThermalGraph.RemoveCorethermalCurve(GetCoreThermalSet(checkBoxObject));
        }
        private tMeasurementSet GetCoreThermalSet(object checkBoxObject)
        {
            return (tMeasurementSet)((CheckBox)checkBoxObject).DataContext;
        }

        /// <summary>
        /// Thermal graph units: only TIME is applied, to slot 4, before the current thermal view is
        /// reloaded.
        /// </summary>
        private void TUCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = e.OriginalSource as ComboBox;
            ComboBoxItem comboboxItem = combobox.SelectedItem as ComboBoxItem;
            if (comboboxItem != null)
            {
                MetricUnit selectedunit = mu.unitsByAbrev[comboboxItem.Content.ToString()];               
                if (selectedunit.TIME == 1) mainViewModel.ThermalGraph.BaseUnits[4] = selectedunit.abbrev;

            }
            //currentTG switch
            if (currentTG == "thermalGraph")
            {
                updateThermalGraphUnit(mainViewModel.ThermalGraph.thermalName);
            }
            if (currentTG == "socttraceGraph")
            {
                updateThermalGraphUnit(mainViewModel.ThermalGraph.SocTtraceName);
            }
            if (currentTG == "corettraceGraph")
            {
                updateThermalGraphUnit(mainViewModel.ThermalGraph.CoreTtraceName);

            }
        }
        /// <summary>
        /// Thermal counterpart of updatePowerGraphUnit: tags that are new after the reload are
        /// removed, so the earlier curve selection survives.
        /// </summary>
        private void updateThermalGraphUnit(string file)
        {            
            string[] oldseries = new string[mainViewModel.ThermalGraph.thermalModel.Series.Count];
            for (int i = 0; i < oldseries.Length; i++)
            {
                oldseries[i] = mainViewModel.ThermalGraph.thermalModel.Series[i].Tag.ToString();
            }
            mainViewModel.ThermalGraph.SoC2DLoadtmGraphs(file);

            string[] newseries = new string[mainViewModel.ThermalGraph.thermalModel.Series.Count];
            for (int i = 0; i < newseries.Length; i++)
            {
                newseries[i] = mainViewModel.ThermalGraph.thermalModel.Series[i].Tag.ToString();
            }
            List<string> rmseries = newseries.Except(oldseries).ToList();
            foreach (var series in rmseries)
            {
                mainViewModel.ThermalGraph.RemoveCorethermalCurve(mainViewModel.ThermalGraph.tm.Find(x => x.coreId == series));
            }
            mainViewModel.ThermalGraph.thermalModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Resumes the playback timer; timeindex and barindex carry on from their current values.
        /// </summary>
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            CountTimer.Start();
        }

        /// <summary>
        /// Faster playback: the interval halves, from 2 s to 1 s to 0.5 s, with no lower bound.
        /// </summary>
        private void btInc_Click(object sender, RoutedEventArgs e)
        {
            playspeed /= 2.0;
            CountTimer.Interval = TimeSpan.FromSeconds(playspeed);
        }

        /// <summary>
        /// Slower playback: the interval grows by half, from 2 s to 3 s to 4.5 s.
        /// </summary>
        private void btDec_Click(object sender, RoutedEventArgs e)
        {
            playspeed *= 1.5;
            CountTimer.Interval = TimeSpan.FromSeconds(playspeed);
        }

        /// <summary>
        /// Pauses playback; timeindex and barindex keep their values for btStart.
        /// </summary>
        private void btStopF_Click(object sender, RoutedEventArgs e)
        {
            CountTimer.Stop();
        }

        /// <summary>
        /// Floorplan units: LENGTH 1 goes to slot 1, LENGTH 2 to slot 6, TIME to 4 and POWER to 5.
        /// The current view is then rebuilt from the loaded SoCName. For a session this sets the
        /// bar back to 0 and restarts the timer.
        /// </summary>
        private void FUCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = e.OriginalSource as ComboBox;
            ComboBoxItem comboboxItem = combobox.SelectedItem as ComboBoxItem;
            if (comboboxItem != null)
            {
                MetricUnit selectedunit = mu.unitsByAbrev[comboboxItem.Content.ToString()];
                if (selectedunit.LENGTH == 1) mainViewModel.FloorplanGraph.BaseUnits[1] = selectedunit.abbrev;
                if (selectedunit.LENGTH == 2) mainViewModel.FloorplanGraph.BaseUnits[6] = selectedunit.abbrev;
                if (selectedunit.TIME == 1) mainViewModel.FloorplanGraph.BaseUnits[4] = selectedunit.abbrev;
                if (selectedunit.POWER == 1) mainViewModel.FloorplanGraph.BaseUnits[5] = selectedunit.abbrev;

            }
            //currentFG switch
            if (currentFG == "floorplanGraph") showFloorplanGraph(mainViewModel.FloorplanGraph.SoCName);
            if (currentFG == "floorplanPowerSession") showFloorplanPowerSession(mainViewModel.FloorplanGraph.SoCName);
            if (currentFG == "floorplanThermalSession") showFloorplanThermalSession(mainViewModel.FloorplanGraph.SoCName);
            if (currentFG == "floorplanSteadyThermalSession") showFloorplanSteadyThermalSession(mainViewModel.FloorplanGraph.SoCName);
        }
        
   }
}
