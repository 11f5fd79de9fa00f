/*
 * Resolves views for ViewModelBase instances by a naming convention, creating a new control each
 * time.
 */
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using ControlPanel.Common.ViewModels;
using System;

namespace ControlPanelEditor
{
	public class ViewLocator : IDataTemplate
	{
		public Control Build(object? param)
		{
			if (param is null) return null!;

			// Every "ViewModel" occurrence is replaced. For example, A.ViewModels.MainViewModel
			// becomes A.Views.MainView.
			var name = param.GetType().FullName!.Replace("ViewModel", "View");
			var type = Type.GetType(name);

			if (type is not null) return (Control)Activator.CreateInstance(type)!;
			else return new TextBlock { Text = "Not Found: " + name };
		}

		public bool Match(object? data) => data is ViewModelBase;
	}
}
