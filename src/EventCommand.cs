/// <summary>
/// Command names for events; RENDER_MAP is the only member.
/// </summary>
public enum EventCommand
{
	RENDER_MAP
}
