using System;

namespace Install.Bootstrapper
{
	/// <summary>
	/// Initializes a new instance of the Install.Bootstrapper.FeatureEventArgs class.
	/// </summary>
	/// <param name="feature">The installable feature.</param>
	public class FeatureEventArgs : EventArgs
	{
		/// <summary>
		/// Carries the feature that the event refers to. The reference is stored as given, so a
		/// null feature is passed through.
		/// </summary>
		public FeatureEventArgs(Feature feature)
		{
			this.Feature = feature;
		}

		public Feature Feature { get; private set; }
	}
}
