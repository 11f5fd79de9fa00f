/*
 * Plain data model for the backup wizard. Channel owns Tracks, Track owns Streams and Stream owns
 * Files, and each child keeps a readonly reference to its parent, so a leaf can reach its server
 * through Stream.Track.Server. Folder forms a separate tree through its Folders list. Every node
 * inherits the same mutable selection, size, completion and result fields, which the grid items
 * read and write directly.
 */
using System;
using System.Collections.Generic;
using CentralServer;
using Clt.ArchiveBackup;

namespace Garvanex.ArchiveBackupWizard
{
	/// <summary>
	/// Fields are public and mutable. BaseTableItem exposes them as nullable values and reports
	/// IsSelected changes to its owner.
	/// </summary>
	public abstract class DataObject
	{
		public int HResult;
		public bool IsCompleted;
		public bool IsSelected;
		public ulong ProcessedSize;
		public ulong SelectedSize;
		public ulong TotalSize;
	}

	public class Folder : DataObject
    {
		public string Title
		{
			get;
			set;
		}

		public int Id
		{
			get;
			set;
		}

		public List<Folder> Folders = new List<Folder>();
		public Folder()
		{
		}
    }

	public class Channel : DataObject
	{
		public readonly string Guid;
		public readonly string Title;

		public readonly List<Track> Tracks = new List<Track>();

		public Channel(string guid, string title)
		{
			Guid = guid;
			Title = title;
		}
	}

	public class Track : DataObject
	{
		public readonly Channel Channel;
		public readonly string Server;
		public TrackProgressStatus Status;

		public readonly List<Stream> Streams = new List<Stream>();

		public Track(Channel channel, string server)
		{
			Channel = channel;
			Server = server;
		}
	}

	public class Stream : DataObject
	{
		public readonly string StreamId;
		public readonly Track Track;
		public readonly RecordingStreamTypes Type;

		public readonly List<File> Files = new List<File>();
		public Stream(Track track, string streamId, RecordingStreamTypes type)
		{
			Track = track;
			StreamId = streamId;
			Type = type;
		}
	}

	public class File : DataObject
	{
		public readonly string MdatFileName;

		public readonly string MixtFileName;
		public readonly Stream Stream;
		public ulong OffsetFrom;
		public ulong OffsetTo;

		public File(Stream stream, string mdatFileName, string mixFileName)
		{
			Stream = stream;
			MdatFileName = mdatFileName;
			MixtFileName = mixFileName;
		}
	}
}
