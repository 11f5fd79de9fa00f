using System;

namespace Clt
{
    /// <summary>A time zone that the client shows times in (a server's, or the local one).</summary>
    public interface ITimeZone
    {
        DateTime ToLocal(DateTime time);
    }
}
