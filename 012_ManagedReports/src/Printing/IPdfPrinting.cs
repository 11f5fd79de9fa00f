namespace ManagedReports.Printing
{
    /// <summary>Prints a PDF document without showing it.</summary>
    public interface IPdfPrinting
    {
        void Print(byte[] pdf);
    }
}
