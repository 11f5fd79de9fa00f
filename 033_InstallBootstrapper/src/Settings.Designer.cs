namespace Install.Bootstrapper
{
	/// <summary>
	/// Settings class.
	/// </summary>
	internal sealed class Settings
	{
		/// <summary>
		/// Setting changing event handler.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
		{
		}

		/// <summary>
		/// Settings saving event handler.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
	}
}
