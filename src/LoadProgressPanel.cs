/// <summary>
/// Empty SingletonUI subclass; everything comes from SingletonUI&lt;LoadProgressPanel&gt;.
/// </summary>
public class LoadProgressPanel : SingletonUI<LoadProgressPanel>
{
}
