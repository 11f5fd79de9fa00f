namespace Install.Bootstrapper
{
	/// <summary>
	/// The engine phase running or last completed.
	/// </summary>
	public enum Phase
	{
		None,
		Detect,
		Plan,
		Apply
	}
}
