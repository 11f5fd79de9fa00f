/*
 * Wizard step whose only setup is recording the given view kind.
 */
using Garvanex.Views.Wizards;

namespace Garvanex.ArchiveBackupWizard
{
    public class ArchiveBackupWizardStep : WizardStep
    {
        public ArchiveBackupWizardStep(System.Enum kind)
        {
            ViewKind = kind;
        }
    }
}
