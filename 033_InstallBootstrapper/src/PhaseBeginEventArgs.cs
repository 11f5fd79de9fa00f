using System;

namespace Install.Bootstrapper
{
	/// <summary>
	/// Initializes a new instance of the Install.Bootstrapper.PhaseBeginEventArgs class.
	/// </summary>
	/// <param name="phase">The phase that started.</param>
	public class PhaseBeginEventArgs : EventArgs
	{
		/// <summary>
		/// Reports which engine phase has started. The phase is stored as given.
		/// </summary>
		public PhaseBeginEventArgs(Phase phase)
		{
			this.Phase = phase;
		}

		public Phase Phase { get; private set; }
	}
}
