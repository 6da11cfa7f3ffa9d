/*
 * Drives the Editor tab through the shared Workspace.This. It covers opening documents, checking
 * them, mirroring the active document's check in FileStats, toggling editor options, and saving
 * and reloading the layout. Documents opened by one test stay in Workspace.Files for the tests
 * after it, so each test asserts only on the documents it opens itself.
 */
using System.IO;
using System.Linq;
using _2DTDMScheduler.TabViewModel;
using Xunit;

namespace _2DTDMScheduler.Tests
{
    /// <summary>The Editor tab through Workspace.This, as its view uses it (one class: the workspace is shared).</summary>
    public class EditorTests
    {
        /// <summary>
        /// Every access returns the same shared instance, so state from earlier tests carries over.
        /// </summary>
        private static Workspace Workspace { get { return Workspace.This; } }

        [Fact]
        public void CheckingADesignFileShowsItsErrorInTheStatsPane()
        {
            using (var files = new DesignFiles())
            {
                FileViewModel document = Workspace.Open(files.Write("broken.soc", DesignFiles.SoC.Replace("TDM_FQ:[(F1) 100 (F2) 200]:MHz", "")));
                Workspace.ActiveDocument = document;
                // Check stores the result in the document's SyntaxMessage. The SoC checker's
                // "FAIL" shows up here as category "Error", and FileStats mirrors it because this
                // document is active.
                Workspace.Check(document);
                Assert.Equal("Error", document.SyntaxMessage[0]);
                Assert.Contains("TDM_FQ should incorporated in SoC description", document.SyntaxMessage[1]);
                Assert.Equal("Error", Workspace.FileStats.Category);
                Assert.Equal(document.SyntaxMessage[1], Workspace.FileStats.Message);

                // Clearing the pane also empties the document's own message, so the result does
                // not come back when the document is activated again.
                Workspace.FileStats.ClearCommand.Execute(null);
                Assert.Equal("", Workspace.FileStats.Message);
                Assert.Equal("", document.SyntaxMessage[1]);
            }
        }

        [Fact]
        public void SwitchingDocumentsShowsTheActiveOnesCheck()
        {
            using (var files = new DesignFiles())
            {
                FileViewModel broken = Workspace.Open(files.Write("broken.soc", DesignFiles.SoC.Replace("TDM_FQ:[(F1) 100 (F2) 200]:MHz", "")));
                // The broken design is checked while it is not active. Its result is stored on the
                // document and appears in FileStats only once it becomes active.
                Workspace.Check(broken);
                FileViewModel tam = Workspace.Open(files.Write("chip.tam", DesignFiles.TAM));
                Workspace.ActiveDocument = tam;
                Workspace.Check(tam);
                Assert.Equal(tam.SyntaxMessage[1], Workspace.FileStats.Message);

                // Switching the active document alone refreshes FileStats from that document's
                // stored SyntaxMessage, without checking it again.
                Workspace.ActiveDocument = broken;
                Assert.Equal("Error", Workspace.FileStats.Category);
                Assert.Equal(broken.SyntaxMessage[1], Workspace.FileStats.Message);
            }
        }

        [Fact]
        public void FileTypeWithoutCheckSaysSo()
        {
            using (var files = new DesignFiles())
            {
                FileViewModel document = Workspace.Open(files.Write("notes.txt", "free text"));
                Workspace.Check(document);
                // A file type with no checker gets an empty category and a fixed message.
                Assert.Equal(new[] { "", "Not available syntax check.\n" }, document.SyntaxMessage);
            }
        }

        [Fact]
        public void OpeningAnOpenFileReturnsItsDocumentAndEditsMarkItDirty()
        {
            using (var files = new DesignFiles())
            {
                string path = files.Write("chip.tam", DesignFiles.TAM);
                FileViewModel document = Workspace.Open(path);
                // Opening a path that is already open returns the existing document instead of
                // adding a second entry.
                Assert.Same(document, Workspace.Open(path));
                Assert.Equal(1, Workspace.Files.Count(f => f.FilePath == path));
                Assert.Equal(DesignFiles.TAM, document.Document.Text);
                Assert.False(document.IsDirty);
                // Editing the text marks the document dirty, and its FileName gains a trailing
                // "*".
                document.Document.Text += "# edited\n";
                Assert.True(document.IsDirty);
                Assert.Equal("chip.tam*", document.FileName);
            }
        }

        [Fact]
        public void ToggleCommandFlipsTheActiveDocumentsOptions()
        {
            using (var files = new DesignFiles())
            {
                FileViewModel document = Workspace.Open(files.Write("chip.r2d", "Bus:1\n"));
                Workspace.ActiveDocument = document;
                var command = Workspace.ToggleEditorOptionCommand;
                // The command can run because a document is active, and it acts on that document.
                Assert.True(command.CanExecute(ToggleEditorOption.WordWrap));
                foreach (ToggleEditorOption option in new[] { ToggleEditorOption.WordWrap, ToggleEditorOption.ShowLineNumber, ToggleEditorOption.ShowSpaces, ToggleEditorOption.ShowTabs })
                    command.Execute(option);
                // Each option is toggled once, so these values mean line numbers start on and the
                // other three options start off.
                Assert.Equal(new[] { true, false, true, true }, new[] { document.WordWrap, document.ShowLineNumbers, document.TextOptions.ShowSpaces, document.TextOptions.ShowTabs });
            }
        }

        [Fact]
        public void SavedLayoutReopensTheDocumentsThatStillExist()
        {
            using (var files = new DesignFiles())
            {
                AvalonDockLayoutViewModel layout = Workspace.ADLayout;
                // Pointing LayoutFile into the test folder keeps the save and load inside that
                // folder.
                layout.LayoutFile = Path.Combine(files.Folder, "Layout.config");
                string soc = files.Write("chip.soc", DesignFiles.SoC);
                Workspace.Open(soc);
                layout.SaveLayout();
                // The saved layout holds each open document's path as a line of its own.
                Assert.Contains(soc, File.ReadAllLines(layout.LayoutFile));

                string flp = files.Write("chip.flp", "C1 0.001 0.001 0 0\n");
                // The layout is rewritten to list one existing file and one missing file.
                File.WriteAllLines(layout.LayoutFile, new[] { flp, Path.Combine(files.Folder, "gone.tam") });
                layout.LoadLayout();
                Assert.Equal(flp, Workspace.ActiveDocument.FilePath);
                // Loading opens the existing file and makes it active, and skips the path that no
                // longer exists.
                Assert.DoesNotContain(Workspace.Files, f => f.FilePath.EndsWith("gone.tam"));
            }
        }
    }
}
