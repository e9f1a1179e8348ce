using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the full-size picture quad for a detail hotspot and keeps every quad it made, so they
/// can all be destroyed on a scene change.
/// </summary>
internal class HotSpotDetailManager
{
    private const string DEBUG_LOG_CLASS_NAME = "HotSpotDetailManager";
    private AsyncResourceLoaderInterface resourceLoader;
    private GameObject detailHotspot;
    private Queue<GameObject> pendingHotSpots;
    private List<GameObject> createdHotSpots;

    public HotSpotDetailManager(AsyncResourceLoaderInterface resourceLoader)
    {
        this.resourceLoader = resourceLoader;
        pendingHotSpots = new Queue<GameObject>();
        createdHotSpots = new List<GameObject>();
    }

    /// <summary>
    /// Destroys hidden quads too. Quads still waiting for an image are dropped, because the next
    /// scene's background request takes the place of the image request in flight.
    /// </summary>
    public void destroyAllCreatedHostspotDetail()
    {
        foreach (GameObject createdHotspot in createdHotSpots)
        {
            Debug.Log(string.Format("{0}: {1} remove detail hotspot: {2}", DEBUG_LOG_CLASS_NAME, "destroyAllCreatedHostspotDetail", createdHotspot.name));
            Object.Destroy(createdHotspot);
        }
        createdHotSpots.Clear();
        pendingHotSpots.Clear();
        this.resourceLoader.OnLoadImageReady -= OnTextureLoadFinished;
    }

    /// <summary>
    /// The "detail_" prefix keeps the quad name apart from the numeric instance-id names of the
    /// marker cubes, which onClick looks up.
    /// </summary>
    public string getDetailHotspotId(HotspotGameObject hotspot) {
        return "detail_" + hotspot.id;
    }

    /// <summary>
    /// Images arrive in the order they were asked for, so a second create before the first texture
    /// arrives waits behind the first quad.
    /// </summary>
    public void create(HotspotGameObject hotspot) {
        string id = getDetailHotspotId(hotspot);
        Debug.Log(string.Format("{0}: {1} {2}", DEBUG_LOG_CLASS_NAME, "create-id", id));
        detailHotspot = GameObject.CreatePrimitive(PrimitiveType.Quad);
        detailHotspot.name = id;
        // Parented to the camera at z 500, so the quad stays in front of the view whatever way the
        // camera turns.
        detailHotspot.transform.parent = Camera.main.transform;
        detailHotspot.transform.localRotation = Quaternion.Euler(0, 0, 0);
        detailHotspot.transform.localPosition = new Vector3(hotspot.position.x, hotspot.position.y, 500f);
        // Hidden until its texture arrives, so an untextured white quad is never shown.
        disable(detailHotspot);
        createdHotSpots.Add(detailHotspot);
        Debug.Log(string.Format("{0}: {1} position: {2}  localposition: {3}", DEBUG_LOG_CLASS_NAME, "create", detailHotspot.transform.position, detailHotspot.transform.localPosition));
        // The handler subscribes with the first waiting quad and removes itself once the last image
        // arrives.
        pendingHotSpots.Enqueue(detailHotspot);
        if (pendingHotSpots.Count == 1)
            this.resourceLoader.OnLoadImageReady += OnTextureLoadFinished;
        this.resourceLoader.loadImage(hotspot.dto);
        Debug.Log(string.Format("{0}: {1}", DEBUG_LOG_CLASS_NAME, "create-send-load"));
    }
    
    private void OnTextureLoadFinished(Texture2D texture) {
        GameObject detailHotspot = pendingHotSpots.Dequeue();
        // An image that could not be decoded leaves its quad hidden.
        if (texture != null) {
            Material material = new Material(Shader.Find("Sprites/Default"));
            material.mainTexture = texture;

            // Half the pixel size in world units, with integer division: a 1024x768 texture gives a
            // scale of 512 x 384.
            detailHotspot.transform.localScale = new Vector3(texture.width/2, texture.height/2, 1f);
            detailHotspot.GetComponent<Renderer>().material = material;

            enable(detailHotspot);
        }

        // ugly nasty way to de register the handler
        if (pendingHotSpots.Count == 0)
            this.resourceLoader.OnLoadImageReady -= OnTextureLoadFinished;
    }

    public void disable(GameObject hotspotDetail){
        hotspotDetail.SetActive(false);
    }

    public void enable(GameObject hotspotDetail){
        hotspotDetail.SetActive(true);
    }
}
