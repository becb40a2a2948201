/*
 * Media error codes: None is zero and LoadFailed is 100.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum ErrorCode
	{
		None = 0,

		LoadFailed = 100
	}
}
