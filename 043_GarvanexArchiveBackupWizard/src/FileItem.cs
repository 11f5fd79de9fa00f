/*
 * Grid row for a single archive File, titled by its mdat file name and reporting the server of the
 * track that owns its stream.
 */
namespace Garvanex.ArchiveBackupWizard
{
    public sealed class FileItem : BaseTableItem
	{

		private readonly File _file;
		public FileItem(IUpdate owner, File file, BaseTableItem parent) : base(owner, file, parent)
		{
			_file = file;
		}
		public override string Title => _file.MdatFileName;

		public override ImageType ImageType => ImageType.File;

        public override string Server => _file.Stream.Track.Server;

		public override ItemType ItemType => ItemType.File;
	}
}
