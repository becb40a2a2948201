/*
 * Before the first scene switch, records the active scene as the entry info. It then stores the
 * new info and loads its scene by name.
 */
using UnityEngine.SceneManagement;

public class GloSceneManager : SingletonBehaviour<GloSceneManager>
{
	public void EnterScene(enter_scene_info info, SceneType type)
	{
		GlobalDataManager data = Singleton<GlobalDataManager>.Instance;
		if (data.enter_scene_info == null)
		{
			data.enter_scene_info = new enter_scene_info { enter_scene_name = SceneManager.GetActiveScene().name };
		}
		data.SetEnterSceneInfo(info);
		SceneManager.LoadScene(info.enter_scene_name);
	}
}
