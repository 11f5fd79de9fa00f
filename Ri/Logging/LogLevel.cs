namespace Ri.Logging
{
    /// <summary>Log levels with NLog's ordinals (Trace 0 to Critical/Fatal 5).</summary>
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
        Critical = 5,
        None = 6,

        Info = Information,
    }
}
