/*
 * Reads a project made of info, material, light, view and mesh files through
 * VelriMexObjsSerializer and builds the matching Unity scene objects. SetOptions fills the private
 * flags, and the material, light and background loaders read them at load time. LoadMaterialsFile
 * returns a name-keyed dictionary that LoadMeshFile needs to assign each submesh's material, so
 * materials must load before meshes. Created textures, cubemaps and materials go into the caller's
 * objList, and created GameObjects go into goList. viewList is kept for getViewList, and SetView
 * places the player from one View.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using mitatia;
using Material = UnityEngine.Material;
using LightType = mitatia.LightType;
using Color = UnityEngine.Color;

public class VELRIMEXPrjReader : MonoBehaviour {

	private static VELRIMEXPrjReader _use;
	/// <summary>
	/// LoadInfoFile accepts only info files whose version equals this value.
	/// </summary>
	private const int PROTO_VERSION = 1;

	public int NumFaces;
	public float SizeTexturesMB; 
	/// <summary>
	/// Edge length in pixels of each background face. LoadInfoFile overwrites it, and
	/// SizeBackgroundMB derives a memory size from it.
	/// </summary>
	public int SizeBackgroundPix = 512;

	private bool _transparency = true;
	private bool _reflections = true;
	private bool _customShader;
	private bool _background = true;
	private float _lightIntensity = 1f;
	/// <summary>
	/// Scales the ambient color from the lights file, so (1,1,1) becomes (0.7,0.7,0.7) with the
	/// default.
	/// </summary>
	private float _ambientMultiplier = 0.7f;
	private bool _mobileReflections = true;

	private ViewList viewList;

	/// <summary>
	/// 1 gives point and spot lights hard shadows, 2 gives soft shadows, and any other value gives
	/// none.
	/// </summary>
	private int _shadowQuality;

	// The static singleton instance
	public static VELRIMEXPrjReader use {
		get {
			// While no instance exists, each access searches the scene again and returns null.
			// Once an instance is found it is cached.
			if (_use == null) {
				// Find the singleton instance if it's not been assigned yet
				_use = FindObjectOfType (typeof(VELRIMEXPrjReader)) as VELRIMEXPrjReader;
			}
			return _use;
		}
	}

	/// <summary>
	/// Must run before the Load methods to take effect, because they read these fields while
	/// loading. Objects that were already built are not updated.
	/// </summary>
	public void SetOptions (bool transp, bool refl, bool background, float lightInt, float ambientMult, bool customShader, 
		int shadowQuality, bool mobileReflections){
		print ("SetOptions VELRIMEXPrjReader");
		_transparency = transp;
		_reflections = refl;
		_background = background;
		_lightIntensity = lightInt;
		_ambientMultiplier = ambientMult;
		_customShader = customShader;
		_mobileReflections = mobileReflections;
		_shadowQuality = shadowQuality;
	}

	public ViewList getViewList (){
		return viewList;
	}

	/// <summary>
	/// Loads the info file.
	/// </summary>
	/// <returns><c>true</c>, if info file was loaded, <c>false</c> otherwise.</returns>
	/// <param name="filePath">File path.</param>
	public bool LoadInfoFile(string filePath){
		print ("LoadInfoFile VELRIMEXPrjReader");
		Info info;

		using (var stream = File.OpenRead(filePath)) {
			VelriMexObjsSerializer rdr = new VelriMexObjsSerializer ();
			info = (Info)rdr.Deserialize(stream, null, typeof(Info));
		}

		// On a mismatch, NumFaces, SizeTexturesMB and SizeBackgroundPix keep their previous
		// values.
		if (info.version != PROTO_VERSION) {
			Debug.LogError ("Wrong version. Expected: " + PROTO_VERSION + " - Found: " + info.version);
			return false;
		}

		NumFaces = info.numFaces;
		SizeTexturesMB = info.sizeTexturesMB;
		SizeBackgroundPix = info.sizeBackgroundPix;

		return true;
	}

	/// <summary>
	/// Loads the materials file.
	/// </summary>
	/// <returns>The created materials by name.</returns>
	/// <param name="matFilePath">Mat file path.</param>
	public Dictionary<string, Material> LoadMaterialsFile(string matFilePath, List<Object> objList){
		print ("LoadMaterialsFile VELRIMEXPrjReader");

		Dictionary<string, Material> dictMats = new Dictionary<string,Material>();

		// Texture and cubemap file names are resolved against this directory; the trailing
		// separator lets them be appended by plain concatenation.
		string dir = Path.GetDirectoryName(matFilePath) + Path.DirectorySeparatorChar;

		MaterialList matList;
		// Cubemaps are built once and shared by all materials. The value is null when reflections
		// are off or any face file is missing, and then the reflective shaders below are never
		// chosen.
		Cubemap[] cubeMaps = _reflections ? CreateCubeMaps(dir) : null;
		if(cubeMaps != null)
			objList.AddRange(cubeMaps);

		using (var stream = File.OpenRead(matFilePath)) {
			VelriMexObjsSerializer rdr = new VelriMexObjsSerializer ();
			matList = (MaterialList)rdr.Deserialize(stream, null, typeof(MaterialList));

			for(int i = 0; i < matList.materials.Count; i++) {
				mitatia.Material srcMat = matList.materials[i];
				Material mat = null;
				// Any diffuse alpha below 1 counts as transparent, e.g. 0.99.
				bool transparent = srcMat.diffuse.alpha < 1f;

				// Choice order: glass for transparent sources when transparency is on, then a
				// reflective material if cubemaps exist and the source names a reflection map,
				// else the base material. With transparency off, a transparent source falls
				// through to the reflective or base branch.
				if(_transparency && transparent){
					mat = Object.Instantiate(Resources.Load("GlassMat", typeof(Material))) as Material;
				}else{
					if(cubeMaps != null && srcMat.reflectionMap != null){
						if(_mobileReflections){
							// Mobile reflections use the built-in Reflective/Diffuse shader
							// instead of the ReflectiveMat resource.
							mat = new Material(Shader.Find("Reflective/Diffuse"));
						}else{
							mat = Object.Instantiate(Resources.Load("ReflectiveMat", typeof(Material))) as Material;
						}
					}
					else{
						mat = Object.Instantiate(Resources.Load("BaseMat", typeof(Material))) as Material;
					}
				}

				if(mat != null){
					// Specular highlights are zeroed wherever the chosen shader has them, with a
					// black spec color and zero shininess.
					if(mat.HasProperty("_SpecColor")){
						mat.SetColor("_SpecColor", new Color(0f,0f,0f,1f));
					}

					if(mat.HasProperty("_Shininess")){
						mat.SetFloat("_Shininess", 0f);
					}
						

					bool bHastexture = false;
					// A texture loads only if the shader has a main texture slot and a name is
					// given. The resolved path must stay within dir, so a name like ../x.jpg is
					// logged and skipped.
					if(mat.HasProperty("_MainTex") && srcMat.baseTexture != string.Empty){
						string filePath = dir + srcMat.baseTexture;
						if(!IsInsideFolder(dir, filePath)){
							Debug.LogError("Texture file outside project folder: " + srcMat.baseTexture);
						}else if(!File.Exists(filePath)){
							Debug.LogError("Texture file not found: " + filePath);
						}else{
							byte[] fileData = File.ReadAllBytes(filePath);
							// The 4x4 size is only a starting size; LoadImage resizes the texture
							// to the decoded image.
							Texture2D tex = new Texture2D(4, 4);
							tex.LoadImage(fileData);
	
							mat.mainTexture = tex;
							objList.Add(tex);
							bHastexture = true;
						}
					}

					if(mat.HasProperty("_Color")){
						// White keeps a texture from being tinted; glass gets fully clear black;
						// otherwise the source diffuse is used.
						if(bHastexture){
							mat.SetColor("_Color", new Color(1f, 1f, 1f));
						}else if(_transparency && transparent){
							mat.SetColor("_Color", new Color(0f, 0f, 0f, 0f));
						}else{
							Color diffColor = new Color(srcMat.diffuse.red, srcMat.diffuse.green, srcMat.diffuse.blue, srcMat.diffuse.alpha);
								// When a reflection map is named but no cubemaps exist, the
								// diffuse is brightened instead through CheckDiffColor.
								if(cubeMaps == null && srcMat.reflectionMap != null)
									CheckDiffColor(srcMat.reflectionVal, ref diffColor);
							mat.SetColor("_Color", diffColor);
						}
					}

					if(cubeMaps != null && srcMat.reflectionMap != null){

						if(mat.HasProperty("_Cube"))
							SetCubeMap(mat, srcMat, cubeMaps);

						if(mat.HasProperty("_ReflectColor"))
							mat.SetColor("_ReflectColor", new Color(srcMat.reflectionVal, srcMat.reflectionVal, srcMat.reflectionVal));

						if(!_mobileReflections){
							// Only opaque black matches here, because Color equality includes
							// alpha, so the clear black set for glass is left as it is.
							if(mat.GetColor("_Color").Equals(new Color(0f, 0f, 0f))){
								mat.SetColor("_Color", new Color(1f, 1f, 1f));
							}
						}
					}
					// Appends the source name to the instance name. The dictionary key is the bare
					// source name, and a repeated name replaces the earlier entry while both
					// materials stay in objList.
					mat.name += srcMat.name;
					dictMats[srcMat.name] = mat;
					objList.Add(mat);
				}
			}
		}

		return dictMats;
	}

	/// <summary>
	/// Loads the lights file.
	/// </summary>
	/// <param name="filePath">File path.</param>
	public void LoadLightsFile(string filePath, List<GameObject> goList){

		print ("LoadLightsFile VELRIMEXPrjReader");

		LightList lightList;
		using (var stream = File.OpenRead(filePath)) {
			VelriMexObjsSerializer rdr = new VelriMexObjsSerializer ();
			lightList = (LightList)rdr.Deserialize(stream, null, typeof(LightList));

			for(int i = 0; i < lightList.lights.Count; i++) {
				mitatia.Light srclight = lightList.lights[i];

				// Each ambient entry overwrites RenderSettings.ambientLight, so the last one wins.
				// Light types other than ambient, point and spot are skipped.
				if(srclight.type == LightType.LT_AMBIENT){
					Color ambientCol = new Color(srclight.color.red, srclight.color.green, srclight.color.blue);
					ambientCol *= _ambientMultiplier;
					RenderSettings.ambientLight = ambientCol;
				}else if(srclight.type == LightType.LT_POINT){
					GameObject dest = new GameObject(srclight.name);
					UnityEngine.Light destlight = dest.AddComponent<UnityEngine.Light>();

					destlight.type = UnityEngine.LightType.Point;
					destlight.color = new Color(srclight.color.red, srclight.color.green, srclight.color.blue);
					// A zero intensity in the file falls back to _lightIntensity, e.g. 0 becomes 1
					// with defaults.
					destlight.intensity = (srclight.intensity != 0)? srclight.intensity : _lightIntensity;
					destlight.range = srclight.range;
					if(_shadowQuality == 1)
						destlight.shadows = LightShadows.Hard;
					else if(_shadowQuality == 2)
						destlight.shadows = LightShadows.Soft;
					else
						destlight.shadows = LightShadows.None;

					dest.transform.position = new Vector3(srclight.position.x, srclight.position.y, srclight.position.z);
					goList.Add(dest);

					// A small sphere marks the bulb position. Its collider and gravity are off and
					// it casts no shadow, so it neither collides with nor shades the scene.
					GameObject bulbsphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
					bulbsphere.transform.position = new Vector3(srclight.position.x, srclight.position.y, srclight.position.z);
					bulbsphere.transform.localScale = new Vector3(.25f, .25f, .25f);
					Rigidbody rb = bulbsphere.AddComponent<Rigidbody>();
					bulbsphere.GetComponent<Rigidbody>().useGravity = false;
					bulbsphere.GetComponent<SphereCollider>().enabled = false;
					bulbsphere.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
					rb.mass = 5;
					goList.Add(bulbsphere);
				}else if(srclight.type == LightType.LT_SPOT){
					GameObject dest = new GameObject(srclight.name);
					UnityEngine.Light destlight = dest.AddComponent<UnityEngine.Light>();

					destlight.type = UnityEngine.LightType.Spot;
					destlight.color = new Color(srclight.color.red, srclight.color.green, srclight.color.blue);
					destlight.intensity = (srclight.intensity != 0)? srclight.intensity : _lightIntensity;
					destlight.range = srclight.range;
					if(_shadowQuality == 1)
						destlight.shadows = LightShadows.Hard;
					else if(_shadowQuality == 2)
						destlight.shadows = LightShadows.Soft;
					else
						destlight.shadows = LightShadows.None;
					
					destlight.range = srclight.range;
					destlight.spotAngle = srclight.spotAngleDeg;

					dest.transform.position = new Vector3(srclight.position.x, srclight.position.y, srclight.position.z);
					Vector3 dirvec = new Vector3(srclight.direction.x, srclight.direction.y, srclight.direction.z);
					// The spot light is aimed along the file's direction vector.
					dest.transform.rotation = Quaternion.LookRotation(dirvec);
					goList.Add(dest);

					// A capsule marks spot lights in the same way, scaled 0.15 instead of 0.25.
					GameObject bulb = GameObject.CreatePrimitive(PrimitiveType.Capsule);
					bulb.transform.position = new Vector3(srclight.position.x, srclight.position.y, srclight.position.z);
					bulb.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
					Rigidbody rb = bulb.AddComponent<Rigidbody>();
					bulb.GetComponent<CapsuleCollider>().enabled = false;
					bulb.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
					rb.mass = 5;
					bulb.GetComponent<Rigidbody>().useGravity = false;
					goList.Add(bulb);
				}
			}
		}
	}

	/// <summary>
	/// Loads the views file.
	/// </summary>
	/// <returns>The view list, or null if it holds no views.</returns>
	/// <param name="filePath">File path.</param>
	public ViewList LoadViewsFile(string filePath, List<GameObject> goList){
		print ("LoadViewsFile VELRIMEXPrjReader");

		using (var stream = File.OpenRead(filePath)) {
			VelriMexObjsSerializer rdr = new VelriMexObjsSerializer ();
			// The list is stored in viewList even when empty, so getViewList still returns it
			// while this method returns null.
			viewList = (ViewList)rdr.Deserialize(stream, null, typeof(ViewList));
		}

		if(viewList.views.Count > 0)
			return viewList;
		return null;
	}

	public void SetView(View view){
		print ("SetView VELRIMEXPrjReader");

		GameObject player = GameObject.Find("Player");
		if(player == null)
			player = GameObject.Find("First Person Controller");

		if(player != null){
			// An eye below height 1 is raised to 1 and the target is moved by the same amount,
			// which keeps the look direction. For example, eye.y 0.4 and target.y 2 become 1 and
			// 2.6.
			if(view.eye.y < 1f){
				float offset = 1f - view.eye.y;
				view.eye.y += offset;
				view.target.y += offset;
			}

			player.transform.position = new Vector3(view.eye.x, view.eye.y, view.eye.z);
			Vector3 lookDir = new Vector3(view.target.x, view.target.y, view.target.z) - player.transform.position;
			Quaternion lookRot = Quaternion.LookRotation(lookDir);
			// Only the yaw of the look rotation is kept on the player body; pitch is dropped.
			player.transform.rotation = Quaternion.Euler(0f, lookRot.eulerAngles.y, 0f);

			GameObject cam = GameObject.Find("Player/Main Camera");
			if(cam == null)
				cam = GameObject.Find("First Person Controller/Main Camera");
			// Field of view goes to the child camera, which is looked up under either player name.
			if(cam != null)
				cam.GetComponent<Camera>().fieldOfView = view.fovDeg;
		}
	}
		
	/// <summary>
	/// Loads the mesh file.
	/// </summary>
	/// <param name="prjFilePath">File path.</param>
	public void LoadMeshFile(string prjFilePath, Dictionary<string, Material> materials, List<GameObject> goList, ref bool cancel){
		print ("LoadMeshFile VELRIMEXPrjReader");

		// An optional transform sits beside the mesh file with the .mx extension. Without that
		// file the identity matrix is used.
		string matrixFilePath = Path.ChangeExtension(prjFilePath, ".mx");

		Matrix4x4 mat = Matrix4x4.identity;

		if (File.Exists (matrixFilePath)) {
			using (var stream = File.OpenRead (matrixFilePath)) {
				VelriMexObjsSerializer rdr = new VelriMexObjsSerializer ();
				Matrix m = (Matrix)rdr.Deserialize(stream, null, typeof(Matrix));

				// The 16 values are column-major: mat[i, j] reads index i + j*4, so row 1, column
				// 3 reads m.mat[13].
				for(int i = 0; i < 4; i++){
					for(int j = 0; j < 4; j++)
						mat[i, j] = m.mat[i + j * 4];
				}
			}
		}

		TriMesh scene;

		// A .zpb file is BZip2-compressed and is decompressed while it is read. The extension
		// comparison is case-sensitive.
		if(Path.GetExtension(prjFilePath).Equals(".zpb")){
			using (var fileStream = File.OpenRead (prjFilePath)) {
				using (var bzip2 = new Ionic.BZip2.BZip2InputStream (fileStream)) {
					VelriMexObjsSerializer rdr = new VelriMexObjsSerializer ();
					scene = (TriMesh)rdr.Deserialize (bzip2, null, typeof(TriMesh));
				}
			}
		}else{
			using (var stream = File.OpenRead (prjFilePath)) {
				VelriMexObjsSerializer rdr = new VelriMexObjsSerializer ();
				scene = (TriMesh)rdr.Deserialize(stream, null, typeof(TriMesh));
			}
		}

		for(int i = 0; i < scene.submeshes.Count; i++) {
			// cancel is passed by ref, so the caller's variable is read before each submesh.
			// Setting it stops the loop between submeshes, and the objects already built stay in
			// goList.
			if(cancel)
				break;
			string name = Path.GetFileNameWithoutExtension(prjFilePath);
			goList.Add(CreateMeshObject(name + "(" + i + ")", scene.submeshes[i], mat, materials, false));
			// addflipped adds a second object per submesh with reversed winding and negated
			// normals, so the faces show from both sides.
			if(scene.addflipped)
				goList.Add(CreateMeshObject(name + "(" + i + ")(flipped)", scene.submeshes[i], mat, materials, true));
		}
	}

	private Cubemap[] CreateCubeMaps(string dirPath){
		// Three detail levels with these edge sizes. Level i loads files TEXTURE_CUBEMAP_i_j.jpg,
		// where j is the face index in cubeMapFaces order.
		int[] dimensions = new int[] { 32, 128, 512 };
		int numDims = dimensions.Length;

		Cubemap[] results = new Cubemap[numDims];

		for (int i = 0; i < numDims; i++) {
			int dim = dimensions [i];
			Cubemap cubeMap = new Cubemap (dim, TextureFormat.RGB24, true);
			CubemapFace[] cubeMapFaces = new CubemapFace[] {
				CubemapFace.PositiveX,
				CubemapFace.NegativeX,
				CubemapFace.PositiveY,
				CubemapFace.NegativeY,
				CubemapFace.PositiveZ,
				CubemapFace.NegativeZ
			};

			Color[] pixels;

			// One staging texture is reused for all six faces and destroyed once the level is
			// applied.
			Texture2D tex = new Texture2D (dim, dim, TextureFormat.RGB24, true);

			for (int j = 0; j < cubeMapFaces.Length; j++) {
				string filePath = dirPath + "TEXTURE_CUBEMAP_" + i + "_" + j + ".jpg";
				if (!File.Exists (filePath)) {
					// One missing face makes the whole set unavailable. Cubemaps already built for
					// lower levels are destroyed with this level's.
					DestroyImmediate (tex);
					DestroyImmediate (cubeMap);
					for (int l = 0; l < i; l++)
						DestroyImmediate (results [l]);
					return null;
				}

				byte[] fileData = File.ReadAllBytes (filePath);
				tex.LoadImage (fileData);

				pixels = tex.GetPixels ();
				cubeMap.SetPixels (pixels, cubeMapFaces [j]);
			}
			// Apply uploads the six faces and updates mipmaps, since the cubemap was created with
			// mipmaps enabled.
			cubeMap.Apply ();
			results [i] = cubeMap;
			DestroyImmediate (tex);
		}
		return results;
	}

	private void SetCubeMap(Material mat, mitatia.Material srcMat, Cubemap[] cubeMaps){
		int level = SelectCubeMapLevel (srcMat);
		// A reflection map naming no known level leaves _Cube untouched.
		if (level < 0)
			return;

		mat.SetTexture("_Cube", cubeMaps[level]);
	}

	private int SelectCubeMapLevel(mitatia.Material srcMat){
		// The level is identified only by the right-face file name, e.g. TEXTURE_CUBEMAP_1_0.jpg
		// selects the 128-pixel cubemap.
		if(srcMat.reflectionMap.right == "TEXTURE_CUBEMAP_0_0.jpg")
			return 0;
		else if(srcMat.reflectionMap.right == "TEXTURE_CUBEMAP_1_0.jpg")
			return 1;
		else if(srcMat.reflectionMap.right == "TEXTURE_CUBEMAP_2_0.jpg")
			return 2;
		else
			return -1;
	}

	private static bool IsInsideFolder(string baseDir, string filePath){
		try {
			// Both paths are made absolute and the base is forced to end with a separator, so a
			// sibling such as proj2 does not pass a prefix test against proj. Any exception from
			// path resolution counts as outside.
			string fullBase = Path.GetFullPath(baseDir);
			if(!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
				fullBase += Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(filePath);
			return fullPath.StartsWith(fullBase, System.StringComparison.Ordinal);
		} catch (System.Exception) {
			return false;
		}
	}

	private void CheckDiffColor(float reflVal, ref Color color){
		// A reflection above 0.5 lightens each channel by the excess, e.g. 0.8 raises a 0.4 grey
		// to 0.7. Values at or below 0.5 leave the color unchanged.
		if(reflVal > 0.5f){
			color.r += (reflVal - 0.5f);
			color.g += (reflVal - 0.5f);
			color.b += (reflVal - 0.5f);
		}
	}

	private GameObject CreateMeshObject(string name, TriSubMesh sourceMesh, Matrix4x4 mat, Dictionary<string, Material> materials, bool bFlipped){

		Mesh mesh = new Mesh ();
		FillMeshData (mesh, sourceMesh, mat, bFlipped);

		GameObject meshObject = new GameObject (name, typeof(MeshFilter), typeof(MeshRenderer));
		meshObject.GetComponent<MeshFilter> ().mesh = mesh;
		print("Looking for mat: " + sourceMesh.material);
		// Submeshes naming default keep the renderer's default material. Any other name must be a
		// key in materials, or the dictionary indexer throws.
		if(!sourceMesh.material.Equals("default")){
			Material material = materials[sourceMesh.material];

			// Fully metallic, fully glossy materials get a realtime probe rendered every frame at
			// 512 pixels with box projection. Layer 1 is excluded from what the probe captures.
			if(material.HasProperty("_Metallic") && material.HasProperty("_Glossiness") && material.GetFloat("_Metallic") == 1f && material.GetFloat("_Glossiness") == 1f){
				GameObject probe = new GameObject("ReflectionProbe");
				probe.transform.parent = meshObject.transform;
				// The new object sits at the origin, so the probe lands at the translation part of
				// the mesh transform.
				probe.transform.position = mat.MultiplyPoint3x4(meshObject.transform.position);
				ReflectionProbe rp = probe.AddComponent<ReflectionProbe>();
				rp.mode = UnityEngine.Rendering.ReflectionProbeMode.Realtime;
				rp.resolution = 512;
				rp.refreshMode = UnityEngine.Rendering.ReflectionProbeRefreshMode.EveryFrame;
				rp.boxProjection = true;
				rp.hdr = true;
				rp.cullingMask = ~(1 << 1);
				rp.RenderProbe();
			}

			MeshRenderer renderer = meshObject.GetComponent<MeshRenderer>();
			renderer.material = material;
		}
		return meshObject;
	}

	private bool FillMeshData(Mesh destMesh, TriSubMesh sourceMesh, Matrix4x4 mat, bool bFlipped){

		int nVertices = sourceMesh.points.Count;
		// Points, normals and texels must have equal counts. Otherwise the mesh stays empty, and
		// CreateMeshObject still creates the object.
		if(nVertices != sourceMesh.normals.Count || nVertices != sourceMesh.texels.Count){
			Debug.LogError("nVertices not matching normals or texels");
			return false;
		}
		// Vertices are capped at 64995 to stay under the 16-bit index limit of 65535. For example,
		// 70000 vertices keep only the first 21665 triangles.
		if(nVertices > 65000 - 5){
			Debug.LogWarning("nVertices too big (" + nVertices + ") clamped to 65k");
			nVertices = 65000 - 5;
		}
		Vector3[] destVertices		= new Vector3[nVertices];
		Vector3[] destNormals		= new Vector3[nVertices];
		Vector2[] destUV			= new Vector2[nVertices];
		// The mesh is an unindexed triangle list: vertex k is used once as index k, so every three
		// entries form one triangle and no vertices are shared.
		int[] destIndex				= new int[nVertices];

		int nTriangles = nVertices / 3;

		int iVert = 0;
		for(int i = 0; i < nTriangles; i++) {
			if (bFlipped) {
				// Reversing the three corners flips the winding, and the negated normals point
				// toward the new front side.
				for (int j = 2; j >= 0; j--) {
					int sourceIndex = i * 3 + j;
					Vector3 p = new Vector3 (sourceMesh.points [sourceIndex].x, sourceMesh.points [sourceIndex].y, sourceMesh.points [sourceIndex].z);
					// Points take the full transform including translation, while normals pass
					// through MultiplyVector, which applies no translation.
					destVertices[iVert] = mat.MultiplyPoint3x4 (p);

					Vector3 n = new Vector3 (-sourceMesh.normals [sourceIndex].x, -sourceMesh.normals [sourceIndex].y, -sourceMesh.normals [sourceIndex].z);
					destNormals[iVert] = mat.MultiplyVector (n);

					destUV[iVert] = new Vector2(sourceMesh.texels[sourceIndex].x, sourceMesh.texels[sourceIndex].y);

					destIndex[iVert] = iVert;
					iVert++;
				}
			} else {
				for (int j = 0; j < 3; j++) {
					int sourceIndex = i * 3 + j;
					Vector3 p = new Vector3 (sourceMesh.points [sourceIndex].x, sourceMesh.points [sourceIndex].y, sourceMesh.points [sourceIndex].z);
					destVertices[iVert] = mat.MultiplyPoint3x4 (p);

					Vector3 n = new Vector3 (sourceMesh.normals [sourceIndex].x, sourceMesh.normals [sourceIndex].y, sourceMesh.normals [sourceIndex].z);
					destNormals[iVert] = mat.MultiplyVector (n);

					destUV[iVert] = new Vector2(sourceMesh.texels[sourceIndex].x, sourceMesh.texels[sourceIndex].y);

					destIndex[iVert] = iVert;
					iVert++;
				}
			}
		}

		destMesh.vertices = destVertices;
		destMesh.normals = destNormals;
		destMesh.uv = destUV;
		destMesh.triangles = destIndex;

		return true;
	}

	public bool LoadBackground(string dirPath, List<Object> objList){

		print ("LoadBackground VELRIMEXPrjReader");

		if (!_background) {
			return false;
		}
		bool bResult = true;
		int k;
		string texname;
		// All six files are checked before anything is created, so a missing one leaves the
		// current skybox untouched.
		for (k = 0; k < 6; k++) {
			texname = "background_" + k + ".jpg";

			string foundPath = Path.Combine (dirPath, texname);
			if (!File.Exists (foundPath)) {
				bResult = false;
				break;
			}
		}

		if (bResult == false) {
			return false;
		}
		int size = SizeBackgroundPix;
		// background_k.jpg maps to the k-th name, so 0 is right, 1 front, 2 left, 3 back, 4 up and
		// 5 down.
		string[] textNames = new string[] { "_RightTex", "_FrontTex", "_LeftTex", "_BackTex", "_UpTex", "_DownTex" };

		Material skyMaterial = new Material(Shader.Find("Mobile/Skybox"));

		for (k = 0; k < textNames.Length; k++) {
			texname = "background_" + k + ".jpg";

			byte[] fileData = File.ReadAllBytes (Path.Combine (dirPath, texname));

			Texture2D tex = new Texture2D (size, size);
			tex.LoadImage (fileData);
			// Clamp stops edge pixels from wrapping to the opposite side, which would show seams
			// where the faces meet.
			tex.wrapMode = TextureWrapMode.Clamp;

			if (skyMaterial.HasProperty (textNames [k])) {
				skyMaterial.SetTexture (textNames [k], tex);
			}
			objList.Add (tex);
		}

		skyMaterial.name = "VELRIMEX Background Material";
		RenderSettings.skybox = skyMaterial;
		objList.Add (skyMaterial);

		return true;
	}

	public float SizeBackgroundMB(){
		// Assumes 4 bytes per pixel over six faces; at 512 pixels that is 6291456 bytes, exactly 6
		// MB.
		return (SizeBackgroundPix * SizeBackgroundPix * 4 * 6) / 1048576.0f;
	}
}
