/*
 * Sets up and starts the wizard process, either standalone through Main or hosted through Start
 * with a parent window. Both paths initialize settings, fill UiGlobals with merged localized and
 * OEM strings, and run an ArchiveBackupApplicationContext until it exits. Only Main calls
 * ConfigureUi for visual styles and culture. The static _parentWin32Window is set before the loop,
 * and DialogUtils_DialogShowing reads it to give ownerless dialogs an owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Clt.ArchiveBackup;
using Garvanex.ArchiveBackupWizard.Properties;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell;
using CYNOTEC;
using Ralsavel.Diagnostics;

namespace Garvanex.ArchiveBackupWizard
{
	[Localizable(false)]
	public class BootStrapper
	{
		
		static BootStrapper()
		{
			
			// SetUnhandledExceptionMode throws once a window exists in the process. Such a failure
			// is only traced, and a failing trace is swallowed so the type still initializes.
			try
			{
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			}
			catch (Exception err)
			{
				try
				{
					Trace.Write(err);
				}
				catch
				{
				}
			}
		}

		private static IWin32Window _parentWin32Window;

		public static void ConfigureUi()
		{
			Application.EnableVisualStyles();
			// This must run before any window is created.
			Application.SetCompatibleTextRenderingDefault(false);
			CultureInfo c = CultureInfoConfiguration.GetPreferredCultureInfo();
			Trace.Write("Setting locale {0} ({1})", c.LCID, c.Name);
			Thread.CurrentThread.CurrentUICulture = c;

			Clt.Localization.NativeLocaleHelper.UpdateLocale();
			Trace.Write("Application has configured locale");
		}

		/// <summary>
		/// Unlike Main, this path does not call ConfigureUi. It blocks in Application.Run until the
		/// context exits the loop, and a startup exception is traced rather than thrown.
		/// </summary>
		public void Start(IWin32Window parent, string name, string host, string user, string password,
			string twoFactorAuthToken, CloudConnectionData cloudConnectionData)
		{
			Trace.Write($"Start application Parent:{parent}, Name:{name}, Host:{host}, User:{user}");
			InitializeSettings();
			ConfigureUiGlobals();
			_parentWin32Window = parent;
			try
			{
				ApplicationContext context =new ArchiveBackupApplicationContext(name, host, user, password, twoFactorAuthToken, cloudConnectionData);
				Trace.Write("Starting application");
				Application.Run(context);
			}
			catch (Exception ex)
			{
				Trace.Write("Application startup failed: " + ex.Message);
			}
		}

		private static void ConfigureUiGlobals()
		{
			// Keys are wrapped by UiGlobals.Tag and compared ignoring case. Only string-valued OEM
			// resources are kept, and each value is read again through GetString.
			Dictionary<string, string> dictionary = Clt.Localization.Helpers.GetTable()
				.ToDictionary(x => UiGlobals.Tag(x.Key), x => x.Value, StringComparer.OrdinalIgnoreCase);

			Dictionary<string, string> dictionary2 =
				Oem.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, createIfNotExists: true,
					tryParents: true)
					.ToDictionary()
					.Where(x => x.Value is string)
					.ToDictionary(
						x => UiGlobals.Tag(x.Key),
						x => Oem.ResourceManager.GetString(x.Key), StringComparer.OrdinalIgnoreCase);

			Dictionary<string, string> dictionary3 = dictionary;
			Dictionary<string, string> dictionary4 = dictionary2;
			// dictionary3 and dictionary4 are the same objects as dictionary and dictionary2, so
			// the OEM strings are merged into the table that becomes UiGlobals.Strings.
			dictionary3.AddFrom(dictionary4);

			UiGlobals.ExpandStrings(dictionary);
			UiGlobals.Strings = dictionary;
			UiGlobals.DefaultDialogIcon = Resources.wizards_256x256;
			UiGlobals.FormaterCollection = new FormatterCollection();
			DialogUtils.DialogShowing += DialogUtils_DialogShowing;
			Trace.Write("Application has configured UiGlobals");
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Trace.Write("CurrentDomain_UnhandledException");
			Trace.Write((Exception)e.ExceptionObject);
		}

		private static void DialogUtils_DialogShowing(object sender, DialogUtils.DialogShowingEventArgs e)
		{
			if (e.Owner == null)
			{
				e.Owner = _parentWin32Window;
			}

			// When hosted under a parent window, dialogs get no minimize box.
			if (_parentWin32Window != null)
			{
				e.Form.MinimizeBox = false;
			}
		}

		private static void FirstChanceHandler(object sender, FirstChanceExceptionEventArgs e)
		{
			Trace.Write(e.Exception);
		}

		private static void InitializeSettings()
		{
			try
			{
				// Upgrade carries stored settings over from the previous application version.
				Settings.Default.Upgrade();
				((ApplicationSettingsBase)SharedSettings.Default).Upgrade();
				try
				{
					// A missing BackupLocation is derived from the parent of the last export
					// folder, so C:\Backups\Run1 gives C:\Backups. Any error in this step is
					// ignored.
					if (string.IsNullOrEmpty(Settings.Default.BackupLocation) && !string.IsNullOrEmpty(Settings.Default.ExportFolder))
					{
						Settings.Default.BackupLocation = System.IO.Directory.GetParent(Settings.Default.ExportFolder)?.FullName;
					}
				}
				catch
				{
				}
			}
			catch (Exception)
			{
				// Only Settings.Default is reset when upgrading fails, and SharedSettings is left
				// unchanged.
				Settings.Default.Reset();
			}
			Trace.Write("Application has initialized settings");
		}

		[STAThread]
		private static int Main()
		{
			// Every first-chance exception is traced, including ones that are caught later.
			AppDomain.CurrentDomain.FirstChanceException += FirstChanceHandler;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			Trace.Write("Application is about to start");
			InitializeSettings();
			ConfigureUi();
			ConfigureUiGlobals();
			_parentWin32Window = null;
			try
			{
				// All-null arguments make Start take the host, user and connection from saved
				// settings.
				ApplicationContext context =new ArchiveBackupApplicationContext(null, null, null, null, null, null);
				Trace.Write("Starting application");
				Application.Run(context);
			}
			catch (Exception ex)
			{
				Trace.Write("Application startup failed: " + ex.Message);
			}
			// The exit code is 0 whether or not startup failed.
			return 0;
		}
	}
}
