/*
 * Tests of ProjectViewer and VELRIMEXPrjReader loading a project that Project writes to its own
 * temporary folder. Each test resets the engine, optionally changes the project or viewer options,
 * opens it for one frame, and checks the GameObjects, materials, lights, skybox and reader values
 * that result. Error-level log messages are collected from Application.logMessageReceived so tests
 * can assert on the reader's complaints. The handler is attached in the constructor and removed in
 * Dispose, which xUnit calls after each test. The last test drives MouseLook directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ProjectViewerTests : IDisposable {
    /// <summary>
    /// Per-test list, since xUnit creates a new instance for every fact.
    /// </summary>
    readonly List<string> errors = new List<string>();

    public ProjectViewerTests() {
        EngineHost.Reset();
        // Unsubscribing in Dispose keeps this static event from routing later tests' logs into a
        // finished instance.
        Application.logMessageReceived += Logged;
    }

    public void Dispose() {
        Application.logMessageReceived -= Logged;
    }

    /// <summary>
    /// Only errors are kept; warnings and ordinary logs are dropped.
    /// </summary>
    void Logged(string message, string stackTrace, LogType type) {
        if (type == LogType.Error)
            errors.Add(message);
    }

    /// <summary>
    /// Sub-mesh objects are named after the mesh plus their index, so "scene(0)" is the Wall
    /// triangle and "scene(1)" the Chrome one.
    /// </summary>
    static UnityEngine.Material MaterialOf(string name) {
        return GameObject.Find(name).GetComponent<MeshRenderer>().material;
    }

    [Fact]
    public void LoadsTheInfoFile() {
        Project.Open(new Project().Write());
        VELRIMEXPrjReader reader = VELRIMEXPrjReader.use;
        // The reader's values come straight from Project's Info: 4 faces, 1.5 MB of textures and a
        // 16-pixel background.
        Assert.Equal((4, 1.5f, 16), (reader.NumFaces, reader.SizeTexturesMB, reader.SizeBackgroundPix));
    }

    [Fact]
    public void AWrongInfoVersionLoadsNothingElse() {
        Project p = new Project();
        // Any version other than 1 stops the whole load. The reader keeps 0 faces and a 512
        // background size, and no lights, meshes or skybox are created.
        p.Info.version = 2;
        Project.Open(p.Write());
        Assert.Equal((0, 512), (VELRIMEXPrjReader.use.NumFaces, VELRIMEXPrjReader.use.SizeBackgroundPix));
        Assert.Null(GameObject.Find("Lamp"));
        Assert.Null(GameObject.Find("scene(0)"));
        Assert.Null(RenderSettings.skybox);
        Assert.Contains(errors, e => e.StartsWith("Wrong version"));
    }

    [Fact]
    public void LoadsMaterialsWithTexturesColoursAndCubemaps() {
        Project p = new Project();
        Project.Open(p.Write());
        UnityEngine.Material wall = MaterialOf("scene(0)");
        Assert.Equal(("BaseMat(Clone)Wall", "Legacy Shaders/Specular"), (wall.name, wall.shader.name));
        Texture2D texture = (Texture2D)wall.mainTexture;
        Assert.Equal((4, 4), (texture.width, texture.height));
        Files.Near(p.Red, texture.GetPixel(1, 1));
        // With a base texture the colour stays white, so the red texture shows unchanged. Specular
        // colour and shininess are zeroed.
        Assert.Equal(UnityEngine.Color.white, wall.GetColor("_Color"));
        Assert.Equal((new UnityEngine.Color(0, 0, 0), 0f), (wall.GetColor("_SpecColor"), wall.GetFloat("_Shininess")));

        UnityEngine.Material chrome = MaterialOf("scene(1)");
        Assert.Equal("Reflective/Diffuse", chrome.shader.name);
        // The 128-pixel cubemap set 1 is used, matching TEXTURE_CUBEMAP_1_0.jpg named as the right
        // face, out of the 32, 128 and 512 sets Project writes.
        Assert.Equal(128, chrome.GetTexture("_Cube").width);
        // reflectionVal 0.8 becomes a grey reflect colour, and the 0.2 diffuse is kept as the main
        // colour.
        Assert.Equal(new UnityEngine.Color(0.8f, 0.8f, 0.8f), chrome.GetColor("_ReflectColor"));
        Assert.Equal(new UnityEngine.Color(0.2f, 0.2f, 0.2f), chrome.GetColor("_Color"));
    }

    [Fact]
    public void GlassIsPickedForAlphaBelowOneAndDesktopReflectionsGetAProbe() {
        Project p = new Project();
        p.Mesh.submeshes.Add(Project.SubMesh("Glass", 2f));
        p.Materials.materials[1].diffuse = Files.C(0, 0, 0);
        // With mobileReflections off, the reflective material uses the Standard shader and gets a
        // ReflectionProbe child on that sub-mesh. Chrome's diffuse is set to black here, yet its
        // _Color comes back white.
        Project.Open(p.Write(), v => v.mobileReflections = false);
        UnityEngine.Material glass = MaterialOf("scene(2)");
        // Glass alpha 0.5 is below 1, so GlassMat is chosen, and its colour reads back as all
        // zero, alpha included.
        Assert.Equal(("GlassMat(Clone)Glass", new UnityEngine.Color(0, 0, 0, 0)), (glass.name, glass.GetColor("_Color")));
        UnityEngine.Material chrome = MaterialOf("scene(1)");
        Assert.Equal(("ReflectiveMat(Clone)Chrome", "Standard"), (chrome.name, chrome.shader.name));
        Assert.Equal(UnityEngine.Color.white, chrome.GetColor("_Color"));
        Assert.NotNull(GameObject.Find("scene(1)/ReflectionProbe").GetComponent<ReflectionProbe>());
        Assert.Null(GameObject.Find("scene(0)/ReflectionProbe"));
    }

    [Fact]
    public void TextureFilesOutsideTheFolderAreRefusedAndMissingOnesLogged() {
        Project p = new Project();
        // A path climbing out of the project folder is refused even though the copy at ../wall.jpg
        // exists. The material then falls back to its diffuse colour.
        p.Materials.materials[0].baseTexture = "../wall.jpg";
        p.Materials.materials.Add(new mitatia.Material { name = "Lost", diffuse = Files.C(0, 1, 0), baseTexture = "lost.jpg" });
        string mesh = p.Write();
        File.Copy(Path.Combine(p.Dir, "wall.jpg"), Path.Combine(p.Dir, "..", "wall.jpg"), true);
        Project.Open(mesh);
        Assert.Null(MaterialOf("scene(0)").mainTexture);
        Assert.Equal(new UnityEngine.Color(0.2f, 0.4f, 0.6f), MaterialOf("scene(0)").GetColor("_Color"));
        Assert.Contains(errors, e => e == "Texture file outside project folder: ../wall.jpg");
        // The missing-file message carries a folder-dependent prefix before the name, so only its
        // start and end are matched.
        Assert.Contains(errors, e => e.StartsWith("Texture file not found: ") && e.EndsWith("lost.jpg"));
    }

    [Fact]
    public void AMissingCubemapFaceLeavesNoCubemapAndBrightensTheDiffuse() {
        Project p = new Project();
        string mesh = p.Write();
        // Removing one face of the 512 set still drops the cubemap, even though the material shows
        // the 128 set. The material becomes BaseMat, and its 0.2 diffuse is raised to 0.5.
        File.Delete(Path.Combine(p.Dir, "TEXTURE_CUBEMAP_2_5.jpg"));
        Project.Open(mesh);
        UnityEngine.Material chrome = MaterialOf("scene(1)");
        Assert.Equal("BaseMat(Clone)Chrome", chrome.name);
        Assert.Null(chrome.GetTexture("_Cube"));
        Files.Near(new UnityEngine.Color(0.5f, 0.5f, 0.5f), chrome.GetColor("_Color"));
    }

    [Fact]
    public void LoadsLightsWithTheirBulbs() {
        Project.Open(new Project().Write());
        // The ambient colour is the ambient light's colour scaled by 0.7: (0.5, 1, 0) becomes
        // (0.35, 0.7, 0).
        Assert.Equal(new UnityEngine.Color(0.5f, 1f, 0f) * 0.7f, RenderSettings.ambientLight);
        UnityEngine.Light lamp = GameObject.Find("Lamp").GetComponent<UnityEngine.Light>();
        Assert.Equal((UnityEngine.LightType.Point, new UnityEngine.Color(1, 1, 0), 2f, 8f, LightShadows.None), (lamp.type, lamp.color, lamp.intensity, lamp.range, lamp.shadows));
        Files.Near(new Vector3(1, 2, 3), lamp.transform.position);
        UnityEngine.Light spot = GameObject.Find("Spot").GetComponent<UnityEngine.Light>();
        // The spot was given no intensity and comes out at 1. Its forward follows its direction
        // (0, -1, 0).
        Assert.Equal((UnityEngine.LightType.Spot, 1f, 45f), (spot.type, spot.intensity, spot.spotAngle));
        Files.Near(new Vector3(0, -1, 0), spot.transform.forward);
        // A Sphere marks the lamp's position with its collider switched off.
        GameObject sphere = GameObject.Find("Sphere");
        Files.Near(new Vector3(1, 2, 3), sphere.transform.position);
        Assert.False(sphere.GetComponent<SphereCollider>().enabled);
        Assert.False(GameObject.Find("Capsule").GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void ShadowsFollowTheQualityAndIntensityZeroTakesTheDefault() {
        string mesh = new Project().Write();
        // shadowQuality 1 gives hard shadows and 2 gives soft ones. The spot, whose intensity is
        // zero, takes lightIntensity 3 instead of the default 1.
        Project.Open(mesh, v => { v.shadowQuality = 1; v.lightIntensity = 3f; });
        Assert.Equal(LightShadows.Hard, GameObject.Find("Lamp").GetComponent<UnityEngine.Light>().shadows);
        Assert.Equal(3f, GameObject.Find("Spot").GetComponent<UnityEngine.Light>().intensity);
        // Reset between opens so the second viewer starts from an empty engine.
        EngineHost.Reset();
        Project.Open(mesh, v => v.shadowQuality = 2);
        Assert.Equal(LightShadows.Soft, GameObject.Find("Spot").GetComponent<UnityEngine.Light>().shadows);
    }

    [Fact]
    public void PlacesThePlayerAtTheFirstViewWithTheEyeRaised() {
        Project.Open(new Project().Write());
        GameObject player = GameObject.Find("Player");
        // The player stands at the Front eye's x and z, with y raised from 0.4 to 1. Looking from
        // (0, -5) toward (5, -5) in x and z is +x, a yaw of 90 degrees.
        Files.Near(new Vector3(0, 1, -5), player.transform.position);
        Files.Near(new Vector3(0, 90, 0), player.transform.eulerAngles);
        Assert.Equal(50f, GameObject.Find("Player/Main Camera").GetComponent<Camera>().fieldOfView);
        mitatia.View front = VELRIMEXPrjReader.use.getViewList().views[0];
        // The stored view itself is rewritten, so the eye and target heights both read 1
        // afterwards.
        Assert.Equal((1f, 1f), (front.eye.y, front.target.y));
    }

    [Fact]
    public void LoadsOneObjectPerSubMeshMovedByTheMatrix() {
        Project.Open(new Project().Write());
        Mesh mesh = GameObject.Find("scene(1)").GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { 0, 1, 2 }, mesh.triangles);
        // Vertex 1 of the Chrome triangle, (1, 0, 1), moved 10 along x by the matrix, becomes (11,
        // 0, 1). Normals are unchanged by the translation.
        Files.Near(new Vector3(11, 0, 1), mesh.vertices[1]);
        Files.Near(new Vector3(0, 0, -1), mesh.normals[0]);
        Assert.Equal(1f, mesh.uv[1].x);
        Assert.NotNull(GameObject.Find("scene(0)(flipped)"));
        Assert.Equal("BaseMat(Clone)Wall", MaterialOf("scene(0)(flipped)").name);
    }

    [Fact]
    public void FlippedCopiesReverseTheWindingAndNegateTheNormals() {
        Project.Open(new Project().Write());
        Mesh flipped = GameObject.Find("scene(0)(flipped)").GetComponent<MeshFilter>().mesh;
        // The flipped copy lists the vertices in reverse. Its vertex 0 is the original vertex 2,
        // (0, 1, 0) moved to (10, 1, 0), and its uv x is that vertex's texel 2. Its normals turn
        // from -z to +z.
        Files.Near(new Vector3(10, 1, 0), flipped.vertices[0]);
        Files.Near(new Vector3(10, 0, 0), flipped.vertices[2]);
        Files.Near(new Vector3(0, 0, 1), flipped.normals[0]);
        Assert.Equal(2f, flipped.uv[0].x);
    }

    [Fact]
    public void PlainMeshFilesClampTheVertexCountRefuseMismatchedListsAndCanBeCancelled() {
        Project p = new Project();
        // Sub-mesh 0 loses one normal, sub-mesh 1 names a material absent from the list, and
        // sub-mesh 2 grows to 70,000 vertices. The uncompressed scene.mesh gets its matrix from a
        // scene.mesh.mx beside it.
        p.Mesh.addflipped = false;
        p.Mesh.submeshes[0].normals.RemoveAt(0);
        p.Mesh.submeshes[1].material = "default";
        mitatia.TriSubMesh big = Project.SubMesh("default", 0);
        for (int i = 3; i < 70000; i++) {
            big.points.Add(Files.P(i, 0, 0));
            big.normals.Add(Files.P(0, 1, 0));
            big.texels.Add(new mitatia.Pnt2d());
        }
        p.Mesh.submeshes.Add(big);
        p.Write();
        string plain = Path.Combine(p.Dir, "scene.mesh");
        Files.Write(plain, p.Mesh);
        File.Copy(Path.Combine(p.Dir, "scene.mx"), Path.Combine(p.Dir, "scene.mesh.mx"));
        Project.Open(plain);
        // Mismatched list lengths leave an empty mesh and log an error instead of stopping the
        // load.
        Assert.Equal(0, GameObject.Find("scene(0)").GetComponent<MeshFilter>().mesh.vertexCount);
        Assert.Contains("nVertices not matching normals or texels", errors);
        // The unknown material name "default" leaves the renderer with no material.
        Assert.Null(GameObject.Find("scene(1)").GetComponent<MeshRenderer>().material);
        // The 70,000 vertices are clamped to 64,995, which is a multiple of 3.
        Assert.Equal(64995, GameObject.Find("scene(2)").GetComponent<MeshFilter>().mesh.vertexCount);
        // addflipped is false, so there are no flipped copies and only three objects.
        Assert.Null(GameObject.Find("scene(3)"));

        List<GameObject> created = new List<GameObject>();
        bool cancel = true;
        // With cancel already true, LoadMeshFile adds nothing to created.
        VELRIMEXPrjReader.use.LoadMeshFile(plain, null, created, ref cancel);
        Assert.Empty(created);
    }

    [Fact]
    public void LoadsTheSkyBackground() {
        Project.Open(new Project().Write());
        UnityEngine.Material sky = RenderSettings.skybox;
        Assert.Equal(("VELRIMEX Background Material", "Mobile/Skybox"), (sky.name, sky.shader.name));
        // Background face k is coloured (k/5, 0, 1), so a front red of 0.2 shows the front face
        // came from background_1.jpg.
        Files.Near(new UnityEngine.Color(0.2f, 0, 1), ((Texture2D)sky.GetTexture("_FrontTex")).GetPixel(8, 8));
        Assert.Equal(TextureWrapMode.Clamp, sky.GetTexture("_DownTex").wrapMode);
        // Six faces of 16 by 16 pixels at 4 bytes each make 6144 bytes, about 0.00586 MB.
        Assert.Equal(16 * 16 * 4 * 6 / 1048576f, VELRIMEXPrjReader.use.SizeBackgroundMB());
    }

    [Fact]
    public void TheBackgroundIsSkippedWhenOffOrAFaceIsMissing() {
        Project p = new Project();
        string mesh = p.Write();
        // Turning background off leaves no skybox. So does deleting one face file with the default
        // options.
        Project.Open(mesh, v => v.background = false);
        Assert.Null(RenderSettings.skybox);
        EngineHost.Reset();
        File.Delete(Path.Combine(p.Dir, "background_5.jpg"));
        Project.Open(mesh);
        Assert.Null(RenderSettings.skybox);
    }

    [Fact]
    public void ClosingTheViewerDestroysWhatItLoaded() {
        ProjectViewer viewer = Project.Open(new Project().Write());
        UnityEngine.Material wall = MaterialOf("scene(0)");
        Texture cube = MaterialOf("scene(1)").GetTexture("_Cube"), sky = RenderSettings.skybox.GetTexture("_FrontTex");
        UnityEngine.Object.Destroy(viewer.gameObject);
        Assert.Null(GameObject.Find("scene(0)"));
        Assert.Null(GameObject.Find("Lamp"));
        // Unity's overloaded == shows the material, cubemap and sky texture the viewer loaded were
        // destroyed along with the objects.
        Assert.True(wall == null && cube == null && sky == null);
    }

    [Fact]
    public void MouseLookTurnsThePlayerAndClampsThePitch() {
        GameObject player = new GameObject("Player");
        player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
        GameObject camera = new GameObject("Main Camera");
        camera.transform.parent = player.transform;
        camera.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
        // MouseX turns the player 15 degrees per unit, so 2 units give a 30 degree yaw. MouseY
        // tilts the camera -15 per unit, so 1 unit gives 345.
        EngineHost.RunFrame(2f, 1f);
        Files.Near(new Vector3(0, 30, 0), player.transform.eulerAngles);
        Files.Near(new Vector3(345, 0, 0), camera.transform.localEulerAngles);
        // Ten more units would bring the pitch to -165, but it is clamped at -60, shown as 300 in
        // world angles with the parent's 30 degree yaw.
        EngineHost.RunFrame(0f, 10f);
        Files.Near(new Vector3(300, 30, 0), camera.transform.eulerAngles);

        GameObject both = new GameObject("Both");
        both.AddComponent<MouseLook>();
        // A MouseLook with default axes turns on both: 1 unit gives a 15 degree yaw, and -10 units
        // would pitch to 150 but clamp to 60.
        EngineHost.RunFrame(1f, -10f);
        Files.Near(new Vector3(60, 15, 0), both.transform.eulerAngles);
    }
}
