using UnityEngine;

/// <summary>
/// Shows a krpano tour: from tourFolder on the file system, or, when it is empty, from the hosting
/// page through the ExternalManaged components on this GameObject. A click on a marker goes to the
/// SceneDrawer.
/// </summary>
public class PanoViewer : MonoBehaviour
{
    public string tourFolder;
    private SceneDrawer drawer;

    void Start () {
        AsyncResourceLoaderInterface loader;
        PanoBackgroundBuilderInterface builder;
        if (!string.IsNullOrEmpty(tourFolder)) {
            Texture2DLoader textureLoader = new Texture2DLoader();
            loader = new AsyncFileSystemResourceLoader(tourFolder, textureLoader);
            builder = new FileSystemPanoBackgroundBuilder(this, new FileSystemResourceLoader(tourFolder, textureLoader), new CubeBuilder());
        } else {
            loader = GetComponent<ExternalManagedResourceLoader>();
            builder = GetComponent<ExternalManagedPanoBackgroundBuilder>();
        }
        drawer = new SceneDrawer(loader, builder);
        PanoParserInterface parser = new KrpanoParser();
        loader.OnKrpanoDocumentReady += doc => {
            drawer.setPanoConfig(parser.parse(doc));
            drawer.start();
        };
        loader.getKrpanoDocument();
    }

    void Update () {
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
            drawer.onClick(hit);
        }
    }
}
