// Stand-in for WPF's System.Windows.Media.Color and Colors (PresentationCore), for the net48 tests under Mono,
// which has no WPF: an ARGB colour and the named colours that 012's report model uses.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color DodgerBlue => Color.FromArgb(0xFF, 0x1E, 0x90, 0xFF);
    }
}
