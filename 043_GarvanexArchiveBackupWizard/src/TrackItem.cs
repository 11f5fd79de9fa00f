/*
 * Grid row for one track. It takes its title from the owning channel, reports the track's server,
 * and exposes the track progress status as Status.
 */
using System;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    public sealed class TrackItem : BaseTableItem
	{
		private readonly Track _track;
		public TrackItem(IUpdate owner, Track track, BaseTableItem parent) : base(owner, track, parent)
		{
			_track = track;
		}

		public override string Title => _track.Channel.Title;

		public override ImageType ImageType => ImageType.TrackE;

        
        public override string Server => _track.Server;

        public override ItemType ItemType => ItemType.Track;

		public override Enum Status => _track.Status;
	}
}
