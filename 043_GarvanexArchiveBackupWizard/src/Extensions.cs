/*
 * Adapters and diagnostics for backup progress: converting the track progress status into the
 * TrackStatus enum, and formatting SessionProgress and ClientPogress objects into single-line
 * trace text.
 */
using System;
using Clt.ArchiveBackup;
using Ralsavel.Diagnostics;
using System.Runtime.CompilerServices;

namespace Garvanex.ArchiveBackupWizard
{
	public static class Extensions
	{
		public static TrackStatus ConvertToTrackStatus(this TrackProgressStatus status)
		{
			switch (status)
			{
				case TrackProgressStatus.InQueue:
					// A queued track has not started, so it maps to None rather than to a progress
					// state.
					return TrackStatus.None;
				case TrackProgressStatus.InProgress:
					return TrackStatus.InProgress;
				case TrackProgressStatus.Complete:
					return TrackStatus.Completed;
				default:
					// Any other value throws instead of being given a default TrackStatus.
					throw new ArgumentOutOfRangeException(nameof(status), status, null);
			}
		}

		public static void Debug(this CentralServer.ArchiveBackupTracks tracks)
		{
			foreach (var server in tracks.Servers)
			{
			}
			foreach (var track in tracks.ArchiveTracks)
			{
			}
		}

		[TracingIgnoreStackFrame]
		public static void Trace(this SessionProgress progress, [CallerMemberName] string caller = null)
		{
			Ralsavel.Diagnostics.Trace.Write($"{caller} SessionProgress = {progress.GetDebugString()}");
		}
		[TracingIgnoreStackFrame]
		public static void Trace(this ClientPogress progress, [CallerMemberName] string caller = null)
		{
			Ralsavel.Diagnostics.Trace.Write($"{caller} ClientProgress = {progress.GetDebugString()}");
		}

		[TracingIgnoreStackFrame]
		public static string GetDebugString(this SessionProgress progress)
		{
			// The null-conditional counts print as empty text when Streams or Tracks are null,
			// instead of throwing.
			return $"Status = {progress.Status}, hresult = {progress.hResult}, Streams = {progress.Streams?.Count}, Tracks = {progress.Tracks?.Count}, TotalSize = {progress.TotalSize}, ProcessedSize = {progress.ProcessedSize}";
		}
		[TracingIgnoreStackFrame]
		public static string GetDebugString(this ClientPogress progress)
		{
			return $"TaskKind = {progress.TaskKind}, Status = {progress.Status}, hresult = {progress.hResult}, Streams = {progress.Streams?.Count}, Tracks = {progress.Tracks?.Count}, TotalSize = {progress.TotalSize}, ProcessedSize = {progress.ProcessedSize}";
		}
	}
}
