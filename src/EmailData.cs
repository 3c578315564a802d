/// <summary>
/// A mail to open in the device's composer.
/// </summary>
public class EmailData
{
	public string Receivers { get; set; }
	public string Subject { get; set; }
}
