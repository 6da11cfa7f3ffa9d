// Stand-in for AvalonEdit's TextEditor control (see Document.cs): a plain text box that shows
// and edits a TextDocument, wraps lines and shows line numbers. No colouring is drawn.
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : ContentControl
    {
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(TextDocument), typeof(TextEditor), new PropertyMetadata(null, (d, e) => ((TextEditor)d).OnDocumentChanged((TextDocument)e.OldValue, (TextDocument)e.NewValue)));
        public static readonly DependencyProperty WordWrapProperty = DependencyProperty.Register("WordWrap", typeof(bool), typeof(TextEditor), new PropertyMetadata(false, (d, e) => ((TextEditor)d).UpdateLayoutOptions()));
        public static readonly DependencyProperty ShowLineNumbersProperty = DependencyProperty.Register("ShowLineNumbers", typeof(bool), typeof(TextEditor), new PropertyMetadata(false, (d, e) => ((TextEditor)d).UpdateLayoutOptions()));
        /// <summary>
        /// Options and SyntaxHighlighting are stored but never read here, so spaces, tabs and
        /// colours are never drawn, unlike AvalonEdit's editor, which draws them.
        /// </summary>
        public static readonly DependencyProperty OptionsProperty = DependencyProperty.Register("Options", typeof(TextEditorOptions), typeof(TextEditor), new PropertyMetadata(null));
        public static readonly DependencyProperty SyntaxHighlightingProperty = DependencyProperty.Register("SyntaxHighlighting", typeof(IHighlightingDefinition), typeof(TextEditor), new PropertyMetadata(null));

        private readonly TextBox textBox = new TextBox { AcceptsReturn = true, AcceptsTab = true, FontFamily = new FontFamily("Consolas") };
        private readonly TextBlock lineNumbers = new TextBlock { FontFamily = new FontFamily("Consolas"), Foreground = Brushes.Gray, Margin = new Thickness(2, 1, 4, 0), TextAlignment = TextAlignment.Right };
        private bool updating;

        public TextEditor()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(lineNumbers, Dock.Left);
            panel.Children.Add(lineNumbers);
            panel.Children.Add(textBox);
            Content = new ScrollViewer { Content = panel, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            textBox.TextChanged += (s, e) =>
            {
                if (!updating && Document != null) { updating = true; Document.Text = textBox.Text; updating = false; }
                UpdateLineNumbers();
            };
            UpdateLayoutOptions();
        }

        public TextDocument Document { get { return (TextDocument)GetValue(DocumentProperty); } set { SetValue(DocumentProperty, value); } }
        public bool WordWrap { get { return (bool)GetValue(WordWrapProperty); } set { SetValue(WordWrapProperty, value); } }
        public bool ShowLineNumbers { get { return (bool)GetValue(ShowLineNumbersProperty); } set { SetValue(ShowLineNumbersProperty, value); } }
        public TextEditorOptions Options { get { return (TextEditorOptions)GetValue(OptionsProperty); } set { SetValue(OptionsProperty, value); } }
        public IHighlightingDefinition SyntaxHighlighting { get { return (IHighlightingDefinition)GetValue(SyntaxHighlightingProperty); } set { SetValue(SyntaxHighlightingProperty, value); } }

        private void OnDocumentChanged(TextDocument oldDocument, TextDocument newDocument)
        {
            if (oldDocument != null) oldDocument.TextChanged -= DocumentTextChanged;
            if (newDocument != null) newDocument.TextChanged += DocumentTextChanged;
            DocumentTextChanged(newDocument, null);
        }

        private void DocumentTextChanged(object sender, System.EventArgs e)
        {
            if (updating) return;
            updating = true;
            textBox.Text = Document != null ? Document.Text : "";
            updating = false;
        }

        private void UpdateLayoutOptions()
        {
            textBox.TextWrapping = WordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
            ((ScrollViewer)Content).HorizontalScrollBarVisibility = WordWrap ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
            // Line numbers are hidden while wrapping is on, unlike AvalonEdit, which keeps
            // numbering lines when they wrap.
            lineNumbers.Visibility = ShowLineNumbers && !WordWrap ? Visibility.Visible : Visibility.Collapsed;
            UpdateLineNumbers();
        }

        private void UpdateLineNumbers()
        {
            if (lineNumbers.Visibility != Visibility.Visible) return;
            var numbers = new StringBuilder();
            int lines = textBox.Text.Split('\n').Length;
            for (int i = 1; i <= lines; i++) numbers.Append(i).Append('\n');
            lineNumbers.Text = numbers.ToString().TrimEnd('\n');
        }
    }
}
