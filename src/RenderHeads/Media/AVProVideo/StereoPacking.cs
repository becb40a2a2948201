/*
 * Stereo frame layouts: none, top-bottom or left-right.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum StereoPacking
	{
		None = 0,
		TopBottom = 1,
		LeftRight = 2,
	}
}
