/*
 * An immutable set of four long sizes, FileSize, WalSize, MemorySize and MemoryLimit. All four are
 * set once in the constructor, without validation or unit conversion.
 */
namespace IxriVex
{
    public class DbSize
    {
        #region Public Constructors

        public DbSize(long fileSize, long walSize, long memorySize, long memoryLimit)
        {
            FileSize = fileSize;
            WalSize = walSize;
            MemorySize = memorySize;
            MemoryLimit = memoryLimit;
        }

        #endregion Public Constructors

        #region Public Properties

        public long FileSize { get; }
        public long MemoryLimit { get; }
        public long MemorySize { get; }
        public long WalSize { get; }

        #endregion Public Properties
    }
}
