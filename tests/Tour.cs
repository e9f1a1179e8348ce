using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// A krpano tour the tests write: scenes "hall" and "garden", each with detail hotspots, a
/// change-scene hotspot to the other and a hotspot of another style; six face images a scene and
/// the "pano_complete{n}.jpg" strips of the same colours.
/// </summary>
static class Tour {
    // Faces in the order of the strip and of CubemapFace: right, left, up, down, front, back.
    public static readonly string[] FaceNames = { "right", "left", "up", "down", "front", "back" };
    public static readonly UnityEngine.Color[] Hall = { new UnityEngine.Color(1, 0, 0), new UnityEngine.Color(0, 1, 0), new UnityEngine.Color(0, 0, 1), new UnityEngine.Color(1, 1, 0), new UnityEngine.Color(0, 1, 1), new UnityEngine.Color(1, 0, 1) };
    public static readonly UnityEngine.Color[] Garden = Hall.Select(c => c * 0.5f).ToArray();
    public static readonly UnityEngine.Color Picture = new UnityEngine.Color(1f, 0.5f, 0f);
    static string folder;

    public static string Folder {
        get { return folder ?? (folder = Write("")); }
    }

    /// <summary>Writes a tour whose face files carry the prefix in their names.</summary>
    public static string Write(string facePrefix, bool strips = true) {
        string dir = Files.NewFolder();
        string xml = "<krpano>\n" + Scene("hall", facePrefix,
            "<hotspot name='look' style='ani_white' ath='0' atv='0' pic='hall.jpg'/>" +
            "<hotspot name='side' style='ani_black' ath='-60' atv='10' pic='hall.jpg'/>" +
            "<hotspot name='go' style='scene_ani_white' ath='90' atv='0' pic='garden'/>" +
            "<hotspot name='logo' style='skin_logo' ath='0' atv='-30' pic='logo.png'/>")
            + Scene("garden", facePrefix,
            "<hotspot name='tree' style='ani_white' ath='30' atv='0' pic='garden.jpg'/>" +
            "<hotspot name='back' style='scene_ani_black' ath='180' atv='0' pic='hall'/>") + "</krpano>\n";
        File.WriteAllText(Path.Combine(dir, "krpano.xml"), xml);
        Files.Jpeg(Path.Combine(dir, "hall.jpg"), 640, 480, Picture);
        Files.Jpeg(Path.Combine(dir, "garden.jpg"), 64, 48, Picture);
        for (int i = 0; i < 6; i++) {
            Files.Jpeg(Path.Combine(dir, facePrefix + "hall_" + FaceNames[i] + ".jpg"), 16, 16, Hall[i]);
            Files.Jpeg(Path.Combine(dir, facePrefix + "garden_" + FaceNames[i] + ".jpg"), 16, 16, Garden[i]);
        }
        if (strips) {
            Files.Jpeg(Path.Combine(dir, "pano_complete0.jpg"), 1024, 1024, Hall);
            Files.Jpeg(Path.Combine(dir, "pano_complete1.jpg"), 1024, 1024, Garden);
        }
        return dir;
    }

    static string Scene(string name, string facePrefix, string hotspots) {
        string faces = string.Concat(FaceNames.Select(f => "<" + f + " url='" + System.Security.SecurityElement.Escape(facePrefix + name + "_" + f + ".jpg") + "'/>"));
        return "<scene name='" + name + "'><image>" + faces + "</image>" + hotspots + "</scene>\n";
    }

    /// <summary>A camera at the origin and a PanoViewer; a folder for the file system, or null for the page.</summary>
    public static PanoViewer Open(string folder, string pageFolder = null) {
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        GameObject pano = new GameObject("Pano");
        if (pageFolder != null) {
            pano.AddComponent<DataChunckTransfer>();
            pano.AddComponent<ExternalManagedResourceLoader>();
            pano.AddComponent<ExternalManagedPanoBackgroundBuilder>();
            WebPage page = new GameObject("Page").AddComponent<WebPage>();
            page.tourFolder = pageFolder;
            page.bridgeName = "Pano";
            page.chunkSize = 100;
        }
        PanoViewer viewer = pano.AddComponent<PanoViewer>();
        viewer.tourFolder = folder;
        Frames(5);
        return viewer;
    }

    public static void Frames(int count) {
        for (int i = 0; i < count; i++)
            EngineHost.RunFrame();
    }

    /// <summary>Turns the camera to the point and clicks the middle of the screen.</summary>
    public static void ClickAt(Vector3 point) {
        Camera.main.transform.rotation = Quaternion.LookRotation(point);
        EngineHost.RunFrame(0f, 0f, new Vector3(400, 300, 0));
        Frames(3);
    }

    /// <summary>Clicks the detail marker straight ahead and returns the picture it opens.</summary>
    public static GameObject OpenFrontPicture(out GameObject marker) {
        marker = Marker(At(0, 0));
        ClickAt(marker.transform.position);
        return PictureOf(marker);
    }

    /// <summary>The click cube of the marker at the point, or null.</summary>
    public static GameObject Marker(Vector3 point) {
        return Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>().Select(c => c.gameObject)
            .FirstOrDefault(go => Vector3.Distance(go.transform.position, point) < 0.01f);
    }

    public static Vector3 At(float ath, float atv) {
        return new SphericalCoordinates().TranslateCoordinates(new Vector2(ath, atv));
    }

    public static GameObject PictureOf(GameObject marker) {
        return Object.FindObjectsOfType(typeof(MeshCollider)).Cast<MeshCollider>().Select(c => c.gameObject).FirstOrDefault(go => go.name == "detail_" + marker.name);
    }

    public static void SkyIs(UnityEngine.Color[] faces) {
        UnityEngine.Material sky = RenderSettings.skybox;
        Cubemap cube = (Cubemap)sky.GetTexture("_Tex");
        for (int i = 0; i < 6; i++)
            Files.Near(faces[i], cube.GetPixel((CubemapFace)i, cube.width / 2, cube.width / 2));
    }
}
