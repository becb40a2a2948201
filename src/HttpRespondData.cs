/// <summary>
/// Raw reply text and the encryption type FJsonData decrypts it with.
/// </summary>
public class HttpRespondData
{
	public string respond;
	public EncryType encryType;
}
