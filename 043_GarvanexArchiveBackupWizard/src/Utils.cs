/*
 * Helpers for building and walking the folder rows of the wizard grid, plus one that empties a
 * directory.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Clt.DomainResources;

namespace Garvanex.ArchiveBackupWizard
{
	public static class Utils
	{
		public static IEnumerable<FolderItem> GetNewFolders(FolderItem folderItem, IList<FolderItem> folderItems, ISet<BaseTableItem> usedFolderItems)
		{
			// Walks from the given folder up through its ancestors, yielding each one until it
			// reaches the root or a folder already in usedFolderItems, so only folders not yet
			// used are returned.
			while (true)
			{
				if(folderItem == null || usedFolderItems.Contains(folderItem))
					break;
				yield return folderItem;
				if(folderItem.ParentId == null)
					break;
				folderItem = folderItems.FirstOrDefault(x => x.Id == folderItem.ParentId);
			}
		}

		public static void CleanupFolder(string path)
		{
			// Deletes the files and subdirectories inside path but keeps the directory itself.
			var directoryInfo = new System.IO.DirectoryInfo(path);
			foreach ( var info in directoryInfo.GetFiles())
			{
				info.Delete();
			}
			foreach (var subDirectoryInfo in directoryInfo.GetDirectories())
			{
				subDirectoryInfo.Delete(true);
			}
		}
		public static List<FolderItem> CreateFolderItems(IEnumerable<Folder> folders, IUpdate owner)
		{
			var items = new List<FolderItem>();
			CreateFolderItems(folders.ToList(), null, items, owner);
			// A root is dropped with its whole subtree while another remaining row shares its
			// ResourceId. Because rows are removed during the loop, of two roots with the same id
			// only the first is dropped.
			foreach (var item in items.ToList())
				if (item.ParentId == null && items.Any(x => x != item && x.ResourceId == item.ResourceId))
					RemoveTree(item, items);
			// Roots sort before child rows ("1" before "2"), and rows are then ordered by title.
			return items.OrderBy(x => x.ParentId == null ? "1" : "2").ThenBy(x => x.Title).ToList();
		}

		private static void RemoveTree(FolderItem item, List<FolderItem> items)
		{
			foreach (var folderItem in items.Where(x=>x.ParentId == item.Id).ToList())
				RemoveTree(folderItem, items);
			items.Remove(item);
		}

		public static IList<FolderItem> GetParentFolderItems(int id, IEnumerable<FolderItem> folderItems, ArchiveBackupSession session)
		{
			var result = new List<FolderItem>();
			result.AddRange(session.GetRelations().Where(x => x.ChildId == id).SelectMany(r => folderItems.Where(f => f.ResourceId == r.ParentId)));
			// When no relation names a parent, the list holds a single null, so callers always get
			// at least one entry and null stands for the top level.
			if (result.Count == 0)
				result.Add(null);
			return result;
		}

		private static void CreateFolderItems(IList<Folder> folders, BaseTableItem parent, IList<FolderItem> folderItems, IUpdate owner)
		{
			foreach (var folder in folders)
			{
				var item = new FolderItem(owner, folder, parent);
				folderItems.Add(item);
				CreateFolderItems(folder.Folders, item, folderItems, owner);
			}
		}
	}

	public class ItemTable : Garvanex.Views.Grids.GridViewModel<BaseTableItem>
	{
		public ItemTable() : base()
		{
		}
	}
}
