using _2DTDMScheduler.TabViewModel.Base;

namespace _2DTDMScheduler.TabViewModel
{
    /// <summary>A pane of the editor beside the documents, with its title.</summary>
    public class ToolViewModel : ViewModelBase
    {
        public ToolViewModel(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }
}
