/*
 * A tour source that answers at once: each call returns its hotspot image, a path or the document
 * directly, with no events.
 */
using System.Xml;
using UnityEngine;

public interface ResourceLoaderInterface
{
    Texture2D loadImage(HotSpot hotspot);

    string getAbsolutePath(string relativePath);

    XmlDocument getKrpanoDocument();
}
