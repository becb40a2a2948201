/// <summary>
/// Empty SingletonUI subclass; everything comes from SingletonUI&lt;DownProgressPanel&gt;.
/// </summary>
public class DownProgressPanel : SingletonUI<DownProgressPanel>
{
}
