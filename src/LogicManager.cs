/*
 * Holds the current state name. On the game-over message it returns to the scene in
 * last_enter_scene_info, or quits the plug when there is none. Any other message is ignored.
 */
using UnityEngine;

public class LogicManager : SingletonBehaviour<LogicManager>
{
	public string CurrentState { get; private set; }

	public void GoToState(string state)
	{
		CurrentState = state;
	}

	public void SentEvent(string msg)
	{
		if (msg != LogicMsg.cGameOver)
		{
			return;
		}
		enter_scene_info back = Singleton<GlobalDataManager>.Instance.last_enter_scene_info;
		if (back == null)
		{
			Debug.LogError("LogicManager: no scene to return to");
			SingletonBehaviour<GlobalManager>.Instance.ExitPlug();
			return;
		}
		SingletonBehaviour<GloSceneManager>.Instance.EnterScene(back, SceneType.lobby);
	}
}
