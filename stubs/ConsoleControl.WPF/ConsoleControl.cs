// Stand-in for ConsoleControl.WPF, which no package registry serves. A control that shows
// coloured output and runs one process at a time: its standard output and error appear as they
// come, and a line typed into the input box is sent to its standard input.
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace ConsoleControl.WPF
{
    /// <summary>The process the console runs, and what it was started from.</summary>
    public class ProcessInterface
    {
        public Process Process { get; internal set; }
        public string ProcessFileName { get; internal set; } = "";

        public bool IsProcessRunning
        {
            get
            {
                try { return Process != null && !Process.HasExited; }
                catch (InvalidOperationException) { return false; }
            }
        }
    }

    public class ConsoleControl : UserControl
    {
        private readonly RichTextBox output = new RichTextBox { IsReadOnly = true, Background = Brushes.Black, FontFamily = new FontFamily("Consolas"), VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private readonly TextBox input = new TextBox { Background = Brushes.Black, Foreground = Brushes.White, FontFamily = new FontFamily("Consolas") };

        public ConsoleControl()
        {
            output.Document.Blocks.Clear();
            var panel = new DockPanel();
            DockPanel.SetDock(input, Dock.Bottom);
            panel.Children.Add(input);
            panel.Children.Add(output);
            Content = panel;
            input.KeyDown += (s, e) =>
            {
                if (e.Key != Key.Enter || !IsProcessRunning) return;
                WriteOutput(input.Text + "\n", Colors.White);
                ProcessInterface.Process.StandardInput.WriteLine(input.Text);
                input.Clear();
            };
        }

        public ProcessInterface ProcessInterface { get; } = new ProcessInterface();

        public bool IsProcessRunning { get { return ProcessInterface.IsProcessRunning; } }

        public void WriteOutput(string text, Color color)
        {
            if (!Dispatcher.CheckAccess()) { Dispatcher.BeginInvoke(new Action(() => WriteOutput(text, color))); return; }
            var paragraph = output.Document.Blocks.LastBlock as Paragraph;
            if (paragraph == null) { paragraph = new Paragraph { Margin = new Thickness(0) }; output.Document.Blocks.Add(paragraph); }
            paragraph.Inlines.Add(new Run(text) { Foreground = new SolidColorBrush(color) });
            output.ScrollToEnd();
        }

        public void ClearOutput()
        {
            output.Document.Blocks.Clear();
        }

        /// <summary>Starts a process with redirected streams; a console runs one process at a time.</summary>
        public void StartProcess(string fileName, string arguments)
        {
            if (IsProcessRunning) StopProcess();
            var process = new Process
            {
                StartInfo = new ProcessStartInfo(fileName, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                },
                EnableRaisingEvents = true,
            };
            process.OutputDataReceived += (s, e) => { if (e.Data != null) WriteOutput(e.Data + "\n", Colors.White); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) WriteOutput(e.Data + "\n", Colors.Red); };
            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                WriteOutput("Cannot start " + fileName + ": " + ex.Message + "\n", Colors.Red);
                return;
            }
            ProcessInterface.Process = process;
            ProcessInterface.ProcessFileName = fileName;
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public void StopProcess()
        {
            if (IsProcessRunning)
            {
                try { ProcessInterface.Process.Kill(); } catch (InvalidOperationException) { }
            }
        }
    }
}
