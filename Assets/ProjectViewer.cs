using System.Collections.Generic;
using System.IO;
using UnityEngine;
using mitatia;
using Material = UnityEngine.Material;

/// <summary>
/// Opens an exported project: the mesh file (for example "scene.zpb") and its siblings
/// "scene.info", "scene.materials", "scene.lights", "scene.views", and the background images in
/// the same folder. The objects the reader creates are destroyed with this component.
/// </summary>
[RequireComponent(typeof(VELRIMEXPrjReader))]
public class ProjectViewer : MonoBehaviour {

	public string meshFilePath;
	public bool transparency = true;
	public bool reflections = true;
	public bool background = true;
	public float lightIntensity = 1f;
	public float ambientMultiplier = 0.7f;
	public bool customShader;
	public int shadowQuality;
	public bool mobileReflections = true;

	private List<Object> objList = new List<Object>();
	private List<GameObject> goList = new List<GameObject>();

	void Start () {
		string path = Path.GetFullPath(meshFilePath);
		VELRIMEXPrjReader reader = VELRIMEXPrjReader.use;
		reader.SetOptions(transparency, reflections, background, lightIntensity, ambientMultiplier, customShader, shadowQuality, mobileReflections);
		if (!reader.LoadInfoFile(Path.ChangeExtension(path, ".info")))
			return;
		Dictionary<string, Material> materials = reader.LoadMaterialsFile(Path.ChangeExtension(path, ".materials"), objList);
		reader.LoadLightsFile(Path.ChangeExtension(path, ".lights"), goList);
		bool cancel = false;
		reader.LoadMeshFile(path, materials, goList, ref cancel);
		ViewList views = reader.LoadViewsFile(Path.ChangeExtension(path, ".views"), goList);
		if (views != null)
			reader.SetView(views.views[0]);
		reader.LoadBackground(Path.GetDirectoryName(path), objList);
	}

	void OnDestroy () {
		foreach (GameObject go in goList)
			Destroy(go);
		foreach (Object obj in objList)
			Destroy(obj);
	}
}
