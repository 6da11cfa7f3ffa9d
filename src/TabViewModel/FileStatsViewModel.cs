/*
 * Mirrors the active document's last syntax check into three bound properties, Category, Message
 * and ErrorLine. The constructor subscribes to the workspace's active-document change, so the pane
 * refreshes whenever another document becomes active. ClearCommand hands the request to
 * Workspace.This.ClearMessages, passing this pane.
 */
using System.Windows.Input;
using _2DTDMScheduler.AvalonCommand;

namespace _2DTDMScheduler.TabViewModel
{
    /// <summary>The stats pane: the syntax-check result of the active document, updated when another becomes active.</summary>
    public class FileStatsViewModel : ToolViewModel
    {
        private string category = "", message = "", errorLine = "";
        private RelayCommand clearCommand;

        public FileStatsViewModel() : base("File Stats")
        {
            Workspace.This.ActiveDocumentChanged += (sender, e) => updateSyntaxChecker();
        }

        public string Category { get { return category; } private set { category = value; RaisePropertyChanged("Category"); } }
        public string Message { get { return message; } private set { message = value; RaisePropertyChanged("Message"); } }
        public string ErrorLine { get { return errorLine; } private set { errorLine = value; RaisePropertyChanged("ErrorLine"); } }

        /// <summary>Shows the active document's last check.</summary>
        public void updateSyntaxChecker()
        {
            FileViewModel document = Workspace.This.ActiveDocument;
            // With no active document the pane keeps its previous values rather than blanking.
            if (document == null) return;
            Category = document.SyntaxMessage[0];
            Message = document.SyntaxMessage[1];
            ErrorLine = document.ErrorColorLineDef;
        }

        /// <summary>Empties the pane and the active document's accumulated messages.</summary>
        public void ClearMessages()
        {
            FileViewModel document = Workspace.This.ActiveDocument;
            // Only the document's two SyntaxMessage slots are reset, so a later update of this
            // document shows empty messages; its ErrorColorLineDef keeps its value and reappears
            // in ErrorLine on the next updateSyntaxChecker.
            if (document != null) { document.SyntaxMessage[0] = ""; document.SyntaxMessage[1] = ""; }
            Category = "";
            Message = "";
            ErrorLine = "";
        }

        public ICommand ClearCommand { get { return clearCommand ?? (clearCommand = new RelayCommand(p => Workspace.This.ClearMessages(this))); } }
    }
}
