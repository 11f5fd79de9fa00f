/*
 * Hosts the wizard's Windows Forms message loop. The constructor stores the launch arguments and
 * hooks the first Idle event, which fires once Application.Run is pumping messages. That handler
 * runs ArchiveBackupApplication.Start and then ends the loop, and OnThreadException can also end
 * it after an unhandled UI-thread exception.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Garvanex.ArchiveBackupWizard.Properties;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Localization;
using Ralsavel.Diagnostics;
using CYNOTEC;

namespace Garvanex.ArchiveBackupWizard
{
	public class ArchiveBackupApplicationContext : ApplicationContext
	{

		private readonly CloudConnectionData _cloudConnectionData;

		private readonly string _host;

		private readonly string _name;

		private readonly string _password;

		private readonly string _twoFactorAuthToken;

		private readonly string _user;

		public ArchiveBackupApplicationContext(string name, string host, string user, string password,
			string twoFactorAuthToken, CloudConnectionData cloudConnectionData)
		{
			_name = name;
			_host = host;
			_user = user;
			_password = password;
			_twoFactorAuthToken = twoFactorAuthToken;
			_cloudConnectionData = cloudConnectionData;
			Application.Idle += OnApplicationIdle;
			Application.ThreadException += OnThreadException;
		}

        /// <summary>
        /// The handler is async void so it can await Start from an event. Its exceptions are caught
        /// and traced here because no caller can receive them.
        /// </summary>
        private async void OnApplicationIdle(object sender, EventArgs e)
        {
			// Idle fires each time the queue empties, so unsubscribing first makes Start run only
			// once.
			Application.Idle -= OnApplicationIdle;
			Trace.Write("Application is about to start");
            try
            {
				// The awaits inside Start resume through UiSynchronizationContext, which wraps
				// whatever context the loop installed.
				if (!(SynchronizationContext.Current is UiSynchronizationContext))
				{
					SynchronizationContext.SetSynchronizationContext(UiSynchronizationContext.Wrap(SynchronizationContext.Current));
				}

				ArchiveBackupApplication app = new ArchiveBackupApplication();
				await app.Start(_name, _host, _user, _password, _twoFactorAuthToken, _cloudConnectionData);
				// Settings are saved only when Start returns normally.
				Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Trace.Write("Application error: " + ex.Message);
            }
			finally
			{
				// ExitThread runs after success or failure, so Application.Run always returns once
				// the wizard is done.
				ExitThread();
			}
        }

		protected override void ExitThreadCore()
		{
			Application.ThreadException -= OnThreadException;
			base.ExitThreadCore();
		}

		private void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Trace.Write(e.Exception);
			DialogResult dialogResult;
			try
			{
				dialogResult = DialogUtils.ShowExceptionDialog(e.Exception);
			}
			catch
			{
				try
				{
					// This is the fallback when the exception dialog itself fails. The box's
					// button choice is ignored, because dialogResult becomes Abort in every case.
					MessageBox.Show(@"Fatal Windows Forms Error", @"Fatal Windows Forms Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
				}
				finally
				{
					dialogResult = DialogResult.Abort;
				}
			}
			if (dialogResult == DialogResult.Abort)
			{
				ExitThread();
			}
		}
	}
}
