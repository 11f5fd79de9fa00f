/*
 * Contract for updating a DataObject and for reporting whether it can be checked.
 */
namespace Garvanex.ArchiveBackupWizard
{
	public interface IUpdate
	{
		void Update(DataObject o);
		bool CanCheck(DataObject o);
	}
}
