using System;

namespace Managed.Common.Logging
{
    /// <summary>
    /// Ignore frame when looking for caller in stack trace 
    /// </summary>
    public class IgnoreStackFrameAttribute : Attribute
    {
    }
}
