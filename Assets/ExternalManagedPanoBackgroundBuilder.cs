/*
 * Builds the skybox from face images fetched through DataChunckTransfer. loadFromScene sends the
 * scene's face paths out, and the joined answer later reaches loadCompleted by name through
 * SendMessage, which is why this component must share its GameObject with DataChunckTransfer. The
 * decoded image is turned into a cubemap that is set on the skybox material.
 */
using UnityEngine;

[RequireComponent(typeof(DataChunckTransfer))]
public class ExternalManagedPanoBackgroundBuilder : MonoBehaviour, PanoBackgroundBuilderInterface
{
    /// <summary>
    /// These are the texture's starting size for decoding: width 0 and height 1024 unless setWidth
    /// or setHeight change them. Height is also passed to buildCubeFromOneTexture2D.
    /// </summary>
    private int width;
    private int height = 1024;
    private Cubemap cube;
    private CubeBuilder builder;
    private Texture2DLoader textureLoader;
    private const string DEBUG_LOG_CLASS_NAME = "ExternalManagedPanoBackgroundBuilder";
    private const string PANO_RESOURCES_PATH = "Viewers/Pano/classic";
    private const string MATERIAL_PATH = "/Material/Vision";
    private const string ON_LOAD_COMPLETE_METHOD_NAME = "loadCompleted";

    void Start () {
        builder = new CubeBuilder();
        textureLoader = new Texture2DLoader();
        Debug.Log(string.Format("{0} {1} {2} {3}", DEBUG_LOG_CLASS_NAME, "start", this.GetType(), this.GetInstanceID()));
    }

    void setWidth(int width) {
        Debug.Log(string.Format("{0} {1} {2} {3}", DEBUG_LOG_CLASS_NAME, "setWidth", this.GetType(), this.GetInstanceID()));
        Debug.Log(string.Format("{0} {1} from: {2} to: {3}", DEBUG_LOG_CLASS_NAME, "setWidth", this.width, width));
        this.width = width;
    }

    void setHeight(int height) {
        Debug.Log(string.Format("{0} {1} {2} {3}", DEBUG_LOG_CLASS_NAME, "setHeight", this.GetType(), this.GetInstanceID()));
        Debug.Log(string.Format("{0} {1} from: {2} to: {3}", DEBUG_LOG_CLASS_NAME, "setHeight", this.height, height));
        this.height = height;
    }

    public  void loadFromScene(Scene scene) {
        DataChunckTransfer.Instance.loadClassicPanoBackground(scene.backgound, this.GetType(), ON_LOAD_COMPLETE_METHOD_NAME);
    }

    /// <summary>
    /// The previous cubemap is destroyed before the new one replaces it, and the decoded texture is
    /// destroyed once the cube is built, so each load keeps one cubemap alive. Resources.Load
    /// returns the shared material asset, so setting _Tex changes it wherever that material is
    /// used.
    /// </summary>
    private void loadCompleted(string data) {
        Texture2D loadedImage = textureLoader.load(width, height, data);
        if (loadedImage == null) {
            Debug.LogError("could not create texture2D");
            return;
        }

        Object.Destroy(cube);

        cube = builder.buildCubeFromOneTexture2D(loadedImage, height);
        Object.Destroy(loadedImage);
        Material material = (Material)Resources.Load(PANO_RESOURCES_PATH + MATERIAL_PATH, typeof(Material));
        material.SetTexture ("_Tex", cube);
        RenderSettings.skybox = material;
    }
}
