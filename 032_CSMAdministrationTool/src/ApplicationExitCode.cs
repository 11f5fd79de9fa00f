namespace CSM.AdministrationTool
{
    /// <summary>The tool's process exit code: whether the administrator applied changes.</summary>
    public enum ApplicationExitCode
    {
        UpdatesChecked = 0,
        ChangesApplied = 1
    }
}
