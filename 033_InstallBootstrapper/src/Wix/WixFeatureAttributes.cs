using System;

namespace Install.Bootstrapper.Wix
{
	/// <summary>
	/// The Windows Installer feature attributes (msidbFeatureAttributes) of a WixPackageFeatureInfo.
	/// </summary>
	[Flags]
	public enum WixFeatureAttributes
	{
		FavorLocal = 0,
		FavorSource = 1,
		FavorAdvertise = 4,
		UiDisallowAbsent = 16
	}
}
