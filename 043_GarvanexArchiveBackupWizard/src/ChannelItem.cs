/*
 * Grid row for a Channel, shown with the archive image and titled by the channel name; selection
 * and progress come from BaseTableItem.
 */
namespace Garvanex.ArchiveBackupWizard
{
	public class ChannelItem : BaseTableItem
    {
		private readonly Channel _channel;

		public ChannelItem(IUpdate owner, Channel channel, BaseTableItem parent) : base(owner, channel, parent)
		{
			_channel = channel;
		}

		public override string Title => _channel.Title;

		public override ImageType ImageType => ImageType.Archive;

		public override ItemType ItemType => ItemType.Channel;

	}
}
