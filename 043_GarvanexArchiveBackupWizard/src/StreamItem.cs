/*
 * Grid row for one recording stream, titled by the display name of its stream type and reporting
 * the server of its owning track.
 */
using System;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    public sealed class StreamItem : BaseTableItem
	{
		private readonly Stream _stream;
		

		public StreamItem(IUpdate owner, Stream stream, BaseTableItem parent) : base(owner, stream, parent)
		{
			_stream = stream;
		}

	    public override string Title => _stream.Type.FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.EnumDisplayNameFormatter);

	    public override ImageType ImageType => ImageType.Stream;

        public override string Server => _stream.Track.Server;

		public override ItemType ItemType => ItemType.Stream;
	}
}
