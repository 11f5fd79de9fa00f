/*
 * Static helpers for the bootstrapper: showing the setup wizard in a modal dialog, reading and
 * writing engine variables only when they already exist, mapping installer states to feature
 * states, and checking for a fixed drive.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Install.Bootstrapper.SetupWizard;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Engine = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine;


namespace Install.Bootstrapper
{
	public static class Helpers
	{
		public static void StartWizard(SetupWizardViewModel viewModel)
		{
			// A wizard with no current step is never shown, and the call returns without opening a
			// dialog.
			if (viewModel.CurrentStep == null)
			{
				return;
			}

			new ViewDialog()
			{
				Control = new SetupWizardDialogView
				{
					ViewModel = viewModel
				},

				ShowInTaskbar = true,
				AutoSize = true,
			}.ShowDialog();
		}

		public static bool TryGetValue<T>(this Engine.Variables<T> variables, string variable, out T value)
		{
			if (!variables.Contains(variable))
			{
				value = default(T);
				return false;
			}

			value = variables[variable];

			return true;
		}

		public static bool TrySetValue<T>(this Engine.Variables<T> variables, string variable, T value)
		{
			// Unknown variables are never created; the caller gets false and the engine is left
			// unchanged.
			if (!variables.Contains(variable))
			{
				return false;
			}

			variables[variable] = value;

			return true;
		}

		public static FeatureState ToFeatureState(this InstallState state)
		{
			switch (state)
			{
				case InstallState.Advertised:
					{
						return FeatureState.Advertised;
					}

				case InstallState.Absent:
					{
						return FeatureState.Absent;
					}

				case InstallState.Local:
					{
						return FeatureState.Local;
					}

				case InstallState.Source:
					{
						return FeatureState.Source;
					}

				// Every other installer state maps to Unknown.
				default:
					{
						return FeatureState.Unknown;
					}
			}
		}

		/// <summary>
		/// Проверка наличия дискового раздела с данными буквами
		/// </summary>
		public static bool CheckDiskLocal(string DiskLetter)
		{
			try
			{//Ищем диск на компьютере
				foreach (System.IO.DriveInfo di in System.IO.DriveInfo.GetDrives())
				{
					// The argument must equal DriveInfo.Name exactly, root form and case included:
					// "C:\" matches, but "C:" and "c:\" do not.
					if (DiskLetter == di.Name && di.DriveType == System.IO.DriveType.Fixed)
					{//Если нашли диск + нашли тип диска
						return true;
					}
				}
				return false;
			}
			catch
			{
				// Any exception while listing or querying drives is reported as no drive found.
				return false;
			}
		}
	}
}
