// Stand-in for System.Windows.Forms.MessageBoxIcon (WinForms), for builds without WinForms: the
// icon a host shows beside a confirmation question. The values are the Win32 MB_ICON* flags.
namespace System.Windows.Forms
{
    public enum MessageBoxIcon
    {
        None = 0,
        Hand = 16,
        Stop = 16,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64,
    }
}
