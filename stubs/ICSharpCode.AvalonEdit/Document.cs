// Stand-in for AvalonEdit (ICSharpCode.AvalonEdit), which no package registry serves for .NET
// Framework here. Only the members the application calls: the document, the editor options,
// the highlighting registry and a plain text-box editor. Colouring itself is left out.
using System;
using System.ComponentModel;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>The text of one open file; TextChanged fires whenever the text is replaced.</summary>
    public class TextDocument
    {
        private string text = "";

        public TextDocument() { }

        public TextDocument(string text)
        {
            this.text = text ?? "";
        }

        public string Text
        {
            get { return text; }
            set
            {
                value = value ?? "";
                if (value == text) return;
                text = value;
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler TextChanged;
    }
}

namespace ICSharpCode.AvalonEdit
{
    /// <summary>Display options shared by a document's editors.</summary>
    public class TextEditorOptions : INotifyPropertyChanged
    {
        private bool showSpaces, showTabs;

        public bool ShowSpaces
        {
            get { return showSpaces; }
            set { if (showSpaces != value) { showSpaces = value; OnPropertyChanged("ShowSpaces"); } }
        }

        public bool ShowTabs
        {
            get { return showTabs; }
            set { if (showTabs != value) { showTabs = value; OnPropertyChanged("ShowTabs"); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
