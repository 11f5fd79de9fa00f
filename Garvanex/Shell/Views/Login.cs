using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Common.Login
{
    public enum LoginViewKind
    {
        Default = 0,
        CloudConnection = 1
    }

    public enum AuthorizationType
    {
        Password = 0,
        Windows = 1
    }

    /// <summary>The login: server, user and password; OK signs the connection in and closes, or shows why it failed.</summary>
    public class LoginViewModel : DialogViewModel
    {
        private readonly GarvanexConnection _connection;
        private string _errorText;
        private bool _isBusy;

        public LoginViewModel(GarvanexConnection connection, ConsoleApplication.LoginContext context, ConsoleApplication.LoginOptions options)
        {
            _connection = connection;
            Caption = options.Caption ?? Resources.Login_Caption;
            Server = context.Server;
            User = context.User;
            Password = context.ConnectionData?.Password;
            IsServerEditable = options.IsChangeAllowed && options.IsServerChangeAllowed;
            IsUserEditable = options.IsChangeAllowed && options.IsUserChangeAllowed;
            OkCommand = new HardCommand(ExecuteOk, () => !_isBusy);
            CancelCommand = new HardCommand(() => Close(false), () => !_isBusy);
            RegisterCommand(OkCommand);
            RegisterCommand(CancelCommand);
        }

        public string Server { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public bool IsServerEditable { get; private set; }
        public bool IsUserEditable { get; private set; }

        public string ErrorText
        {
            get { return _errorText; }
            set { SetField2(ref _errorText, value); }
        }

        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>Completes when the last sign-in attempt is over.</summary>
        public System.Threading.Tasks.Task LastAttempt { get; private set; } = System.Threading.Tasks.Task.FromResult(0);

        private void ExecuteOk()
        {
            LastAttempt = SignInAsync();
        }

        private async System.Threading.Tasks.Task SignInAsync()
        {
            if (string.IsNullOrWhiteSpace(Server) || string.IsNullOrWhiteSpace(User))
            {
                ErrorText = string.Format("{0}: {1}", Resources.Login_Failed, Resources.Login_Missing);
                return;
            }
            _isBusy = true;
            ErrorText = null;
            Update();
            try
            {
                await _connection.ConnectAsync(Server.Trim(), User.Trim(), Password ?? string.Empty, null);
                _isBusy = false;
                Close(true);
            }
            catch (Exception e)
            {
                _isBusy = false;
                ErrorText = string.Format("{0}: {1}", Resources.Login_Failed, e.Message);
            }
        }
    }

    public class LoginView : GarvanexXtraView, IDialogView
    {
        private readonly TextBox _server = new TextBox { Name = "_server", Width = 300 };
        private readonly TextBox _user = new TextBox { Name = "_user", Width = 300 };
        private readonly TextBox _password = new TextBox { Name = "_password", Width = 300, UseSystemPasswordChar = true };
        private readonly Label _error = new Label { Name = "_error", AutoSize = true, ForeColor = Color.Firebrick, MaximumSize = new Size(300, 0) };
        private readonly Button _ok = new Button { Name = "_ok", Text = "OK", AutoSize = true };
        private readonly Button _cancel = new Button { Name = "_cancel", Text = "Cancel", AutoSize = true };

        public LoginView()
        {
            Size = new Size(360, 280);
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(16) };
            table.Controls.Add(new Label { Text = Resources.Login_Server, AutoSize = true });
            table.Controls.Add(_server);
            table.Controls.Add(new Label { Text = Resources.Login_User, AutoSize = true });
            table.Controls.Add(_user);
            table.Controls.Add(new Label { Text = Resources.Login_Password, AutoSize = true });
            table.Controls.Add(_password);
            table.Controls.Add(_error);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(_ok);
            Controls.Add(table);
            Controls.Add(buttons);
        }

        public IDialogViewModel DialogViewModel => ViewModel as IDialogViewModel;

        public IButtonControl AcceptButton => _ok;

        public IButtonControl CancelButton => _cancel;

        protected override void BindViewModel()
        {
            base.BindViewModel();
            var model = (LoginViewModel)ViewModel;
            ControlBindings.AddBinding(_server, x => x.Text, model, x => x.Server, null, null, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_user, x => x.Text, model, x => x.User, null, null, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_password, x => x.Text, model, x => x.Password, null, null, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddOneWayBinding(_error, x => x.Text, model, x => x.ErrorText);
            _server.ReadOnly = !model.IsServerEditable;
            _user.ReadOnly = !model.IsUserEditable;
            ControlBindings.AddCommandBinding(_ok, model, x => x.OkCommand);
            ControlBindings.AddCommandBinding(_cancel, model, x => x.CancelCommand);
        }
    }
}
