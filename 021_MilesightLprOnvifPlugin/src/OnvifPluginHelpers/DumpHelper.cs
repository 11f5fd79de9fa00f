namespace OnvifPluginHelpers
{
  using System;
  using System.Text;

  /// <summary>Hex and text dump of received data for trace lines.</summary>
  public static class DumpHelper
  {
    public static string GetDump(string data, int maxSize, int bytesPerLine, bool hex, bool text)
    {
      return GetDump(data == null ? null : Encoding.UTF8.GetBytes(data), maxSize, bytesPerLine, hex, text);
    }

    /// <summary>
    /// The first maxSize bytes, bytesPerLine a line: the offset, the bytes in hex (when hex) and as
    /// characters with '.' for non-printable ones (when text).
    /// </summary>
    public static string GetDump(byte[] data, int maxSize, int bytesPerLine, bool hex, bool text)
    {
      if (data == null)
        return string.Empty;
      if (bytesPerLine <= 0)
        bytesPerLine = 16;
      int size = Math.Min(Math.Max(maxSize, 0), data.Length);
      var builder = new StringBuilder();
      for (int offset = 0; offset < size; offset += bytesPerLine)
      {
        int count = Math.Min(bytesPerLine, size - offset);
        builder.Append(offset.ToString("X8"));
        if (hex)
        {
          builder.Append("  ");
          for (int i = 0; i < bytesPerLine; i++)
            builder.Append(i < count ? data[offset + i].ToString("X2") + " " : "   ");
        }
        if (text)
        {
          builder.Append(' ');
          for (int i = 0; i < count; i++)
          {
            byte b = data[offset + i];
            builder.Append(b >= 0x20 && b < 0x7F ? (char)b : '.');
          }
        }
        builder.Append('\n');
      }
      if (size < data.Length)
        builder.Append("... ").Append(data.Length - size).Append(" more byte(s)\n");
      return builder.ToString();
    }
  }
}
