namespace Admin.Controls
{
	/// <summary>
	/// Subscribers receive the sender plus text, a number and a flag.
	/// </summary>
	public delegate void MessageHandler(object sender, string message, int value, bool flag);
}
