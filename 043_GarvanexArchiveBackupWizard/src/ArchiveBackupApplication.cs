/*
 * Runs one archive backup wizard session. It offers to resume or discard a saved unfinished
 * backup, builds connection data from the arguments, stored settings or the saved task, signs in,
 * checks the Backup permission and then opens the wizard dialog. Sign-in, privilege and resource
 * calls all run inside a using block on one connection, and only its connection args and the
 * fetched resources are carried into the ArchiveBackupSession. A resumed task must first pass
 * ValidateBackupPassword. Start and ShowReconnecting share the _reconnecting task, so the wizard
 * waits for any open reconnecting view to close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Clt;
using Clt.ArchiveBackup;
using Garvanex.ArchiveBackupWizard.Properties;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell;
using Garvanex.Shell.Views.Common.Login;
using Garvanex.Views;
using Garvanex.Views.Passwords;
using CYNOTEC;

namespace Garvanex.ArchiveBackupWizard
{
	public class ArchiveBackupApplication
	{
        // Completes when the reconnecting view, while one is open, has closed.
        private Task _reconnecting = Task.FromResult(true);

		/// <summary>
		/// Null arguments fall back to stored settings. Failures after the saved-task prompt become
		/// an error view model instead of being thrown, so the wizard opens unless the user
		/// cancels, the sign-in fails or the Backup permission is missing.
		/// </summary>
		public async Task Start(string name, string server, string user, string pass, string twoFactorAuthToken, CloudConnectionData cloudConnectionData)
		{
            ArchiveBackupTask savedTask = null;
			try
			{
                savedTask = ArchiveBackupSession.LoadArchiveBackupTask();
                if (savedTask != null)
                {
                    // Cancel stops before any connection is made, No deletes the saved task and
                    // starts fresh, and any other answer keeps savedTask so it is resumed.
                    DialogResult dialogResult = DialogUtils.ShowQuestion(
                        Resources.ArchiveBackupApplication_Unfinished_backup,
                        string.Format(Resources.ArchiveBackupApplication_UnfinishedBackupQuestion_Format,
                            savedTask.ExportFolder), null, true, null, null);

                    if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }

                    if (dialogResult == DialogResult.No)
                    {
                        ArchiveBackupSession.RemoveTask();
                        savedTask = null;
                    }
                }
            }
			catch
			{
                savedTask = null;   // can not load because of backward compatibility    
            }

            ArchiveBackupViewModel model;
            try
            {
                ConnectionData viewModel = new ConnectionData
				{
					Name = name ?? server,
					Password = pass,
					Host = server,
					User = user
				};

				// Cloud data takes precedence. Only when neither cloud data nor a server was
				// passed do the last saved connection, or else the last login server, supply the
				// target.
				if (cloudConnectionData != null)
				{
					viewModel.ReadFrom(cloudConnectionData);
				}
				else if (server == null)
				{
					if (Settings.Default.Connection != null)
					{
						viewModel = Settings.Default.Connection.Clone();
					}
					else
					{
						viewModel.Host = Settings.Default.LoginServer;
					}
				}

				if (savedTask != null)
                {
                    // When the saved task points at a different target, the given password and
                    // token are dropped so they are not used for the task's server. The task's
                    // connection then replaces viewModel in every case.
                    if (!ConnectionData.IsSameTarget(savedTask.ConnectionData, viewModel))
                    {
                        pass = null;
	                    twoFactorAuthToken = null;
                    }
                    viewModel = savedTask.ConnectionData;
                }

                // Example: a fresh run gives true. A resume launched with server, user and
                // password all set gives false, which locks the login view and skips saving
                // settings. A resume for a different target has pass nulled above, which makes
                // this true.
                bool canChange = (savedTask == null ||
                                  ((server == null && cloudConnectionData == null) || user == null || pass == null));

                bool canChangeHost = savedTask == null && server == null && cloudConnectionData == null;
                bool canChangeUser = savedTask == null && user == null;
                Clt.DomainResourceUpdatingEventArgs resources;
                ConnectionArgs cConArgs;
				// The connection is built from the raw arguments, so pass and twoFactorAuthToken
				// are null here when the saved task targets another server.
				Garvanex.Data.GarvanexConnection connection = await Garvanex.Data.GarvanexConnection.CreateConnectionAsync(server, user, pass, twoFactorAuthToken, isPersistent: false);
                using (connection)
                {
                    // A missing host or user comes from the last login. A cloud connection forces
                    // the cloud login view, whatever view was used last.
                    ConsoleApplication.LoginContext context = new ConsoleApplication.LoginContext
                    {
                        Server = viewModel.Host ?? Settings.Default.LoginServer,
                        User = viewModel.User ?? Settings.Default.LoginUser,
                        AuthorizationType = Settings.Default.LoginAuthorizationType,
                        AuthenticationProviderId = Settings.Default.LoginAuthenticationProviderId,
                        LoginViewKind = viewModel.ConnectionType == ConnectionType.Cloud
                            ? LoginViewKind.CloudConnection
                            : Settings.Default.LoginViewKind,
						ConnectionData = viewModel,
						Connections = SharedSettings.Default.Connections?.ToList() ?? new List<ConnectionData>(),
						Servers = Settings.Default.LoginServerMruList?.ToList() ?? new List<string>()
                    };
                    
                    Garvanex.Shell.ConsoleApplication.LoginOptions options =
                        Garvanex.Shell.ConsoleApplication.LoginOptions.GetArchiveBackupWizardOptions();

                    options.IsChangeAllowed = canChange;
                    options.IsServerChangeAllowed = canChangeHost;
                    options.IsUserChangeAllowed = canChangeUser;

                    bool loggedIn = await ConsoleApplication.Login(connection, context, options);

                    // Settings are saved before loggedIn is checked, so choices made in the login
                    // view persist even when sign-in is cancelled or fails.
                    if (canChange)
                    {
	                    Settings.Default.LoginServer = context.Server;
	                    Settings.Default.LoginUser = context.User;
	                    Settings.Default.LoginServerMruList = context.Servers;
	                    Settings.Default.Connection = context.ConnectionData;
	                    Settings.Default.LoginViewKind = context.LoginViewKind;
	                    Settings.Default.LoginAuthorizationType = context.AuthorizationType;
	                    Settings.Default.LoginAuthenticationProviderId = context.AuthenticationProviderId;
	                    Settings.Default.Save();
	                    SharedSettings.Default.Connections = context.Connections;
	                    ((SettingsBase)SharedSettings.Default).Save();
                    }

                    if (!loggedIn)
                    {
                        return;
                    }

                    // While the connection is lost during the sign-in the reconnecting view shows; cancelling it ends the connection.
                    SynchronizationContext ui = SynchronizationContext.Current;
                    connection.ConnectionStateChanged += (sender, e) =>
                    {
                        if (e.ConnectionState == ConnectionState.Connecting)
                            ui.Post(x => ShowReconnecting(connection), null);
                    };
                    Garvanex.Data.DataManager dm = connection.DataManager;
                    CentralServer.UserPrivileges privileges =
                        await dm.DoAsync(delegate(CentralServer.AdminSession x) { return x.GetEffectiveUserPrivileges(); });

                    // Without the Backup permission the user sees a warning and the wizard never
                    // opens.
                    if (!privileges.Permissions.Contains(CentralServer.AdminPermissions.Backup))
                    {
                        DialogUtils.ShowWarning(Resources.ArchiveBackupApplication_Access_denied,
                            Resources.ArchiveBackupApplication_Access_denied_message, Resources.ArchiveBackupApplication_Access_denied);
                        return;
                    }

                    resources =
                        await dm.DoAsync(x => x.GetUserBackupResourses());

                    // The args are captured inside the using block because the connection is
                    // disposed when it ends. The session receives only these args, the resources
                    // and the connection data.
                    cConArgs = connection.GetConnectionArgs();
                }

                ArchiveBackupTask task = savedTask;

                ArchiveBackupSession session;
                if (task != null)
                {
                    // A resumed task needs the encryption password of its export folder. Refusing
                    // the prompt ends the run without opening the wizard.
                    if (!ValidateBackupPassword(task.ExportFolder, task.Progress, null, out string ppass))
                    {
                        return;
                    }
                    session = new ArchiveBackupSession(resources, task, viewModel, cConArgs, ppass);
                }
                else
                {
                    session = new ArchiveBackupSession(resources, viewModel, cConArgs);
                }

                model = new ArchiveBackupViewModel(session);
                viewModel = null;
            }
            catch (Exception err)
            {
                // Errors from creating the connection through building the session end up here,
                // and the wizard opens with this error model instead of a session.
                model = new ArchiveBackupViewModel(err);
            }

            // The wizard opens once the reconnecting view has closed, in the application's loop.
            await _reconnecting;
            DialogUtils.ShowDialog(new ViewDialog
            {
                Control = new ArchiveBackupDialogView
                {
                    ViewModel = model
                },
                ShowInTaskbar = true,
                StartPosition = FormStartPosition.CenterScreen
            });
        }

        /// <summary>
        /// Shows the reconnecting view without a loop of its own, so the sign-in's awaits go on in the application's loop;
        /// the view closes when the connection is back.
        /// </summary>
        private void ShowReconnecting(GarvanexConnection connection)
        {
            // Posting is asynchronous, so the state is checked again here. A further Connecting
            // event while a view is open does nothing, because _reconnecting is still pending.
            if (connection.ConnectionState != ConnectionState.Connecting || !_reconnecting.IsCompleted)
                return;
            var closed = new TaskCompletionSource<bool>();
            // Start awaits this task before opening the wizard, so it is replaced before the view
            // is shown.
            _reconnecting = closed.Task;
            var dialog = DialogUtils.CreateDialog(new ReconnectingView { ViewModel = new ReconnectingViewModel(connection) });
            dialog.FormClosed += (sender, e) =>
            {
                // Result is set later when the user closed the window itself.
                if (dialog.Result?.IsSuccess != true)
                    connection.Dispose();
                closed.SetResult(true);
            };
            DialogUtils.Show(dialog);
        }

        /// <summary>
        /// Returns true with the password in pass once IsEncryptionPasswordValid accepts it for
        /// folder and progress. Returns false with pass null when the user closes the prompt
        /// without success.
        /// </summary>
        private bool ValidateBackupPassword(string folder, string progress, string initialPass, out string pass)
		{
			pass = null;
			var viewModel = new  EnterPasswordDialogViewModel();
			viewModel.Pass.Value = initialPass;
			viewModel.Description = Garvanex.Properties.Resources.ArchiveBackupApplication_PassDesc;
			viewModel.Caption = Garvanex.Properties.Resources.ArchiveBackupApplication_PassCaption;
			viewModel.Heading = Garvanex.Properties.Resources.ArchiveBackupApplication_PassHeading;
			EnterPasswordDialogViewModel model = viewModel;
			EnterPasswordView view = new EnterPasswordView { ViewModel = model };

            // initialPass is checked before any dialog appears, so a valid one never prompts.
            // Start passes null, so this first check runs on an empty field.
            if (ArchiveBackupSession.IsEncryptionPasswordValid(folder, progress, model.Pass.ValueT, out string hint))
            {
                pass = model.Pass.ValueT;
                return true;
            }

            model.Hint = string.IsNullOrEmpty(hint) ? null : hint;
            // The same dialog instance is reopened after each wrong password and is disposed on
            // either exit path.
            using (ViewDialog dialog = DialogUtils.CreateDialog(view, new DialogOptions(false, FormStartPosition.CenterParent, FormWindowState.Normal)))
            {
                while (true)
                {
                    DialogUtils.ShowDialog(dialog, FormWindowState.Normal);
                    if (!dialog.Result.IsSuccess)
                    {
                        return false;
                    }

                    if (ArchiveBackupSession.IsEncryptionPasswordValid(folder, progress, model.Pass.ValueT, out hint))
                    {
                        pass = model.Pass.ValueT;
                        return true;
                    }

                    // After the error the loop reopens the dialog. Only a valid password or an
                    // unsuccessful close leaves the loop.
                    DialogUtils.ShowError(Garvanex.Properties.Resources.ArchiveBackupApplication_ValidateBackupPassword_WrongPassText, Garvanex.Properties.Resources.ArchiveBackupApplication_ValidateBackupPassword_WrongPassHeader,
                        Garvanex.Properties.Resources.ArchiveBackupApplication_ValidateBackupPassword_Error_Caption);
                }
            }
        }
    }
}
