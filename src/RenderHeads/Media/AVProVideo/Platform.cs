/*
 * Target platforms. Count equals the number of real platforms, and Unknown sits outside that
 * range.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum Platform
	{
		Windows = 0,
		MacOSX = 1,
		iOS = 2,
		tvOS = 3,
		Android = 4,
		WindowsPhone = 5,
		WindowsUWP = 6,

		Count = 7,	// Keep always last
		Unknown = 100
	}
}
