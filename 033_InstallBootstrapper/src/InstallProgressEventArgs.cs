using System;

namespace Install.Bootstrapper
{
	/// <summary>
	/// Initializes a new instance of the Install.Bootstrapper.InstallProgressEventArgs class.
	/// </summary>
	/// <param name="progressPercentage">The percentage complete.</param>
	public class InstallProgressEventArgs : EventArgs
	{
		/// <summary>
		/// The percentage is stored as given, and nothing keeps it within 0 to 100.
		/// </summary>
		public InstallProgressEventArgs(int progressPercentage)
		{
			this.ProgressPercentage = progressPercentage;
		}

		public int ProgressPercentage { get; private set; }
	}
}
