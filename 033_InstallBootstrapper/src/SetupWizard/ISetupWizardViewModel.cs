using System;
using System.Collections.Generic;
using System.ComponentModel;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Setup;
using Garvanex.Views.Wizards;

namespace Install.Bootstrapper
{
	/// <summary>
	/// What the setup wizard's pages read and set on the wizard.
	/// </summary>
	public interface ISetupWizardViewModel : INotifyPropertyChanged
	{
		WizardStep DisplayStep { get; }
		WizardStep CurrentStep { get; }
		int CurrentStepIndex { get; }
		IReadOnlyCollection<WizardStep> Steps { get; }

		ICommand NextCommand { get; }
		ICommand PreviousCommand { get; }
		ICommand CancelCommand { get; }
		ICommand ExitCommand { get; }
		ICommand HelpCommand { get; }

		SetupWizard.WizardFlow WizardFlow { get; set; }
		string StepCaption { get; }
		string ErrorCaption { get; }
		string ErrorHeader { get; }
		string ErrorMessage { get; }

		bool IsLicenseAgreementAccepted { get; set; }
		string LicenseAgreementFilename { get; }

		string TargetFolder { get; }
		string InstallFolder { get; set; }
		long BytesRequired { get; }
		long MinimumBytesRequired { get; }

		BindingList<ComponentGridItem> Features { get; }
		IEnumerable<string> SelectedIds { get; }
		event EventHandler<FeatureEventArgs> FeaturesChanged;
		bool CanUpdateFeature(string id, bool isSelected);
		void UpdateFeature(string id, bool isSelected);

		bool IsProductLanguagesAvailable { get; }
		BindingList<ILookupEntry> Locales { get; }
		int Locale { get; set; }

		bool IsUpgrade { get; }
		bool HasLicense { get; }
		bool HasAuxiliaryDBs { get; }
		bool IsLicenseDetected { get; }
		bool IsLicenseUsable { get; }
		string ExistingLicenseInformation { get; }
		bool IgnoreExistingLicense { get; set; }
		bool IsConfigurationDetected { get; }
		bool IsConfigurationValid { get; }
		string ExistingConfigurationInformation { get; }
		bool IgnoreExistingConfiguration { get; set; }
		bool KeepLicense { get; set; }
		bool KeepConfiguration { get; set; }

		string ProgressMessage { get; }
		int ProgressPercentage { get; }
	}
}
