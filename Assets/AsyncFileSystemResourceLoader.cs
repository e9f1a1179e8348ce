/*
 * Turns the synchronous file-system loader into an event-style interface. Each call runs the
 * wrapped loader at once and passes the result to the matching event.
 */
using System;
using System.Xml;
using UnityEngine;

public class AsyncFileSystemResourceLoader : AsyncResourceLoaderInterface
{
	private FileSystemResourceLoader loader;
	public event Action<XmlDocument> OnKrpanoDocumentReady;
	public event Action<Texture2D> OnLoadImageReady; 

	public AsyncFileSystemResourceLoader(string sceneDirPath, Texture2DLoader loader)
	{
		this.loader = new FileSystemResourceLoader(sceneDirPath, loader);
	}

	public void getKrpanoDocument()
	{
		// The load runs only inside this check, so a call made before any handler subscribes reads
		// nothing and returns nothing.
		if(OnKrpanoDocumentReady != null)
		{
			OnKrpanoDocumentReady(loader.getKrpanoDocument());
		}
	}
	
	public void loadImage(HotSpot hotspot)
	{
		if(OnLoadImageReady != null)
		{
			OnLoadImageReady(loader.loadImage(hotspot));
		}
	}
	
	public string getAbsolutePath(string relativePath)
	{
		return loader.getAbsolutePath(relativePath);
	}

}
