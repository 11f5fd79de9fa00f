namespace Install.Bootstrapper
{
	/// <summary>
	/// The Windows Installer exit codes the bootstrapper hands back to the engine.
	/// </summary>
	public enum MsiExitCode
	{
		ERROR_SUCCESS = 0,
		ERROR_INVALID_DATA = 13,
		ERROR_INSTALL_USEREXIT = 1602,
		ERROR_INSTALL_FAILURE = 1603,
		ERROR_PRODUCT_UNINSTALLED = 1614,
		ERROR_INSTALL_PLATFORM_UNSUPPORTED = 1633,
		ERROR_PRODUCT_VERSION = 1638
	}
}
