using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// A tour source that answers through events: the document and hotspot images may arrive later.
/// </summary>
public interface AsyncResourceLoaderInterface
{
    event Action<XmlDocument> OnKrpanoDocumentReady;
    event Action<Texture2D> OnLoadImageReady;

    void getKrpanoDocument();

    void loadImage(HotSpot hotspot);
}
