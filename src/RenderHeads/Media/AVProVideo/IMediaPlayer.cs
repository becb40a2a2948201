namespace RenderHeads.Media.AVProVideo
{
	
	/// <summary>
	/// Keep state changes in Update, because Render is polled separately from OnRenderObject.
	/// </summary>
	public interface IMediaPlayer
	{
		// Polled by MediaPlayer.Update()
		// Should be used to update state logic
		void Update();

		// Polled by MediaPlayer.OnRenderObject()
		// Should be used to modify OpenGL state
		void Render();
	}
}
