/// <summary>
/// Fills a new T from name=value lines, skipping '#' lines and lines with no name before the first
/// '='.
/// </summary>
public class ReadKeyValue
{
	public static T Read<T>(string text) where T : new()
	{
		T result = new T();
		foreach (string line in text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0 && !line.TrimStart().StartsWith("#"))
				ReadTable.SetField(result, line.Substring(0, eq), line.Substring(eq + 1));
		}
		return result;
	}
}
