using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.Infrastructure.Tools
{
	public static class ServerHelpers
	{
		/// <summary>The process name of the server whose configuration the wizard backs up and restores.</summary>
		public const string ServerProcessName = "CentralServer";

		/// <summary>
		/// A restore overwrites the server's configuration, so the server must not run: true when no server process
		/// runs, else the user is told to stop it and false comes back.
		/// </summary>
		public static bool CheckServer()
		{
			if (!Process.GetProcessesByName(ServerProcessName).Any())
				return true;

			DialogUtils.ShowWarning(Resources.ServerHelpers_ServerRunning_Header, Resources.ServerHelpers_ServerRunning_Text);
			return false;
		}
	}

	/// <summary>The server product's type code.</summary>
	public enum ServerProductType
	{
		Unknown = 0
	}

	public static class InformationHelper
	{
		/// <summary>The server product's type code, kept in the file ProductType in the product's data folder; Unknown without it.</summary>
		public static ServerProductType GetServerProductType()
		{
			var file = Path.Combine(Ralsavel.ProgramData.GetDirectory(), "ProductType");
			return File.Exists(file) && int.TryParse(File.ReadAllText(file).Trim(), out var code) ? (ServerProductType)code : ServerProductType.Unknown;
		}
	}
}
