using Garvanex.Infrastructure.Bindings;
using Install.Bootstrapper.SetupWizard.Pages;

namespace Install.Bootstrapper.SetupWizard
{
	/// <summary>
	/// The pages of the setup wizard; each names the view that shows it.
	/// </summary>
	public enum SetupWizardStepViewKind
	{
		[View(typeof(InstallWelcomePageView))]
		InstallWelcome,
		[View(typeof(LicenseAgreementPageView))]
		LicenseAgreement,
		[View(typeof(DestinationFolderPageView))]
		DestinationFolder,
		[View(typeof(ComponentSelectionPageView))]
		ComponentSelection,
		[View(typeof(ExistingLicDetectedPageView))]
		ExistingLicenseDetected,
		[View(typeof(ExistingConfDetectedPageView))]
		ExistingConfigurationDetected,
		[View(typeof(InstallProgressPageView))]
		Installing,
		[View(typeof(InstallCompletedPageView))]
		Completed,
		[View(typeof(ExistingDataInstallCompletedPageView))]
		ExistingDataCompleted,
		[View(typeof(UpgradeWelcomePageView))]
		UpgradeWelcome,
		[View(typeof(UpgradeCompletedPageView))]
		UpgradeCompleted,
		[View(typeof(ModifyWelcomePageView))]
		ModifyWelcome,
		[View(typeof(ModifyCompletedPageView))]
		ModifyCompleted,
		[View(typeof(UninstallOptionsPageView))]
		UninstallOptions,
		[View(typeof(UninstallProgressPageView))]
		Uninstalling,
		[View(typeof(UninstallCompletedPageView))]
		UninstallCompleted,
		[View(typeof(AnotherVersionDetectedPageView))]
		AnotherVersionDetected
	}
}
