using System.Collections.Generic;
using Xunit;

namespace _2DTDMScheduler.Tests
{
    public class SettingsAndConsoleTests
    {
        [Fact]
        public void ConsoleProcessStateIsAnnouncedToTheView()
        {
            var viewModel = new MainViewModel();
            var changed = new List<string>();
            viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            viewModel.ProcessState = "Running 2DTDMConsole.exe";
            Assert.Equal("Running 2DTDMConsole.exe", viewModel.ProcessState);
            Assert.Equal(new[] { "ProcessState" }, changed);
            Assert.Same(viewModel.Graph.scheduleModel, viewModel.ScheduleModel);
        }

        [Fact]
        public void ToolPathsAreKeptInTheUserSettings()
        {
            Properties.Settings.Default.schedulerpath = "/opt/tdm/2DTDMConsole.exe";
            Properties.Settings.Default.hotspotpath = "/opt/hotspot";
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
            Assert.Equal("/opt/tdm/2DTDMConsole.exe", Properties.Settings.Default.schedulerpath);
            Assert.Equal("/opt/hotspot", Properties.Settings.Default.hotspotpath);
        }
    }
}
