namespace OnvifPluginHelpers
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using CYNOTECManagedDevices;

  /// <summary>
  /// Gives a detected object the same identifier while it is seen again: objects of one channel
  /// with the same class and value (a plate number) share an id until Cleanup drops them.
  /// </summary>
  public class ObjectIdentifierTable
  {
    private readonly object _lock = new object();
    private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();
    private long _nextId = 1;

    private class Entry
    {
      public string Id;
      public DateTime LastSeen;
    }

    public string GetObjectId(int channelId, DetectionRect detectedObject, DateTime utcNow)
    {
      if (detectedObject == null)
        throw new ArgumentNullException(nameof(detectedObject));
      string key = channelId.ToString(CultureInfo.InvariantCulture) + "\n" + detectedObject.ClassId + "\n" + detectedObject.Value;
      lock (_lock)
      {
        if (!_entries.TryGetValue(key, out var entry))
        {
          entry = new Entry { Id = (_nextId++).ToString(CultureInfo.InvariantCulture) };
          _entries.Add(key, entry);
        }
        entry.LastSeen = utcNow;
        return entry.Id;
      }
    }

    /// <summary>Forgets the objects not seen for maxAgeMs milliseconds.</summary>
    public void Cleanup(uint maxAgeMs, DateTime utcNow)
    {
      lock (_lock)
      {
        var expired = new List<string>();
        foreach (var pair in _entries)
        {
          if ((utcNow - pair.Value.LastSeen).TotalMilliseconds > maxAgeMs)
            expired.Add(pair.Key);
        }
        foreach (var key in expired)
          _entries.Remove(key);
      }
    }
  }
}
