using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.Common.Login;

namespace Garvanex.Shell
{
    /// <summary>The client shell's sign-in.</summary>
    public static class ConsoleApplication
    {
        /// <summary>What the login starts with and, after it, what the user chose.</summary>
        public class LoginContext
        {
            public string Server { get; set; }
            public string User { get; set; }
            public AuthorizationType AuthorizationType { get; set; }
            public int AuthenticationProviderId { get; set; }
            public LoginViewKind LoginViewKind { get; set; }
            public ConnectionData ConnectionData { get; set; }
            public List<ConnectionData> Connections { get; set; } = new List<ConnectionData>();
            public List<string> Servers { get; set; } = new List<string>();
        }

        /// <summary>What the login view lets the user change.</summary>
        public class LoginOptions
        {
            public string Caption { get; set; }
            public bool IsChangeAllowed { get; set; } = true;
            public bool IsServerChangeAllowed { get; set; } = true;
            public bool IsUserChangeAllowed { get; set; } = true;

            public static LoginOptions GetArchiveBackupWizardOptions()
            {
                return new LoginOptions { Caption = Properties.Resources.Login_Caption };
            }
        }

        /// <summary>
        /// Signs the connection in. A connection made with a host, user and password tries them first; otherwise, or
        /// when they fail, the login view asks until the user signs in or cancels. The context then holds the choices.
        /// </summary>
        public static async Task<bool> Login(GarvanexConnection connection, LoginContext context, LoginOptions options)
        {
            string error = null;
            if (connection.HasCredentials)
            {
                try
                {
                    await connection.ConnectAsync();
                    return true;
                }
                catch (System.Exception e)
                {
                    error = e.Message;
                }
            }

            var model = new LoginViewModel(connection, context, options) { ErrorText = error };
            var result = DialogUtils.ShowDialogView(new LoginView { ViewModel = model }, null, new DialogOptions(true, FormStartPosition.CenterScreen));
            if (!result.IsSuccess)
                return false;

            context.Server = model.Server;
            context.User = model.User;
            var connectionData = context.ConnectionData?.Clone() ?? new ConnectionData();
            if (connectionData.ConnectionType != ConnectionType.Cloud)
            {
                connectionData.Host = model.Server;
                connectionData.Name = connectionData.Name ?? model.Server;
            }
            connectionData.User = model.User;
            connectionData.Password = model.Password;
            context.ConnectionData = connectionData;
            context.Servers = new[] { model.Server }.Concat(context.Servers ?? new List<string>())
                .Where(x => !string.IsNullOrEmpty(x)).Distinct(System.StringComparer.OrdinalIgnoreCase).Take(10).ToList();
            context.Connections = (context.Connections ?? new List<ConnectionData>()).Where(x => !ConnectionData.IsSameTarget(x, connectionData))
                .Concat(new[] { connectionData }).ToList();
            return true;
        }
    }
}
