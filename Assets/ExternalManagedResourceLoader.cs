/*
 * Fetches the krpano XML and hotspot images through DataChunckTransfer and raises an event when
 * each answer arrives. The two complete methods are reached by name via SendMessage. Subscribers
 * must be attached before a request, because invoking an event with no handlers throws.
 */
using System.Xml;
using System;
using UnityEngine;

[RequireComponent(typeof(DataChunckTransfer))]
class ExternalManagedResourceLoader : MonoBehaviour, AsyncResourceLoaderInterface
{
    public event Action<Texture2D> OnLoadImageReady;
    public event Action<XmlDocument> OnKrpanoDocumentReady;

    private Texture2DLoader textureLoader;
    private const string DEBUG_LOG_CLASS_NAME = "ExternalManagedResourceLoader";
    private string ON_RESOURCE_IMAGE_LOAD_COMPLETE_METHOD_NAME = "loadImageComplete";
    private string ON_KRPANO_LOAD_COMPLETE_METHOD_NAME = "loadKrpanoComplete";

    void Start () {
        textureLoader = new Texture2DLoader();
        Debug.Log(string.Format("{0} start {1} {2}", DEBUG_LOG_CLASS_NAME, this.GetType(), this.GetInstanceID()));
    }


    void AsyncResourceLoaderInterface.getKrpanoDocument() {
        DataChunckTransfer.Instance.loadKrpanoConfig("krpano.xml", this.GetType(), ON_KRPANO_LOAD_COMPLETE_METHOD_NAME);
    }

    private void loadKrpanoComplete(string data) {
        Debug.Log(string.Format("{0} {1} -\n{2}", DEBUG_LOG_CLASS_NAME, "loadKrpanoComplete", data));
        XmlDocument doc = new XmlDocument();
        // With no resolver, DTDs and external entities named in the answer are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(data);
        OnKrpanoDocumentReady(doc);
    }


    void AsyncResourceLoaderInterface.loadImage(HotSpot hotspot) {
        DataChunckTransfer.Instance.loadResourceImage(hotspot.image, this.GetType(), ON_RESOURCE_IMAGE_LOAD_COMPLETE_METHOD_NAME);
    }

    private void loadImageComplete(string data) {
        Debug.Log(string.Format("{0} {1} -\n{2}", DEBUG_LOG_CLASS_NAME, "loadImageComplete", data));
        // LoadImage resizes the texture to the decoded image, so the 1x1 start size does not limit
        // it. A failed decode passes null on to subscribers.
        OnLoadImageReady.Invoke(textureLoader.load(1, 1, data));
    }
}
