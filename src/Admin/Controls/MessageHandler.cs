namespace Admin.Controls
{
	/// <summary>
	/// Subscribers receive the sender plus the domain, the port and whether HTTPS is chosen.
	/// </summary>
	public delegate void MessageHandler(object sender, string domain, int port, bool isHttps);
}
