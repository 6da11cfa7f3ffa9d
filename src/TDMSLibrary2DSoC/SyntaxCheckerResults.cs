namespace TDMSLibrary2DSoC
{
    /// <summary>
    /// What the last checks of a design left: each check's messages (element 0 the status,
    /// element 1 "Kind:text", then further lines) and the Configuration tab's switches.
    /// </summary>
    public class SyntaxCheckerResults
    {
        public string[] SOCMESSAGES = new string[] { "", "" };
        public string[] TAMMESSAGES = new string[] { "", "" };
        public string[] INITMESSAGES = new string[] { "", "" };
        public string[] COREDATAMESSAGES = new string[] { "", "" };
        public string[] CONFIGMESSAGES = new string[] { "", "" };
        public string[] FREQCOMPMESSAGES = new string[] { "", "" };
        public string[] HOTSPOTMESSAGES = new string[] { "", "" };
        /// <summary>HotSpot settings for the later runs: WIN or WSL, HotSpot, hotfloorplan, initial temperature, grid.</summary>
        public string[] HOTSPOTPARAMETERS = new string[5];

        /// <summary>
        /// Which switches may be used, as DUT_selection assigns them: 0 state retention, 1 thermal
        /// constraint, 2 power trace, 3 intervals, 4 power constraint, 5 HotSpot, 6 (unused),
        /// 7 trace period, 8 its unit, 9 power limit kind, 10 power limit, 11 its unit, 12 limit
        /// per island, 13 wrapper impact.
        /// </summary>
        public bool[] FLAGENABLED = new bool[14];

        /// <summary>
        /// Which switches start on: 0 state retention, 1 thermal constraint, 2 power trace,
        /// 3 intervals, 4 power constraint, 5 HotSpot, 6 limit per island, 7 wrapper impact.
        /// </summary>
        public bool[] FLAGCHECKED = new bool[8];
    }
}
