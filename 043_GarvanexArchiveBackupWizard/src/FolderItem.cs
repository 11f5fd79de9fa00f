/*
 * Base row type for the backup grid, plus the folder row. Each row wraps one DataObject and reads
 * sizes, result and selection straight from it. It forwards selection changes and check queries to
 * the IUpdate owner. Rows form a tree through Parent: Id is the row instance itself and ParentId
 * is the parent row's Id, so rows are linked by reference.
 */
using System;
using Garvanex.Shell.Helpers;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    public abstract class BaseTableItem : Garvanex.Views.Grids.ValidatableGridItem
    {
        private readonly DataObject _dataObject;
        protected readonly IUpdate Owner;
        protected readonly BaseTableItem Parent;

        protected BaseTableItem(IUpdate owner, DataObject dataObject, BaseTableItem parent)
        {
            _dataObject = dataObject;
            Owner = owner;
            Parent = parent;
        }

        public abstract string Title { get; }
        public DataObject DataObject => _dataObject;
        public abstract ItemType ItemType { get; }
        /// <summary>
        /// Because the row is its own Id, two rows wrapping the same data object are still distinct
        /// nodes.
        /// </summary>
        public virtual object Id => this;

        public virtual object ParentId
        {
            get
            {
                if(Parent != null)
                    return Parent.Id;
                return null;
            }
        }

        public virtual ImageType ImageType => ImageType.None;

        public virtual string Server => null;

        public double? Progress
        {
            get
            {
                // Percentage of the selected size already processed; for example, 50 of 200 gives
                // 25.0. A zero selected size yields null instead of dividing by zero.
                if(ProcessedSize != null && SelectedSize != null && SelectedSize != (ulong) 0)
                    return (double) ProcessedSize / (double) SelectedSize * 100.0;
                return default(double?);
            }
        }

        public ulong? SelectedSize => _dataObject.SelectedSize;

        public ulong? ProcessedSize => _dataObject.ProcessedSize;

        public int? HResult => ConversionHelpers.ConvertToNullableResult(_dataObject.HResult);

        public bool IsSelected
        {
            get { return _dataObject.IsSelected; }
            set
            {
                // The owner is notified only on a real change, so setting the same value twice
                // triggers no update.
                if(_dataObject.IsSelected == value)
                    return;
                _dataObject.IsSelected = value;
                Owner.Update(_dataObject);
            }
        }

        public virtual Enum Status => null;

		public bool CanCheck()
		{
			return Owner.CanCheck(_dataObject);
		}
    }

    public class FolderItem : BaseTableItem
    {
        private readonly Folder _folder;
        public FolderItem(IUpdate owner, Folder folder, BaseTableItem parent) : base(owner, folder, parent)
        {
            _folder = folder;
        }

        public int ResourceId => _folder.Id;

        public override string Title => _folder.Title;

        public override ImageType ImageType => ImageType.Folder;

        public override ItemType ItemType => ItemType.VisualGroup;
    }

}
