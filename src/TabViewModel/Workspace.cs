using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using System.Windows.Input;
using _2DTDMScheduler.TabViewModel.Base;
using Microsoft.Win32;
using _2DTDMScheduler.AvalonCommand;
using System.IO;
using _2DTDMScheduler.View.Pane;
using System.Collections.ObjectModel;

namespace _2DTDMScheduler.TabViewModel
{
    /// <summary>
    /// This class holds all the data about all opened and closed files
    /// This is a singleton pattern and used to allow data to be shared,
    /// between panes within application 
    /// </summary>
    class Workspace : ViewModelBase
    {
        private ObservableCollection<FileViewModel> _files = new ObservableCollection<FileViewModel>();
        ReadOnlyObservableCollection<FileViewModel> _readOnlyFiles = null;
        private ToolViewModel[] _tools = null;
        private FileStatsViewModel _fileStats = null;
        private RelayCommand _openCommand = null;
        private RelayCommand _newCommand = null;
        private FileViewModel _activeDocument = null;
        private AvalonDockLayoutViewModel mAVLayout = null;
        RelayCommand _toggleEditorOptionCommand = null;
       
        #region Singleton Implementation
        //making class constructor ptorected
        protected Workspace()
        {                        
        }

        /// <summary>
        /// singleton instance method
        /// """ this instance is thread safe for C# """
        /// </summary>
        public static Workspace This
        {
            get
            {
                return _this;
            }
        }
        /// <summary>
        /// The static field initializer runs once when the type is first initialized, and the CLR
        /// guards that step. The lazy getters below have no locking of their own.
        /// </summary>
        private static Workspace _this = new Workspace();
        #endregion
                

        /// <summary>
        /// singleton implementation, returns 
        /// a readonly list object (no other object can add/remove)
        /// </summary>
        public ReadOnlyObservableCollection<FileViewModel> Files
        {
            get
            {
                // The wrapper is created once over _files, so it sees every later Open, New and
                // Close. Outside code cannot add or remove entries through it.
                if (_readOnlyFiles == null)
                    _readOnlyFiles = new ReadOnlyObservableCollection<FileViewModel>(_files);

                return _readOnlyFiles;
            }
        }

        /// <summary>
        /// This method returns an array of statistcs file to be used to popuate docking panle
        /// </summary>
        public IEnumerable<ToolViewModel> Tools
        {
            get
            {
                if (_tools == null)
                    _tools = new ToolViewModel[] { FileStats };
                return _tools;
            }
        }

        /// <summary>
        /// Get the FileStats view using singleton instance
        /// </summary>
        public FileStatsViewModel FileStats
        {
            get
            {
                if (_fileStats == null)
                    _fileStats = new FileStatsViewModel();
                return _fileStats;
            }
        }

        #region Open documment command implementation
        /// <summary>
        /// When reloading docking layout after app shutdown oepn statistic as document
        /// usingthis command
        /// </summary>
        public ICommand OpenCommand
        {
            get
            {
                if (_openCommand == null)
                {
                    _openCommand = new RelayCommand((p) => OnOpen(p), (p) => CanOpen(p));
                }

                return _openCommand;

            }
        }

        private bool CanOpen(object parameter)
        {
            return true;
        }

