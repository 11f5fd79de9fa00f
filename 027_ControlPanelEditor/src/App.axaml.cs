/*
 * Builds one MainViewModel per run, colours it and attaches it to a window on desktop or to a
 * single view otherwise. The external app comes from the static Services provider, which must be
 * assigned before framework initialization completes. Each lifetime branch ties disposal of the
 * view model to that host's teardown.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Microsoft.Extensions.DependencyInjection;
using ControlPanelEditor.ViewModels;
using ControlPanelEditor.Views;
using System;
using ControlPanelEditorIntegration.Interface;
using Avalonia.Controls;

namespace ControlPanelEditor
{
	public class App : Application
	{
		public override void Initialize() => AvaloniaXamlLoader.Load(this);

		public static IServiceProvider? Services { get; set; }

		public override void OnFrameworkInitializationCompleted()
		{
			// A null Services gives a null app. A provider without IExternalApp registered makes
			// GetRequiredService throw.
			IExternalApp? app = Services?.GetRequiredService<IExternalApp>();

			if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
			{
				var vm = new MainViewModel(app);
				// The colour strings are set before the view model becomes a DataContext.
				ApplyColors(vm);
				desktop.MainWindow = new MainWindow
				{
					DataContext = vm,
				};
				// On desktop, disposal waits for application exit. Single-view hosts dispose when
				// the view leaves the visual tree.
				desktop.Exit += (_, _) => vm.Dispose();
			}
			else if (ApplicationLifetime is ISingleViewApplicationLifetime singleViewLifetime)
			{
				var vm = new MainViewModel(app);
				ApplyColors(vm);
				var view = new MainView
				{
					DataContext = vm
				};
				view.DetachedFromVisualTree += (_, _) => vm.Dispose();
				singleViewLifetime.MainView = view;
			}

			base.OnFrameworkInitializationCompleted();
		}

		private static void ApplyColors(MainViewModel vm)
		{
			// Hex colour strings, in #RRGGBB form.
			vm.ViewItemsBackground = "#FFFFFF";
			vm.ViewItemsForeground = "#000000";
			vm.ViewItemsTimeStampForeground = "#6E7172";

			vm.ToggleItemBrush = "#4A4D4F";
			vm.ToggleItemCheckedBrush = "#008395";
			vm.ToggleItemThumbBrush = "#CCCCCC";
			vm.ToggleItemCheckedThumbBrush = "#FFFFFF";
			vm.ToggleItemDisabledBrush = "#CCCCCC";
			vm.ToggleItemDisabledThumbBrush = "#303030";

			vm.SpinnerButtonBrush = "#4A4D4F";
			vm.SpinnerButtonMouseOverBrush = "#626566";
			vm.SpinnerButtonSpinnerBrush = "#FFFF00";
			vm.SpinnerButtonSpinnerDisabledBrush = "#3E4143";

			vm.ButtonBrush = "#4A4D4F";
			vm.ButtonTextBrush = "#CCCCCC";
			vm.ButtonDisabledBrush = "#3E4143";
			vm.ButtonDisabledTextBrush = "#6E7172";
			vm.ButtonMouseOverBrush = "#626566";
			vm.ButtonPressedBrush = "#1A628C";
		}
	}
}
