namespace _2DTDMScheduler.TabViewModel
{
    /// <summary>The editor options the toolbar toggles on the active document.</summary>
    public enum ToggleEditorOption
    {
        WordWrap,
        ShowLineNumber,
        ShowSpaces,
        ShowTabs
    }
}
