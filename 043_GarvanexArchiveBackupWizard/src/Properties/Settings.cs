/*
 * Supplies an empty public constructor for the partial Settings class.
 */
namespace Garvanex.ArchiveBackupWizard.Properties
{
    internal sealed partial class Settings
    {
        public Settings()
        {
        }
    }
}
