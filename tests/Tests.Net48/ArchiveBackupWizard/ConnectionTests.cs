/*
 * Runs the backup program's application context under Application.Run to check its login and
 * connection dialogs. It covers a wrong password, a user without the backup permission, a server
 * that goes away and comes back, and a saved task belonging to another user. Run clears any saved
 * task and can write one. It then hooks DialogShowing so each shown form is named after its login,
 * reconnecting or wizard view, or else by its title, and handed to the test's answer callback. The
 * answers move the program on by signing in, switching the server's online state, clicking buttons
 * or closing forms. The tests compare the recorded names with the expected sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.ArchiveBackupWizard;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Shell;
using Xunit;
using LoginViewModel = Garvanex.Shell.Views.Common.Login.LoginViewModel;

namespace Tests.Net48.ArchiveBackupWizard
{
    [Collection("WinForms")]
    public class ConnectionTests
    {
        [Fact]
        public void LoginRefusesAWrongPasswordAndAUserWithoutTheBackupPermission()
        {
            using (var world = new ArchiveBackupWorld())
            {
                string refused = null;
                var shown = Run(world, (form, view) =>
                {
                    if (view?.ViewModel is LoginViewModel login)
                    {
                        // Tries the wrong password first and keeps its error text, then signs in
                        // as a user the test expects to be denied.
                        SignIn(login, "admin", "wrong");
                        refused = login.ErrorText;
                        SignIn(login, "viewer", "viewer");
                    }
                    else
                    {
                        // Any other dialog, here the access-denied message, is confirmed with OK.
                        BackupTests.AllControls(form).OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                    }
                });

                Assert.Contains("The user name or password is incorrect.", refused);
                // Only the login and the access-denied message appear, so no wizard is opened.
                Assert.Equal(new[] { "LoginView", "Access denied" }, shown);
            }
        }

        [Fact]
        public void TheReconnectingViewShowsWhileTheServerIsGoneAndTheWizardGoesOnWhenItIsBack()
        {
            using (var world = new ArchiveBackupWorld())
            {
                ArchiveBackupViewModel wizard = null;
                var shown = Run(world, (form, view) =>
                {
                    if (view?.ViewModel is LoginViewModel login)
                    {
                        SignIn(login, "admin", "admin");
                        // Takes the server offline right after signing in; the reconnecting view
                        // is the one that brings it back.
                        world.SetOnline(false);
                    }
                    else if (view?.ViewModel is ReconnectingViewModel)
                    {
                        world.SetOnline(true);
                    }
                    else if (view?.ViewModel is ArchiveBackupViewModel model)
                    {
                        wizard = model;
                        // Cancels on the wizard; afterwards the wizard is expected to still be on
                        // channel selection.
                        model.CancelCommand.Execute();
                    }
                });

                Assert.Equal(new[] { "LoginView", "ReconnectingView", "ArchiveBackupDialogView" }, shown);
                Assert.True(ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.ChannelSelection));
                // Expects exactly these five titles in this order, which shows the channel table
                // was filled after the reconnect.
                Assert.Equal(new[] { "Building A", "Entrance", "Entrance", "Lobby", "Lobby" }, wizard.ChannelSelection.Table.Items.Select(x => x.Title));
            }
        }

        [Fact]
        public void ResumingTheBackupOfAnotherUserAsksForItsLoginInsteadOfUsingThePassedPassword()
        {
            using (var world = new ArchiveBackupWorld())
            {
                // The saved task belongs to admin, while the context is given viewer's
                // credentials.
                var saved = new ArchiveBackupTask { ExportFolder = world.BackupLocation, ConnectionData = new ConnectionData { Host = "localhost", User = "admin" } };
                var shown = Run(world, (form, view) =>
                {
                    // The question has none of the known views, so it is recognised by its title
                    // and answered Yes. Anything else, here the login, is closed.
                    if (view == null && form.Text == "Question")
                        BackupTests.AllControls(form).OfType<Button>().First(b => b.DialogResult == DialogResult.Yes).PerformClick();
                    else
                        form.Close();
                }, saved, "viewer", "viewer");

                // A login is asked for instead of using viewer's password for admin's task.
                Assert.Equal(new[] { "Question", "LoginView" }, shown);
            }
        }

        private static void SignIn(LoginViewModel login, string user, string password)
        {
            login.Server = "localhost";
            login.User = user;
            login.Password = password;
            login.OkCommand.Execute();
            // OkCommand starts an attempt that finishes later. Pumping until LastAttempt completes
            // makes ErrorText and the next dialog observable.
            ArchiveBackupWorld.PumpUntil(() => login.LastAttempt.IsCompleted);
        }

        /// <summary>Starts the program's application context; each dialog it shows is named and handed to the answer once shown.</summary>
        private static List<string> Run(ArchiveBackupWorld world, Action<Form, IView> answer, ArchiveBackupTask saved = null, string user = null, string password = null)
        {
            // Starts with no saved task, so a task left by an earlier test cannot change the
            // dialogs shown.
            ArchiveBackupSession.RemoveTask();
            if (saved != null)
                System.IO.File.WriteAllText(ArchiveBackupWorld.TaskFile, saved.SerializeXml());
            var shown = new List<string>();
            // The answer is attached to the form's Shown event, so it runs on the message loop
            // once the form and its views exist.
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = (s, e) => e.Form.Shown += (x, y) =>
            {
                var view = BackupTests.AllControls(e.Form).OfType<IView>().FirstOrDefault(v =>
                    v.ViewModel is LoginViewModel || v.ViewModel is ReconnectingViewModel || v.ViewModel is ArchiveBackupViewModel);
                shown.Add(view?.GetType().Name ?? e.Form.Text);
                answer(e.Form, view);
            };
            DialogUtils.DialogShowing += handler;
            try
            {
                // The host "localhost" is passed only together with a user. Without one, host,
                // user and password are all null.
                Application.Run(new ArchiveBackupApplicationContext(null, user == null ? null : "localhost", user, password, null, null));
            }
            finally
            {
                DialogUtils.DialogShowing -= handler;
            }
            return shown;
        }
    }
}
