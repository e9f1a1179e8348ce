using System.IO;
using mitatia;
using UnityEngine;

/// <summary>
/// An exported project the tests write and change: a textured, a reflective and a glass
/// material; an ambient, a point and a spot light; two sub-meshes with flipped copies, moved by a
/// ".mx" matrix; two views; cubemap and background images.
/// </summary>
class Project {
    public string Dir = Files.NewFolder();
    public Info Info = new Info { version = 1, numFaces = 4, sizeTexturesMB = 1.5f, sizeBackgroundPix = 16 };
    public MaterialList Materials = new MaterialList();
    public LightList Lights = new LightList();
    public TriMesh Mesh = new TriMesh { name = "scene", addflipped = true };
    public ViewList Views = new ViewList();
    public Matrix Matrix = new Matrix();
    public UnityEngine.Color Red = new UnityEngine.Color(1f, 0f, 0f);

    public Project() {
        Materials.materials.Add(new mitatia.Material { name = "Wall", diffuse = Files.C(0.2f, 0.4f, 0.6f), baseTexture = "wall.jpg" });
        Materials.materials.Add(new mitatia.Material { name = "Chrome", diffuse = Files.C(0.2f, 0.2f, 0.2f), reflectionVal = 0.8f,
            reflectionMap = new CubeMap { right = "TEXTURE_CUBEMAP_1_0.jpg", left = "l", top = "t", bottom = "b", front = "f", back = "k" } });
        Materials.materials.Add(new mitatia.Material { name = "Glass", diffuse = Files.C(0.5f, 0.5f, 0.5f, 0.5f) });
        Lights.lights.Add(new mitatia.Light { name = "Sky", type = mitatia.LightType.LT_AMBIENT, color = Files.C(0.5f, 1f, 0f) });
        Lights.lights.Add(new mitatia.Light { name = "Lamp", type = mitatia.LightType.LT_POINT, color = Files.C(1f, 1f, 0f), intensity = 2f, range = 8f, position = Files.P(1, 2, 3) });
        Lights.lights.Add(new mitatia.Light { name = "Spot", type = mitatia.LightType.LT_SPOT, color = Files.C(0f, 0f, 1f), range = 5f, spotAngleDeg = 45f, position = Files.P(0, 3, 0), direction = Files.P(0, -1, 0) });
        Mesh.submeshes.Add(SubMesh("Wall", 0f));
        Mesh.submeshes.Add(SubMesh("Chrome", 1f));
        Views.views.Add(new View { name = "Front", eye = Files.P(0, 0.4f, -5), target = Files.P(5, 0.4f, -5), fovDeg = 50f });
        Views.views.Add(new View { name = "Back", eye = Files.P(0, 2, 5), target = Files.P(0, 2, 0), fovDeg = 70f });
        // Moves every point 10 along x: column-major, so the translation sits at 12..14.
        Matrix.mat.AddRange(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 10, 0, 0, 1 });
    }

    /// <summary>One triangle (0,0,z) (1,0,z) (0,1,z) facing -z.</summary>
    public static TriSubMesh SubMesh(string material, float z) {
        TriSubMesh sub = new TriSubMesh { material = material };
        sub.points.AddRange(new[] { Files.P(0, 0, z), Files.P(1, 0, z), Files.P(0, 1, z) });
        for (int i = 0; i < 3; i++) {
            sub.normals.Add(Files.P(0, 0, -1));
            sub.texels.Add(new Pnt2d { x = i, y = 0 });
        }
        return sub;
    }

    /// <summary>Writes the files and returns the path of the mesh file, "scene.zpb".</summary>
    public string Write() {
        Files.Write(Path.Combine(Dir, "scene.info"), Info);
        Files.Write(Path.Combine(Dir, "scene.materials"), Materials);
        Files.Write(Path.Combine(Dir, "scene.lights"), Lights);
        Files.Write(Path.Combine(Dir, "scene.views"), Views);
        Files.Write(Path.Combine(Dir, "scene.mx"), Matrix);
        Files.Write(Path.Combine(Dir, "scene.zpb"), Mesh, true);
        Files.Jpeg(Path.Combine(Dir, "wall.jpg"), 4, 4, Red);
        int[] sizes = { 32, 128, 512 };
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 6; j++)
                Files.Jpeg(Path.Combine(Dir, "TEXTURE_CUBEMAP_" + i + "_" + j + ".jpg"), sizes[i], sizes[i], UnityEngine.Color.white);
        for (int k = 0; k < 6; k++)
            Files.Jpeg(Path.Combine(Dir, "background_" + k + ".jpg"), 16, 16, new UnityEngine.Color(k / 5f, 0f, 1f));
        return Path.Combine(Dir, "scene.zpb");
    }

    /// <summary>The scene the reader looks for, and a ProjectViewer on the project; runs one frame.</summary>
    public static ProjectViewer Open(string meshFile, System.Action<ProjectViewer> options = null) {
        GameObject player = new GameObject("Player");
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.parent = player.transform;
        ProjectViewer viewer = new GameObject("Project").AddComponent<ProjectViewer>();
        viewer.meshFilePath = meshFile;
        if (options != null)
            options(viewer);
        EngineHost.RunFrame();
        return viewer;
    }
}
