using System.Linq;
using Garvanex.Views.Wizards;
using Install.Tests;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

[assembly: BootstrapperApplication(typeof(Install.Bootstrapper.CmsBootstrapperApplication))]

namespace Install.Bootstrapper
{
	/// <summary>
	/// The bootstrapper application the Burn engine loads: the bundle's first package is the product, its
	/// prerequisite checks are the lists of 040 (by package and feature id), and the existing server configuration
	/// and licence are detected before the wizard starts. A successful install launches the installed program.
	/// </summary>
	public class CmsBootstrapperApplication : DvrBootstrapperApplication
	{
		public CmsBootstrapperApplication()
		{
			KnownPackageTests.Add("Server", typeof(CmsPackageCompatibilityTests));
			KnownPackageTests.Add("VideoGuard", typeof(VideoGuardPackageCompatibilityTests));
			KnownFeatureTests.Add("Server", typeof(ModelsCompatibilityTests));
			KnownFeatureTests.Add("Client", typeof(ClientCompatibilityTests));
			KnownFeatureTests.Add("FaceRecognition", typeof(FR2PackageCompatibilityTests));
			KnownFeatureTests.Add("FaceRecognitionFiles", typeof(FR2GoodFilesCompatibilityTests));
			KnownFeatureTests.Add("LicensePlateRecognition", typeof(LPRPackageCompatibilityTests));

			// The related product found installed is an earlier version of this bundle's own package, so it is of
			// this package's type.
			DetectComplete += (sender, e) =>
			{
				if (InstalledPackageInfo != null && InstalledPackageInfo.PackageType == null)
				{
					InstalledPackageInfo.PackageType = PackageInfo.PackageType;
				}
			};
		}

		protected override string PackageId
		{
			get { return WixData.WixPackages.First().Package; }
		}

		protected override void OnInitialize()
		{
			ExistingData = new CmsExistingData();
			ExistingData.Detect(ProgramData, PackageInfo);
		}

		protected override SetupWizardViewModel InitializeModel()
		{
			return new CmsSetupWizardViewModel(this);
		}

		protected override void OnCompleted(int status)
		{
			if (status == 0 && Command.Action == LaunchAction.Install)
			{
				LaunchTargetApplication();
			}
		}
	}

	public class CmsSetupWizardViewModel : SetupWizardViewModel
	{
		public CmsSetupWizardViewModel(DvrBootstrapperApplication ba)
			: base(ba)
		{
			CreateNavigationCommands(Commands.Previous | Commands.Next | Commands.Cancel | Commands.Exit);
			UpdateState();
		}
	}
}
