using System.IO;
using System.Linq;

namespace _2DTDMScheduler.TabViewModel
{
    /// <summary>
    /// The editor's layout: the paths of the open documents, saved when the program exits and
    /// reopened at start, those that still exist.
    /// </summary>
    public class AvalonDockLayoutViewModel
    {
        public string LayoutFile { get; set; } = Path.Combine(Workspace.DirAppData, Workspace.LayoutFileName);

        public void SaveLayout()
        {
            File.WriteAllLines(LayoutFile, Workspace.This.Files.Where(f => f.FilePath != null).Select(f => f.FilePath));
        }

        public void LoadLayout()
        {
            if (!File.Exists(LayoutFile)) return;
            foreach (string path in File.ReadAllLines(LayoutFile).Where(File.Exists))
                Workspace.This.ActiveDocument = Workspace.This.Open(path);
        }
    }
}
