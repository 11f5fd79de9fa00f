namespace Install.Bootstrapper.SetupWizard
{
	/// <summary>
	/// The sequence of pages the setup wizard walks.
	/// </summary>
	public enum WizardFlow
	{
		ExistingDataInstall,
		Install,
		Modify,
		UnableToInstall,
		Uninstall,
		Upgrade
	}
}
