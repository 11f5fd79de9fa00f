namespace Install.Bootstrapper.SetupWizard
{
	/// <summary>
	/// The sequence of pages the setup wizard walks.
	/// </summary>
	public enum WizardFlow
	{
		Install,
		Upgrade,
		Modify,
		Uninstall,
		ExistingDataInstall,
		UnableToInstall
	}
}
