// Stand-in for the hosting web page (a host that is not rebuilt). It serves a tour folder to the
// DataChunckTransfer bridge: lib__Internal.so (page.c) hands it the bridge's calls, and on a later
// frame it answers, as a page does, through SendMessage on the bridge's GameObject: startChunk,
// sendChunk in pieces, finishSendChunk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using StbImageSharp;
using StbImageWriteSharp;
using UnityEngine;

public class WebPage : MonoBehaviour {
    public string tourFolder;
    /// <summary>The name of the GameObject that holds DataChunckTransfer, as the page's script names it.</summary>
    public string bridgeName;
    public int chunkSize = 16384;

    /// <summary>The faces side by side in the strip, in the order CubeBuilder reads them.</summary>
    private static readonly string[] stripOrder = { "right", "left", "up", "down", "front", "back" };

    private delegate void PageHandler(string function, string argument);

    [DllImport("__Internal")]
    private static extern void register_page_handler(PageHandler handler);

    /// <summary>Held here so that the collector keeps it while the native side calls it.</summary>
    private static PageHandler handler;
    private readonly List<(string function, string argument, int frame)> requests = new List<(string, string, int)>();

    void Awake() {
        handler = (function, argument) => requests.Add((function, argument, Time.frameCount));
        register_page_handler(handler);
    }

    void Update() {
        foreach (var request in requests.ToArray()) {
            if (request.frame >= Time.frameCount)
                continue;
            requests.Remove(request);
            GameObject bridge = GameObject.Find(bridgeName);
            if (request.function == "load_pano_Krpano")
                Send(bridge, File.ReadAllText(Path.Combine(tourFolder, request.argument)));
            else if (request.function == "load_pano_resource_image")
                Send(bridge, "data:image/jpeg;base64," + Convert.ToBase64String(File.ReadAllBytes(Path.Combine(tourFolder, request.argument))));
            else
                SendStrip(bridge, JsonSerializer.Deserialize<Dictionary<string, string>>(request.argument));
        }
    }

    /// <summary>Decodes the six faces and sends them as one JPEG strip, six faces wide.</summary>
    private void SendStrip(GameObject bridge, Dictionary<string, string> faces) {
        int size = 0;
        byte[] strip = null;
        for (int i = 0; i < stripOrder.Length; i++) {
            ImageResult face = ImageResult.FromMemory(File.ReadAllBytes(Path.Combine(tourFolder, faces[stripOrder[i]])), StbImageSharp.ColorComponents.RedGreenBlue);
            if (strip == null) {
                size = face.Height;
                strip = new byte[6 * size * size * 3];
            }
            for (int y = 0; y < size; y++)
                Array.Copy(face.Data, y * size * 3, strip, (y * 6 * size + i * size) * 3, size * 3);
        }
        bridge.SendMessage("setWidth", 6 * size);
        bridge.SendMessage("setHeight", size);
        MemoryStream jpeg = new MemoryStream();
        new ImageWriter().WriteJpg(strip, 6 * size, size, StbImageWriteSharp.ColorComponents.RedGreenBlue, jpeg, 90);
        Send(bridge, "data:image/jpeg;base64," + Convert.ToBase64String(jpeg.ToArray()));
    }

    private void Send(GameObject bridge, string data) {
        bridge.SendMessage("startChunk");
        for (int i = 0; i < data.Length; i += chunkSize)
            bridge.SendMessage("sendChunk", data.Substring(i, Math.Min(chunkSize, data.Length - i)));
        bridge.SendMessage("finishSendChunk");
    }
}
