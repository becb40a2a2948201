/*
 * Builds the mapnative scene from five objects: a main camera moved back to z −10, a role camera
 * tagged MapRoleCamera that is raised 10 and tilted 60° down, a flat 1000×1000 box collider on the
 * MapPlane layer, an EventSystem, and MapManager with a MeshRenderer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    static void MapNative()
    {
        MainCamera().transform.position = new Vector3(0, 0, -10);
        Make<Camera>("RoleCamera", c => { c.tag = "MapRoleCamera"; c.transform.position = new Vector3(0, 10, -5.77f); c.transform.eulerAngles = new Vector3(60, 0, 0); });
        Make<BoxCollider>("MapPlane", b => { b.gameObject.layer = LayerMask.NameToLayer("MapPlane"); b.size = new Vector3(1000, 0, 1000); });
        Make<EventSystem>("EventSystem");
        Make<MapManager>("MapManager", m => m.gameObject.AddComponent<MeshRenderer>());
    }
}
