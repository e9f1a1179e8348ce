/*
 * Builds a cubemap from one strip texture that holds six square faces side by side.
 */
using UnityEngine;

public class CubeBuilder {
	CubemapFace[] cubeFaces = { CubemapFace.PositiveX, CubemapFace.NegativeX, CubemapFace.PositiveY, 
 CubemapFace.NegativeY, CubemapFace.PositiveZ, CubemapFace.NegativeZ };
	
	public CubeBuilder()	{
	}
	
	//return a CubeMap containing a equal side 
	public Cubemap	buildCubeFromOneTexture2D(Texture2D texture, int height) {
		Cubemap cubemap = new Cubemap(height, TextureFormat.RGB24, false);
		for(int i = 0; i < cubeFaces.Length; i++)
		{
			// Face i is read starting at x = height*i. For example, with height 512, NegativeY (i
			// = 3) starts at x 1536, so the strip must be at least 6*height wide.
			cubemap.SetPixels(texture.GetPixels(height*i, 0, height, height), cubeFaces[i]);
			cubemap.Apply();
		}		
		return cubemap;
	}
}
