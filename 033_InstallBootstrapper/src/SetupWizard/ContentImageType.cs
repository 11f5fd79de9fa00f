namespace Install.Bootstrapper.SetupWizard
{
	/// <summary>
	/// The picture beside a page's content.
	/// </summary>
	public enum ContentImageType
	{
		None,
		Setup,
		Alert,
		Check,
		Right,
		Wrong
	}
}
