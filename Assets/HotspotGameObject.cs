/*
 * Holds what SceneDrawer creates per hotspot: the click cube, whose name is id, the sprite object,
 * the shared position and the parsed data.
 */
using UnityEngine;

public class HotspotGameObject
{
    public string id;
    public GameObject cube;
    public GameObject go;
    public Vector3 position;
    public HotSpot dto;
    public Texture2D texture;
}

public class ChangeSceneGameObject
{
    public string id;
    public GameObject cube;
    public GameObject go;
    public Vector3 position;
    public ChangeSceneHotSpot dto;
}
