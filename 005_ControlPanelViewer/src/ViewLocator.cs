/*
 * Maps any ViewModelBase instance to a view control by naming convention, for use as a data
 * template.
 */
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using ControlPanel.Common.ViewModels;
using System;

namespace ControlPanelViewer
{
    public class ViewLocator : IDataTemplate
    {
        public Control Build(object param)
        {
            if (param is null)
                return null;

            // Every "ViewModel" in the full name becomes "View", so
            // ControlPanelViewer.ViewModels.MainViewModel gives ControlPanelViewer.Views.MainView;
            // names that do not resolve yield a text placeholder.
            var name = param.GetType().FullName!.Replace("ViewModel", "View");
            var type = Type.GetType(name);

            if (type != null)
            {
                return (Control)Activator.CreateInstance(type)!;
            }

            return new TextBlock { Text = "Not Found: " + name };
        }

        public bool Match(object data)
        {

            return data is ViewModelBase;
        }
    }
}
