/// <summary>
/// Keeps the logged-in user info and scene-entry records. Setters store clones, so later edits to
/// the caller's object do not leak in. The getters return the stored instance itself, and the as
/// cast returns null when the stored object is not a T.
/// </summary>
public class GlobalDataManager : Singleton<GlobalDataManager>
{
    public user_info global_user_info;
    public enter_scene_info enter_scene_info;
    public enter_scene_info last_enter_scene_info;
    public enter_scene_info select_enter_scene_info;

    /// <summary>
    /// Order matters: the current entry moves to last_enter_scene_info before the new clone
    /// replaces it, so one step of history is kept.
    /// </summary>
    public void SetEnterSceneInfo<T>(T info) where T : enter_scene_info
    {
        last_enter_scene_info = this.enter_scene_info;
        // Clone is a memberwise copy; with only string and int fields, the copy is independent of
        // the caller's object.
        this.enter_scene_info = info.Clone() as T;
    }
    public void SetSelectSceneInfo<T>(T info) where T : enter_scene_info
    {
        select_enter_scene_info = info.Clone() as T;
    }
    public T GetCurrentEnterSceneInfo<T>() where T : enter_scene_info
    {
        return this.enter_scene_info as T;
    }
    public T GetSelectSceneInfo<T>() where T : enter_scene_info
    {
        return select_enter_scene_info as T;
    }
}