        private void OnOpen(object parameter)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Each entry is a "label|patterns" pair, and the first pair is the filter shown by
            // default.
            dlg.Filter = "SoC or TAM description File (.soc, .tam)|*.soc; *.tam|" +
                        "Core Description Files (.cdf)|*.cdf|" +
                        "SoC Initialization Files (.init2D)|*.init2d|" +
                        "Schedule description files (.r2d)|*.r2d|"+
                        "Power load description files (.ptotal2D, .ptrace, .cptrace, .p)|*.ptotal2D; *.ptrace; *.cptrace; *.p; |" +
                        "Thermal load description files (.ttotal2D, .ttrace, .cttrace)|*.ttotal2D; *.ttrace; *.cttrace|" +
                        "Floorplan description files (.flp, .icd, .desc)|*.flp; *.icd; *.desc|" +
                        "TDM Scheduler config files (.c2d)|*.c2d|"+
                        "Statistics and other files (*.*)|*.*";
            dlg.Title = "Insert description file of design";
            
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                // If the returned document is already active, the setter raises no change event.
                ActiveDocument = Open(dlg.FileName);
            }
        }
        #endregion

        public FileViewModel Open(string filepath)
        {
            //checking the incoming file path exists in the list of opened documents
            FileViewModel openedFile = _files.FirstOrDefault(fm => fm.FilePath == filepath);
            // Reopening a file that is already open returns the existing view model, so no
            // duplicate tab is added.
            if (openedFile != null) return openedFile;

            FileViewModel fileModel = new FileViewModel(filepath);
            _files.Add(fileModel);
            
            return fileModel;
        }

        #region Icommand for new document data binding
        /// <summary>
        /// method to respond to menu item command for creating new document
        /// </summary>
        public ICommand NewCommand
        {
            get 
            {
                if (_newCommand == null)
                {
                    _newCommand = new RelayCommand((p) => OnNew(p), (p) => CanNew(p));              
                }
                return _newCommand;

            }
        }

        private bool CanNew(object parameter)
        {
            //return true always allow open document
            return true;
        }

        private void OnNew(object parameter)
        {
            _files.Add(new FileViewModel()
            {
                Document = new TextDocument()
            });


            // The document added above is always last, so this makes the new empty document
            // active.
            this.ActiveDocument = _files.Last();            
        }
        #endregion
        
        public FileViewModel ActiveDocument
        {                            
            get { return _activeDocument; }
            set
            {
                // Events fire only on a real change. PropertyChanged is raised before
                // ActiveDocumentChanged.
                if (_activeDocument != value)
                {
                    _activeDocument = value;
                    RaisePropertyChanged("ActiveDocument");
                    ActiveDocumentChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler ActiveDocumentChanged;

        public AvalonDockLayoutViewModel ADLayout
        {
            get
            {
                if (mAVLayout == null)
                    mAVLayout = new AvalonDockLayoutViewModel();

                return mAVLayout;
            }
        }

        public static string LayoutFileName
        {
            // This is a bare file name and is not joined to a folder here.
            get { return "Layout.config"; }
        }

        public static string DirAppData
        {
            get
            {
                // The folder is built under the user's roaming application data as "<roaming>\TDM
                // Scheduler Editor".
                string user_roaming_path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string dir = user_roaming_path + Path.DirectorySeparatorChar + Company;
                try
                {
                    // This runs on every read of the property. Failures are swallowed, so the
                    // returned folder may not exist.
                    if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                }
                catch { }
                return dir;
            }
        }

        public static string Company
        {
            get { return "TDM Scheduler Editor"; }
        }

        internal void Close(FileViewModel fileToClose)
        {
            if (fileToClose.IsDirty)
            {
                // Code to request for saving changes
                var result = System.Windows.MessageBox.Show(
                    string.Format("Save changes for file '{0}'?", fileToClose.FileName),
                    "TDM Test Scheduler Editor",
                    System.Windows.MessageBoxButton.YesNoCancel
                    );

                // Cancel leaves the file open. No discards the edits and closes it.
                if(result == System.Windows.MessageBoxResult.Cancel)
                    return;
                
                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    this.Save(fileToClose);
                    // A cancelled save dialog leaves the edits unsaved, so the file stays open.
                    if (fileToClose.IsDirty)
                        return;
                }

            }

            _files.Remove(fileToClose);
        }

        internal void Save(FileViewModel fileToSave, bool saveAsFlag = false)
        {
            // A save with no path, or a Save As, always asks for a target path.
            if (fileToSave.FilePath == null  || saveAsFlag)
            {
                var dlg = new SaveFileDialog();
                // Dismissing the dialog writes nothing, and FilePath and IsDirty stay as they were.
                if (dlg.ShowDialog().GetValueOrDefault())
                    fileToSave.FilePath = dlg.FileName;
                else
                    return;
            }

            // With no path after the dialog, nothing is written and IsDirty stays set.
            if (fileToSave.FilePath == null)
                return;

            File.WriteAllText(fileToSave.FilePath, fileToSave.Document.Text);
            // This line is reached only after the write returns, so a failed write leaves IsDirty
            // true.
            fileToSave.IsDirty = false;
        }

        #region Implementations for Toggling Editor options in Menu cmdwindow module
        /// <summary>
        /// Command using for binding with menu items
        /// </summary>
        public ICommand ToggleEditorOptionCommand
        {
            get
            {
                if (_toggleEditorOptionCommand == null)
                {
                    _toggleEditorOptionCommand = new RelayCommand((p) => OnToggleEditorOption(p), (p) => CanToggleEditorOption(p));
                }
                return _toggleEditorOptionCommand;
            }
        }

        private bool CanToggleEditorOption(object parameter)
        {
            // With no active document the command is disabled, so the menu items bound to it are
            // greyed out.
            if (ActiveDocument != null)
                return true;
            
            return false;
        }

        private void OnToggleEditorOption(object parameter)
        {
            FileViewModel file = ActiveDocument;

            // Parameters that are null or not a ToggleEditorOption are ignored.
            if (parameter == null) return;

            if(parameter is ToggleEditorOption)
            {
                ToggleEditorOption option = (ToggleEditorOption)parameter;

                if(file != null)
                {
                    // Values not listed below change nothing.
                    switch (option)
                    {
                        case ToggleEditorOption.WordWrap:
                            file.WordWrap = !file.WordWrap;
                            break;
                        case ToggleEditorOption.ShowLineNumber:
                            file.ShowLineNumbers = !file.ShowLineNumbers;
                            break;
                        case ToggleEditorOption.ShowSpaces:
                            // ShowSpaces and ShowTabs live on the shared TextOptions object of the
                            // document, not on the view model itself.
                            file.TextOptions.ShowSpaces = !file.TextOptions.ShowSpaces;
                            break;
                        case ToggleEditorOption.ShowTabs:
                            file.TextOptions.ShowTabs = !file.TextOptions.ShowTabs;
                            break;
                    }
                }
            }
        }
        #endregion


        #region Implementation Methods for buttons to be triggered for design syntax file check using C# core methds      

        internal void Check(FileViewModel fileToCheck)
        {
            if (fileToCheck != null)
            {
                //Executing static syntax check method
                string[] checkResults = RunSyntaxCheck(fileToCheck);

                //Checking contents inside each messages from syntax check anakysed data
                for (int i = 1; i < checkResults.Length; i++)
                {
                    // Only index 1 onward is read, so the checker's first slot never reaches the
                    // view. Each entry is "Category:text" and only the text before a second colon
                    // is kept. For example, "Error:Line 3: bad token" appends "Line 3" and sets
                    // SyntaxMessage[0] to "Error".
                    if (checkResults[i].Split(new[] { ':' })[0] == "Proceed")
                    {
                        // SyntaxMessage[0] ends up holding the category of the last entry in the
                        // loop, not the most severe one.
                        fileToCheck.SyntaxMessage[0] = "Proceed";
                        // SyntaxMessage[1] is appended to and is not reset here, so checking the
                        // same file again adds to the earlier text.
                        fileToCheck.SyntaxMessage[1] += checkResults[i].Split(new[] { ':' })[1] + "\n";
                        // ErrorColorLineDef is overwritten on each pass, so only the last entry is
                        // kept.
                        fileToCheck.ErrorColorLineDef = checkResults[i];
                    }
                    else if (checkResults[i].Split(new[] { ':' })[0] == "Warning")
                    {
                        fileToCheck.SyntaxMessage[0] = "Warning";
                        fileToCheck.SyntaxMessage[1] += checkResults[i].Split(new[] { ':' })[1] + "\n";
                        fileToCheck.ErrorColorLineDef = checkResults[i];
                    }
                    else if (checkResults[i].Split(new[] { ':' })[0] == "Error")
                    {
                        fileToCheck.SyntaxMessage[0] = "Error";
                        fileToCheck.SyntaxMessage[1] += checkResults[i].Split(new[] { ':' })[1] + "\n";
                        fileToCheck.ErrorColorLineDef = checkResults[i];
                    }
                    else
                    {
                        // An entry with no known category clears the category and is appended
                        // whole. This includes the empty strings returned when no check ran, which
                        // add a bare newline.
                        fileToCheck.SyntaxMessage[0] = "";
                        fileToCheck.SyntaxMessage[1] += checkResults[i] + "\n";
                        fileToCheck.ErrorColorLineDef = checkResults[i];
                    }
                }

                //After syntax check completed one file, simply update the stat view
                FileStats.updateSyntaxChecker();
            }
        }
        /// <summary>
        /// This method implements static syntax check ools by depending on active document type
        /// </summary>
        /// <param name="fileView">active document</param>
        /// <returns>the messages returned by the syntax check module</returns>
        private string[] RunSyntaxCheck(FileViewModel fileView)
        {
            // An unsaved document with a null or empty path, or a path not on disk, skips every
            // check and gets the default {"", ""} back.
            string document = fileView.FilePath;
            var checker = new SoCSyntaxChecker();
            // This is the default result when no branch below assigns one.
            string[] checkMessage = new string[2] { "", "" };

            if (document != null)
                if (document != "")
                {                    
                    //make sure selected in the TestSetter file is a file not a folder                    

                    if (File.Exists(document))
                    {                        
                        //If selected file is .cdf file, execute core data syntax check module
                        if (Path.GetExtension(document) == ".cdf")
                        {
                            checkMessage = checker.checkCoreDataFileSyntax(fileView);
                        }

                        //If selected file is .init2D file, execute SoCinit data syntax check module
                        else if (string.Equals(Path.GetExtension(document), ".init2D", StringComparison.OrdinalIgnoreCase))
                        {
                            checkMessage = checker.checkInit2DSyntax(fileView);
                        }

                        //If selected file is .soc file, execute soc data syntax check module
                        else if (Path.GetExtension(document) == ".soc")
                        {
                            checkMessage = checker.checkSoCSyntax(fileView);
                        }

                        //If selected file is .tam file, execute tam data syntax check module
                        else if (Path.GetExtension(document) == ".tam")
                        {
                            checkMessage = checker.checkTAMSyntaxSimple(fileView);
                        }

                        //If selected file is .c2d file, execute configurtion data syntax check module
                        else if (Path.GetExtension(document) == ".c2d")
                        {
                            checkMessage = checker.checkConfigSyntax(fileView);
                        }

                        //If selected file is .ptotal file, execute total Power data syntax check module
                        else if (string.Equals(Path.GetExtension(document), ".ptotal2D", StringComparison.OrdinalIgnoreCase))
                        {
                            checkMessage = checker.checkPtotalSyntaxSimple(fileView);
                        }

                        //If selected file is .ptrace file, execute power trace data syntax check module
                        else if (Path.GetExtension(document) == ".ptrace")
                        {
                            checkMessage = checker.checkPtraceSyntaxSimple(fileView);
                        }

                        //If selected file is .cptrace file, execute core power trace data syntax check module
                        else if (Path.GetExtension(document) == ".cptrace")
                        {
                            checkMessage = checker.checkCPtraceSyntaxEditor(fileView);
                        }

                        //If selected file is .ttotal file, execute total thermal data syntax check module
                        else if (string.Equals(Path.GetExtension(document), ".ttotal2D", StringComparison.OrdinalIgnoreCase))
                        {
                            checkMessage = checker.checkTtotalSyntaxSimple(fileView);
                        }

                        //If selected file is .ttrace file, execute thermal trace data syntax check module
                        else if (Path.GetExtension(document) == ".ttrace")
                        {
                            checkMessage = checker.checkTtraceSyntaxSimple(fileView);
                        }

                        //If selected file is .cttrace file, execute core thermal trace data syntax check module
                        else if (Path.GetExtension(document) == ".cttrace")
                        {
                            checkMessage = checker.checkCTtraceSyntaxEditor(fileView);
                        }

                        //If selected file is .r2d file, execute c++ TS data syntax check module
                        else if (Path.GetExtension(document) == ".r2d")
                        {
                            checkMessage = checker.CheckTestsFromFile(fileView);
                        }

                        //if selected file is .flp file, execute the flp syntax check module
                        else if (Path.GetExtension(document) == ".flp")
                        {
                            checkMessage = checker.checkFLPSyntax(fileView);
                        }

                        //else no syntax check exists for this file type
                        else
                        {
                            // Only slot 1 is set, so Check shows this text with no category.
                            checkMessage[1] = "Not available syntax check.";
                        }
                    }
                }

            return checkMessage;
        }
        #endregion


        #region  Implementation methods for buttons to be triggered for clear message box in output window
        /// <summary>
        /// This method is used to clear the messages on output window.
        /// The method calls the public method Clear Message in the fileStatsViewModel class and passes the object as a parameter
        /// </summary>
        /// <param name="filestats"></param>
        internal void ClearMessages(FileStatsViewModel filestats)
        {
            // This acts on the instance passed in, which need not be the FileStats of this
            // workspace.
            filestats.ClearMessages();
        }

        #endregion
    }
}
