/*
 * Builds the skybox from one local JPEG per scene. The file is read with WWW inside a coroutine,
 * which runs on the supplied MonoBehaviour because this class is not one itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FileSystemPanoBackgroundBuilder : PanoBackgroundBuilderInterface
{
    private FileSystemResourceLoader loader;
    private CubeBuilder cubeBuilder;
    private MonoBehaviour context;
    private int size = 1024;
    private string PANO_RESOURCES_PATH = "Viewers/Pano/classic";
    private string MATERIAL_PATH = "/Material/Vision";

    public FileSystemPanoBackgroundBuilder(MonoBehaviour context, FileSystemResourceLoader loader, CubeBuilder cubeBuilder) {
        this.loader = loader;
        this.context = context;
        this.cubeBuilder = cubeBuilder;
    }

    public  void loadFromScene(Scene scene) {
        context.StartCoroutine(internalLoadFromScene("pano_complete" + scene.krpanoScenePosition + ".jpg"));
    }

    public IEnumerator internalLoadFromScene(string relativeEyePath)
    {
        WWW www = new WWW("file://" + loader.getAbsolutePath(relativeEyePath));
        yield return www;

        // The texture starts at 6144 by 1024 for size 1024, and LoadImageIntoTexture replaces that
        // with the image's own size.
        Texture2D loadedImage = new Texture2D(size * 6, size, TextureFormat.RGB24, false);
        www.LoadImageIntoTexture (loadedImage);
        www.Dispose();

        Cubemap cube = cubeBuilder.buildCubeFromOneTexture2D(loadedImage, size);
        Object.Destroy(loadedImage);
        // Yielding an ordinary object waits one frame before the skybox material is set.
        yield return cube;

        Material material = (Material)Resources.Load(PANO_RESOURCES_PATH + MATERIAL_PATH, typeof(Material));
        material.SetTexture ("_Tex", cube);
        RenderSettings.skybox = material;
    }

}
