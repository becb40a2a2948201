/*
 * Producer contract: the current texture, its frame count and whether it needs a vertical flip.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public interface IMediaProducer
	{
		Texture GetTexture();
		int GetTextureFrameCount();
		bool RequiresVerticalFlip();
	}
}
