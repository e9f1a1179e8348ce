// The engine's part of the example (as Unity's player would be): it builds the scene the scripts
// expect, runs frames, takes "look DX DY" and "click X Y" lines on standard input, and after a
// frame that changes the screen prints what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

static class Program {
    /// <summary>
    /// Texture slots that Describe(Material) reports, in this order; a slot is read only when the
    /// material's shader declares it.
    /// </summary>
    static readonly string[] textureNames = { "_MainTex", "_Cube", "_Tex", "_RightTex", "_LeftTex", "_UpTex", "_DownTex", "_FrontTex", "_BackTex" };
    /// <summary>
    /// Last screen text printed; Frame prints only text that differs from it, and Main compares it
    /// around each command.
    /// </summary>
    static string shown;

    static int Main(string[] args) {
        if (args.Length != 2 || Array.IndexOf(new[] { "model", "pano", "pano-web" }, args[0]) < 0) {
            Console.Error.WriteLine("usage: Example model <mesh file> | pano <tour folder> | pano-web <tour folder>");
            return 2;
        }
        // Camera.main finds a camera by this tag, and PanoViewer's click ray starts from that
        // camera.
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        if (args[0] == "model") {
            GameObject player = new GameObject("Player");
            player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
            camera.transform.parent = player.transform;
            camera.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
            new GameObject("Project").AddComponent<ProjectViewer>().meshFilePath = args[1];
        } else {
            camera.AddComponent<MouseLook>();
            GameObject pano = new GameObject("Pano");
            if (args[0] == "pano-web") {
                pano.AddComponent<DataChunckTransfer>();
                pano.AddComponent<ExternalManagedResourceLoader>();
                pano.AddComponent<ExternalManagedPanoBackgroundBuilder>();
                // The page gets the absolute tour folder and the name of the object holding the
                // ExternalManaged components, while PanoViewer keeps an empty tourFolder, so its
                // Start takes those components from this same object.
                WebPage page = new GameObject("Page").AddComponent<WebPage>();
                page.tourFolder = Path.GetFullPath(args[1]);
                page.bridgeName = pano.name;
                pano.AddComponent<PanoViewer>();
            } else {
                pano.AddComponent<PanoViewer>().tourFolder = Path.GetFullPath(args[1]);
            }
        }
        // Five idle frames run every script's Start and give coroutines several steps before the
        // first command is read.
        for (int i = 0; i < 5; i++)
            Frame(0f, 0f, null);
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x = 0f, y = 0f;
            // The invariant culture makes "0.5" parse the same in every locale; a malformed line
            // is reported and skipped without running a frame.
            if (words.Length != 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y) || (words[0] != "look" && words[0] != "click")) {
                Console.Error.WriteLine("expected: look DX DY | click X Y");
                continue;
            }
            string before = shown;
            // A look line gives one frame's mouse deltas; a click line puts the pointer at X Y
            // with the button down, so "click 400 300" aims at the middle of the 800 by 600
            // screen. Four idle frames follow so later work can show.
            Frame(words[0] == "look" ? x : 0f, words[0] == "look" ? y : 0f, words[0] == "click" ? new Vector3(x, y, 0f) : (Vector3?)null);
            for (int i = 0; i < 4; i++)
                Frame(0f, 0f, null);
            // before is taken ahead of all five frames, so a screen that changed and then changed
            // back also counts as no change, even though its frames were printed.
            if (shown == before)
                Console.WriteLine("--- frame " + Time.frameCount + ": no change");
        }
        return 0;
    }

    static void Frame(float mouseX, float mouseY, Vector3? click) {
        EngineHost.RunFrame(mouseX, mouseY, click);
        // The screen is the text of each root object's subtree, then ambient light and skybox; it
        // is printed only when it differs from the last print.
        StringBuilder screen = new StringBuilder();
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            if (go.transform.parent == null)
                Describe(go.transform, "", screen);
        screen.AppendLine("ambient " + Rgba(RenderSettings.ambientLight));
        screen.AppendLine("skybox " + (RenderSettings.skybox == null ? "none" : Describe(RenderSettings.skybox)));
        string text = screen.ToString();
        if (text != shown) {
            shown = text;
            Console.Write("--- frame " + Time.frameCount + "\n" + shown);
        }
    }

    static void Describe(Transform t, string indent, StringBuilder screen) {
        // An inactive object is skipped with its whole subtree, because this return comes before
        // the child loop.
        if (!t.gameObject.activeSelf)
            return;
        screen.Append(indent + t.name + " at " + t.position + " facing " + t.eulerAngles);
        // Scale is printed only when x or y differ from 1; a z-only scale such as (1, 1, -1) is
        // not shown.
        if (t.lossyScale.x != 1f || t.lossyScale.y != 1f)
            screen.Append(" scale " + t.lossyScale);
        MeshFilter filter = t.GetComponent<MeshFilter>();
        if (filter != null)
            screen.Append(" mesh " + (filter.mesh.name + " ").TrimStart() + filter.mesh.vertexCount + " vertices");
        Renderer renderer = t.GetComponent<Renderer>();
        // A disabled renderer shows only "hidden"; a sprite renderer is reported by its sprite,
        // any other renderer by its material.
        if (renderer != null && !renderer.enabled)
            screen.Append(" hidden");
        else if (renderer is SpriteRenderer)
            screen.Append(" sprite " + (((SpriteRenderer)renderer).sprite == null ? "none" : ((SpriteRenderer)renderer).sprite.name));
        else if (renderer != null && renderer.material != null)
            screen.Append(" material " + Describe(renderer.material));
        UnityEngine.Light light = t.GetComponent<UnityEngine.Light>();
        if (light != null)
            screen.Append(" light " + light.type + " " + Rgba(light.color) + " intensity " + light.intensity.ToString(CultureInfo.InvariantCulture) + " range " + light.range.ToString(CultureInfo.InvariantCulture) + " shadows " + light.shadows);
        Camera camera = t.GetComponent<Camera>();
        if (camera != null)
            screen.Append(" camera fov " + camera.fieldOfView.ToString(CultureInfo.InvariantCulture));
        Collider collider = t.GetComponent<Collider>();
        if (collider != null && collider.enabled)
            screen.Append(" collider");
        if (t.GetComponent<ReflectionProbe>() != null)
            screen.Append(" reflection probe");
        screen.AppendLine();
        foreach (Transform child in t)
            Describe(child, indent + "  ", screen);
    }

    /// <summary>
    /// Describes a material by name, shader, colour when the shader has _Color, and a middle-pixel
    /// sample of each texture slot, so a changed texture shows as a changed colour.
    /// </summary>
    static string Describe(Material material) {
        string text = material.name + " [" + material.shader.name + "]";
        if (material.HasProperty("_Color"))
            text += " colour " + Rgba(material.GetColor("_Color"));
        foreach (string name in textureNames) {
            Texture texture = material.HasProperty(name) ? material.GetTexture(name) : null;
            if (texture is Cubemap) {
                // Cubemap faces are square, so the width serves for both coordinates; a 256
                // cubemap samples (128, 128) on each face in CubemapFace order.
                text += " " + name + " cubemap " + texture.width + " faces";
                foreach (CubemapFace face in Enum.GetValues(typeof(CubemapFace)))
                    text += " " + Rgba(((Cubemap)texture).GetPixel(face, texture.width / 2, texture.width / 2));
            } else if (texture != null) {
                // Any other texture is read as a Texture2D and sampled at its middle; a 64x32
                // texture gives pixel (32, 16).
                text += " " + name + " " + texture.width + "x" + texture.height + " " + Rgba(((Texture2D)texture).GetPixel(texture.width / 2, texture.height / 2));
            }
        }
        return text;
    }

    static string Rgba(Color c) {
        // Up to three decimals with trailing zeros dropped, in the invariant culture: (0.5, 0.25,
        // 1, 1) prints as "rgba(0.5, 0.25, 1, 1)" and 1/3 as 0.333.
        return string.Format(CultureInfo.InvariantCulture, "rgba({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", c.r, c.g, c.b, c.a);
    }
}
