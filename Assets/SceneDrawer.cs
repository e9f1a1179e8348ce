/*
 * Puts a parsed scene on screen and reacts to clicks on it. setPanoConfig must run before start,
 * which draws the start scene. draw asks the background builder for the skybox and, for each
 * hotspot, makes a cube with its renderer off to catch raycasts, plus a sprite at the same point.
 * onClick matches the hit collider's name against the two dictionaries. Detail hotspots toggle a
 * picture quad through HotSpotDetailManager, and scene-change hotspots call moveTo, which clears
 * every object of the current scene before drawing the next one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

public class SceneDrawer
{
    private const string DEBUG_LOG_CLASS_NAME = "SceneDrawer";
    private string PANO_RESOURCES_PATH = "Viewers/Pano";
    private PanoConfig configs;
    private Scene current;
    /// <summary>
    /// Holds the name of the detail quad last opened, or null when none is open.
    /// </summary>
    private string hotSpotDetailSelected;
    /// <summary>
    /// Both maps are keyed by the click cube's name, the instance ID as text, which is the name
    /// onClick reads from the hit collider.
    /// </summary>
    private Dictionary<string, HotspotGameObject> hotspots; 
    private Dictionary<string, ChangeSceneGameObject> changeSceneHotspots;
    private SphericalCoordinates sphericalCoordinates;
    private AsyncResourceLoaderInterface resourceLoader;
    private PanoBackgroundBuilderInterface backgroundBuilder;
    private HotSpotDetailManager hotSpotDetailManager;
    
    public SceneDrawer (AsyncResourceLoaderInterface resourceLoader, PanoBackgroundBuilderInterface backgroundBuilder)
    {
        sphericalCoordinates = new SphericalCoordinates();
        this.resourceLoader = resourceLoader;
        this.backgroundBuilder = backgroundBuilder;
        hotspots = new Dictionary<string, HotspotGameObject>();
        changeSceneHotspots = new Dictionary<string, ChangeSceneGameObject>();
        hotSpotDetailManager = new HotSpotDetailManager(this.resourceLoader);
    }

    public void setPanoConfig(PanoConfig configs) {
        this.configs = configs;
    }

    public void start() {
        draw(configs.startScene);
    }

    /// <summary>
    /// Finds each object again by its stored name and destroys it, then empties both maps and
    /// removes every detail quad.
    /// </summary>
    public void clear(Scene scene) {
        foreach(HotspotGameObject o in hotspots.Values) {
            UnityEngine.Object.Destroy(GameObject.Find(o.cube.name));
            UnityEngine.Object.Destroy(GameObject.Find(o.go.name));
        }
        hotspots.Clear();

        foreach(ChangeSceneGameObject o in changeSceneHotspots.Values) {
            UnityEngine.Object.Destroy(GameObject.Find(o.cube.name));
            UnityEngine.Object.Destroy(GameObject.Find(o.go.name));
        }
        changeSceneHotspots.Clear();

        hotSpotDetailManager.destroyAllCreatedHostspotDetail();
        hotSpotDetailSelected = null;
    }

    public void moveTo(Scene scene) {
        clear(current);
        current = scene;
        draw(current);
    }

    public void draw(Scene current) {
        backgroundBuilder.loadFromScene(current);
        Debug.Log("requested loadFromScene");
        foreach (HotSpot hotspotDto in current.hotspots) {
            HotspotGameObject g = draw(hotspotDto);
            hotspots.Add(g.id, g);
        }

        foreach (ChangeSceneHotSpot changeSceneHotspotDto in current.nextAction) {
            ChangeSceneGameObject g = draw(changeSceneHotspotDto);
            changeSceneHotspots.Add(g.id, g);
        }
    }

    /// <summary>
    /// Any other collider that is hit, such as a detail quad named detail_&lt;id&gt;, is hidden.
    /// </summary>
    public void onClick(RaycastHit hit) {
        string cubeName = hit.collider.name;
        Debug.Log(string.Format("{0} {1} {2}", DEBUG_LOG_CLASS_NAME, "hit", cubeName));
        if (hotspots.ContainsKey(cubeName)) {
            onClickHotspotCube(hotspots[cubeName]);
        } else if (changeSceneHotspots.ContainsKey(cubeName)) {
            onClickChangeSceneHotspot(changeSceneHotspots[cubeName]);
        } else {
            hotSpotDetailManager.disable(GameObject.Find(cubeName));
        }
    }

    /// <summary>
    /// With quad A open, a click on hotspot B hides A and stops, so B opens on the next click.
    /// GameObject.Find skips inactive objects, so a hidden quad is not found and the next click on
    /// its hotspot builds a new quad with the same name. Hidden quads remain until clear destroys
    /// them.
    /// </summary>
    private void onClickHotspotCube(HotspotGameObject hotspot) {
        Debug.Log(string.Format("{0}: {1} {2}", DEBUG_LOG_CLASS_NAME, "onClickHotspotCube", hotspot));
        string detailHotspotId = hotSpotDetailManager.getDetailHotspotId(hotspot);
        // close then opened hotspot when clicking from others
        if (hotSpotDetailSelected != null && detailHotspotId != hotSpotDetailSelected) {
            GameObject selected = GameObject.Find(hotSpotDetailSelected);
            if (selected != null) {
                hotSpotDetailManager.disable(selected);
                hotSpotDetailSelected = null;
                return;
            }
        }

        // toggle detail hotspot visibility
        GameObject detailHotspot = GameObject.Find(detailHotspotId);
        if (detailHotspot != null) {
            hotSpotDetailManager.disable(detailHotspot);
            hotSpotDetailSelected = null;
            return;
        }

        hotSpotDetailManager.create(hotspot);
        hotSpotDetailSelected = detailHotspotId;
    }

    private void onClickChangeSceneHotspot(ChangeSceneGameObject hotspot) {
        // A sceneName missing from configs.scenes throws KeyNotFoundException.
        moveTo(configs.scenes[hotspot.dto.sceneName]);
    }

    /// <summary>
    /// The cube is scaled 7 with its renderer off and serves as the collider for clicks; naming it
    /// by its instance ID keeps each name unique. The sprite, scaled 5, sits at the same point and
    /// is turned about the vertical axis by the first value from CartesianToSpherical. That angle
    /// is negated when the hotspot's x is below zero.
    /// </summary>
    public HotspotGameObject draw(HotSpot item) {
        GameObject detail = GameObject.CreatePrimitive(PrimitiveType.Cube);
        detail.GetComponent<MeshRenderer>().enabled = false;
        Vector3 position = sphericalCoordinates.TranslateCoordinates(new Vector2(Convert.ToSingle(item.x), Convert.ToSingle(item.y)));
        detail.name = detail.GetInstanceID().ToString();
        detail.transform.position = position;
        detail.transform.localScale = new Vector3(7f, 7f, 7f);
        detail.AddComponent<EventTrigger> ();
        
        GameObject detailImageHolder = new GameObject();
        detailImageHolder.name = detailImageHolder.GetInstanceID().ToString();
        SpriteRenderer sr = detailImageHolder.AddComponent<SpriteRenderer> ();
        sr.sprite = Resources.Load(PANO_RESOURCES_PATH + "/hotspot-512-white", typeof(Sprite)) as Sprite;
        detailImageHolder.transform.position = position;
        Vector2 g = sphericalCoordinates.CartesianToSpherical(position);
        detailImageHolder.transform.localScale = new Vector3(5f, 5f, 1f);
        if (item.x < 0) {
            detailImageHolder.transform.localRotation = Quaternion.Euler(0, -g.x, 0);
        } else {
            detailImageHolder.transform.localRotation = Quaternion.Euler(0, g.x, 0);
        }
        Debug.Log(string.Format("{0}: {1} position: {2}  localposition: {3}", DEBUG_LOG_CLASS_NAME, "sceneChange", detail.transform.position, detail.transform.localPosition));

        HotspotGameObject result = new HotspotGameObject();
        result.id = detail.name;
        result.cube = detail;
        result.go = detailImageHolder;
        result.position = position; 
        result.dto = item;
        return result;
    }

    /// <summary>
    /// Built the same way as a detail hotspot, but with the scene-change sprite at scale 10.
    /// </summary>
    public ChangeSceneGameObject draw(ChangeSceneHotSpot item) {
        GameObject detail = GameObject.CreatePrimitive(PrimitiveType.Cube);
        detail.GetComponent<MeshRenderer>().enabled = false;
        Vector3 position = sphericalCoordinates.TranslateCoordinates(new Vector2(Convert.ToSingle(item.x), Convert.ToSingle(item.y)));
        detail.name = detail.GetInstanceID().ToString();
        detail.transform.position = position;
        detail.transform.localScale = new Vector3(7f, 7f, 7f);
        detail.AddComponent<EventTrigger> ();
        
        // draw a image
        GameObject detailImageHolder = new GameObject();
        detailImageHolder.name = detailImageHolder.GetInstanceID().ToString();
        SpriteRenderer sr = detailImageHolder.AddComponent<SpriteRenderer> ();
        sr.sprite = Resources.Load(PANO_RESOURCES_PATH + "/scene-hotspot-512-white", typeof(Sprite)) as Sprite;
        detailImageHolder.transform.position = position;
        Vector2 g = sphericalCoordinates.CartesianToSpherical(position);
        detailImageHolder.transform.localScale = new Vector3(10f, 10f, 1f);
        if (item.x < 0) {
            detailImageHolder.transform.localRotation = Quaternion.Euler(0, -g.x, 0);
        } else {
            detailImageHolder.transform.localRotation = Quaternion.Euler(0, g.x, 0);
        }

        ChangeSceneGameObject result = new ChangeSceneGameObject();
        result.id = detail.name;
        result.cube = detail;
        result.position = position; 
        result.dto = item;
        result.go = detailImageHolder;

        return result;
    }
}
