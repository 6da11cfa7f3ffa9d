using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace TDMSLibrary2DSoC
{
    public class IP2DSoC
    {
        public List<string> COREMESSAGE = new List<string>();
        public ProcessStartInfo StartInfo;
        public void clear() { throw new NotImplementedException(); }
    }

    public class createSoC
    {
        public string[] CoreDataFiles = new string[0];
        public IP2DSoC Derive2DIPSoCWFP(string socPath, string init2DPath, string hotspotPath, string[] hotspotParams) { throw new NotImplementedException(); }
        public void concludeFloorplanWFP(IP2DSoC soc) { throw new NotImplementedException(); }
    }

    public class hotspotConf2D
    {
        public hotspotConf2D(string socPath, string hotspotPath, string[] hotspotParams) { }
        public List<ProcessStartInfo> InstantTemperatureWFP() { throw new NotImplementedException(); }
        public List<ProcessStartInfo> InstantTemperatureWSL() { throw new NotImplementedException(); }
        public void WriteSoCTtotalFile(string socPath, string initTemp) { throw new NotImplementedException(); }
    }
}
