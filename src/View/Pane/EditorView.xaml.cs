using System.Windows;
using System.Windows.Controls;
using _2DTDMScheduler.TabViewModel;

namespace _2DTDMScheduler.View.Pane
{
    /// <summary>
    /// The Editor tab. The documents open at the last exit are reopened when the main window is
    /// made, and the open documents are saved as the layout when the program exits.
    /// </summary>
    public partial class EditorView : UserControl
    {
        public EditorView()
        {
            InitializeComponent();
            Workspace.This.ADLayout.LoadLayout();
            Application.Current.Exit += (s, e) => Workspace.This.ADLayout.SaveLayout();
        }
    }
}
