using System;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>Holds back the view model's updates while it lives and runs one update when disposed.</summary>
	public sealed class UpdateManager : IDisposable
	{
		private readonly ViewModel _viewModel;

		public UpdateManager(ViewModel viewModel)
		{
			_viewModel = viewModel;
			_viewModel.SuspendUpdates();
		}

		public void Dispose()
		{
			_viewModel.ResumeUpdates(true);
		}
	}
}
