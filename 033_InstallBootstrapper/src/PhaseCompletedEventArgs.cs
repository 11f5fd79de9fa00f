using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper
{
	/// <summary>
	/// Initializes a new instance of the Install.Bootstrapper.PhaseCompletedEventArgs class.
	/// </summary>
	/// <param name="phase">The phase completed.</param>
	/// <param name="status">The status of the phase.</param>
	/// <param name="result">The result of phase execution.</param>
	/// <param name="restart">Phase restart status.</param>
	public class PhaseCompletedEventArgs : PhaseBeginEventArgs
	{
		/// <summary>
		/// Extends the begin arguments, so handlers get the same Phase. Result and restart default
		/// to None when the caller leaves them out.
		/// </summary>
		public PhaseCompletedEventArgs(Phase phase, int status, Result result = Result.None, ApplyRestart restart = ApplyRestart.None)
			: base(phase)
		{
			this.Status = status;
			this.Result = result;
			this.Restart = restart;
		}

		public int Status { get; private set; }

		public Result Result { get; private set; }

		public ApplyRestart Restart { get; private set; }
	}
}
