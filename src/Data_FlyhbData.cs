/// <summary>
/// Record holding a single id string.
/// </summary>
public class Data_FlyhbData
{
	public string id;
}
