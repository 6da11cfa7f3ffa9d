/*
 * Holds the state the main window binds to: six notifying values for status display, plus four
 * graph objects and the OxyPlot models they own. The notifying values go through the Apex
 * ViewModel GetValue and SetValue pair. The graph and model properties are plain fields with no
 * change notification. The constructor builds each graph and copies its model reference, so the
 * view works with the same PlotModel object the graph draws into.
 */
using System.Windows;
using Apex.MVVM;

namespace _2DTDMScheduler
{
    public class MainViewModel : ViewModel
    {
        
        #region Fields

        /// <summary>
        /// Each NotifyingProperty carries its property name; the string ones start as null and
        /// TimeIndex starts as 0.
        /// </summary>
        NotifyingProperty ProcessStateProperty = new NotifyingProperty("ProcessState", typeof(string), default(string));
        NotifyingProperty MessageStateProperty = new NotifyingProperty("MessageState", typeof(string), default(string));
        NotifyingProperty EditorStateProperty = new NotifyingProperty("EditorState", typeof(string), default(string));
        NotifyingProperty EditorLineStateProperty = new NotifyingProperty("EditorLineState", typeof(string), default(string));
        NotifyingProperty CorePowerProperty = new NotifyingProperty("CorePower", typeof(string), default(string));
        NotifyingProperty TimeIndexProperty = new NotifyingProperty("TimeIndex", typeof(int), 0);

        /// <summary>
        /// These references are copied from the graph objects once in the constructor, so assigning
        /// a new graph later does not change them.
        /// </summary>
        OxyPlot.PlotModel schedulemodel, powermodel, thermalmodel, floorplanmodel;
        private scheduleGraph graph;
        private powerGraph powergraph;
        private thermalGraph thermalgraph;
        private floorplanGraph floorplangraph;

        #endregion

        #region Properties

        /// <summary>
        /// Setting this raises no property-change notification.
        /// </summary>
        public OxyPlot.PlotModel ScheduleModel
        {
            get { return schedulemodel; }
            set { schedulemodel = value; }
        }

        public OxyPlot.PlotModel PowerModel
        {
            get { return powermodel; }
            set { powermodel = value; }
        }

        public OxyPlot.PlotModel ThermalModel
        {
            get { return thermalmodel; }
            set { thermalmodel = value; }
        }

        public OxyPlot.PlotModel FloorplanModel
        {
            get { return floorplanmodel; }
            set { floorplanmodel = value; }
        }

        /// <summary>
        /// The setter goes through SetValue, where the Apex base class raises change notification
        /// for bindings.
        /// </summary>
        public string ProcessState
        {
            get { return (string)GetValue(ProcessStateProperty); }
            set { SetValue(ProcessStateProperty, value); }
        }

        public string MessageState
        {
            get { return (string)GetValue(MessageStateProperty); }
            set { SetValue(MessageStateProperty, value); }
        }

        public string EditorState
        {
            get { return (string)GetValue(EditorStateProperty); }
            set { SetValue(EditorStateProperty, value); }
        }

        public string EditorLineState
        {
            get { return (string)GetValue(EditorLineStateProperty); }
            set { SetValue(EditorLineStateProperty, value); }
        }

        public string CorePower
        {
            get { return (string)GetValue(CorePowerProperty); }
            set { SetValue(CorePowerProperty, value); }
        }

        public int TimeIndex
        {
            get { return (int)GetValue(TimeIndexProperty); }
            set { SetValue(TimeIndexProperty, value); }
        }

        public scheduleGraph Graph
        {
            get { return graph; }
            set { graph = value; }
        }

        public powerGraph PowerGraph
        {
            get { return powergraph; }
            set { powergraph = value; }
        }

        public thermalGraph ThermalGraph
        {
            get { return thermalgraph; }
            set { thermalgraph = value; }
        }

        public floorplanGraph FloorplanGraph
        {
            get { return floorplangraph; }
            set { floorplangraph = value; }
        }

        #endregion

        /// <summary>
        /// The graphs are built before their models are read, because a graph creates its model in
        /// its own constructor, as powerGraph does. The four assignments then copy those
        /// references.
        /// </summary>
        public MainViewModel()
        {
            Graph = new scheduleGraph();
            PowerGraph = new powerGraph();
            ThermalGraph = new thermalGraph();
            FloorplanGraph = new floorplanGraph();
            ScheduleModel = Graph.scheduleModel;
            PowerModel = PowerGraph.powerModel;
            ThermalModel = ThermalGraph.thermalModel;
            FloorplanModel = FloorplanGraph.floorplanModel;
            
            StartCommandPromptCommand = new Command(() => { }, true);
            StartNewProcessCommand = new Command(() => { }, true);
            StopProcessCommand = new Command(() => { }, true);
            ClearOutputCommand = new Command(() => { }, true);
        }

        #region Commands
        /// <summary>
        /// The setters are private, so only the constructor assigns these.
        /// </summary>
        public Command StartCommandPromptCommand { get; private set; }

        public Command StartNewProcessCommand { get; private set; }

        public Command StopProcessCommand { get; private set; }

        public Command ClearOutputCommand { get; private set; }
        #endregion
    }
}
