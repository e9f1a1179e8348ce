/*
 * Loads scene resources from one directory. Images are read as raw bytes and handed to the texture
 * loader, and krpano.xml is parsed into an XmlDocument. Every path joins the directory, the
 * platform separator and a relative name.
 */
using System.IO;
using UnityEngine;
using System.Xml;

public class FileSystemResourceLoader : ResourceLoaderInterface
{
	private string sceneDirPath;
	private Texture2DLoader textureLoader;

	public FileSystemResourceLoader(string sceneDirPath,Texture2DLoader loader)
	{
		this.sceneDirPath = sceneDirPath;
		this.textureLoader = loader;
	}

    public Texture2D loadImage(HotSpot hotspot)
    {
        var imageData = File.ReadAllBytes(getAbsolutePath(hotspot.image));
        return textureLoader.load(1, 1, imageData);
    }

    public string getAbsolutePath(string relativePath)
    {
        return sceneDirPath + Path.DirectorySeparatorChar + relativePath;
    }

	public XmlDocument getKrpanoDocument()
	{
		var krpanoXmlPath = getAbsolutePath("krpano.xml");
		XmlDocument doc = new XmlDocument();
		// With a null resolver, external DTDs and entities named in the XML are not fetched while
		// loading.
		doc.XmlResolver = null;
		doc.Load(krpanoXmlPath);
		return doc;
	}
}
