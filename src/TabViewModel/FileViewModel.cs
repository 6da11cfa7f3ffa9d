/*
 * Holds one open document for the editor: its path, its TextDocument, its display options and the
 * text of its last syntax check, each raised through PropertyChanged for binding. A TextChanged
 * handler on the current TextDocument sets IsDirty. IsDirty and FilePath both re-raise FileName,
 * so the tab title tracks them, and FilePath also re-raises HighlightDef, which is recomputed from
 * the extension on every read. The save, save-as, close and check commands are created on first
 * use and hand this document to Workspace.This.
 */
using System.IO;
using System.Windows.Input;
using _2DTDMScheduler.AvalonCommand;
using _2DTDMScheduler.TabViewModel.Base;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;

namespace _2DTDMScheduler.TabViewModel
{
    /// <summary>One document open in the editor: its file, its text, its options and its last syntax check.</summary>
    public class FileViewModel : ViewModelBase
    {
        /// <summary>
        /// The counter is shared by all instances, and each new document takes the next value: the
        /// first untitled one is Noname1, the next Noname2.
        /// </summary>
        private static int untitled;
        private readonly string untitledName;
        private string filePath;
        private TextDocument document;
        private bool isDirty, wordWrap, showLineNumbers = true;
        private string errorColorLineDef = "";
        private RelayCommand saveCommand, saveAsCommand, closeCommand, checkCommand;

        /// <summary>An empty, unsaved document.</summary>
        public FileViewModel()
        {
            // This also runs for loaded files, because the file constructor chains here, so
            // opening a file uses up a number too: open one file, then create a new document, and
            // the new one is Noname2.
            untitledName = "Noname" + (++untitled);
            Document = new TextDocument();
        }

        /// <summary>A document loaded from a file.</summary>
        public FileViewModel(string filePath) : this()
        {
            FilePath = filePath;
            // Setting Document moves the TextChanged handler from the empty TextDocument made by
            // this() to the loaded one. IsDirty is then reset, so a freshly opened file shows no
            // '*'.
            Document = new TextDocument(File.ReadAllText(filePath));
            IsDirty = false;
        }

        public string FilePath
        {
            get { return filePath; }
            set
            {
                // An equal path returns early, so assigning the same path raises no notifications.
                if (filePath == value) return;
                filePath = value;
                RaisePropertyChanged("FilePath");
                RaisePropertyChanged("FileName");
                RaisePropertyChanged("HighlightDef");
            }
        }

        /// <summary>The tab's title: the file's name, or a generated name before the first save; '*' marks unsaved changes.</summary>
        public string FileName
        {
            // For a saved file plan.txt with edits this gives plan.txt*; for an unsaved document
            // with no edits it gives the generated name, such as Noname1.
            get { return (FilePath == null ? untitledName : Path.GetFileName(FilePath)) + (IsDirty ? "*" : ""); }
        }

        public TextDocument Document
        {
            get { return document; }
            set
            {
                // Unhooking the old document first stops edits to an earlier TextDocument from
                // still marking this file dirty.
                if (document != null) document.TextChanged -= DocumentTextChanged;
                document = value;
                if (document != null) document.TextChanged += DocumentTextChanged;
                RaisePropertyChanged("Document");
            }
        }

        private void DocumentTextChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                if (isDirty == value) return;
                isDirty = value;
                RaisePropertyChanged("IsDirty");
                RaisePropertyChanged("FileName");
            }
        }

        public bool WordWrap
        {
            get { return wordWrap; }
            set { if (wordWrap != value) { wordWrap = value; RaisePropertyChanged("WordWrap"); } }
        }

        public bool ShowLineNumbers
        {
            get { return showLineNumbers; }
            set { if (showLineNumbers != value) { showLineNumbers = value; RaisePropertyChanged("ShowLineNumbers"); } }
        }

        public TextEditorOptions TextOptions { get; } = new TextEditorOptions();

        /// <summary>The highlighting registered for this file's extension.</summary>
        public IHighlightingDefinition HighlightDef
        {
            // A null FilePath, as on an unsaved document, becomes "", whose extension is "", so
            // the lookup is made for the empty extension.
            get { return HighlightingManager.Instance.GetDefinitionByExtension(Path.GetExtension(FilePath ?? "")); }
        }

        /// <summary>[0] the category of the last check ("Proceed", "Warning", "Error" or ""), [1] its messages.</summary>
        public string[] SyntaxMessage { get; } = new string[] { "", "" };

        /// <summary>The message and line the last check reported ("Kind:text:line").</summary>
        public string ErrorColorLineDef
        {
            get { return errorColorLineDef; }
            set { if (errorColorLineDef != value) { errorColorLineDef = value; RaisePropertyChanged("ErrorColorLineDef"); } }
        }

        public ICommand SaveCommand { get { return saveCommand ?? (saveCommand = new RelayCommand(p => Workspace.This.Save(this))); } }
        public ICommand SaveAsCommand { get { return saveAsCommand ?? (saveAsCommand = new RelayCommand(p => Workspace.This.Save(this, true))); } }
        public ICommand CloseCommand { get { return closeCommand ?? (closeCommand = new RelayCommand(p => Workspace.This.Close(this))); } }
        public ICommand CheckCommand { get { return checkCommand ?? (checkCommand = new RelayCommand(p => Workspace.This.Check(this))); } }
    }
}
