/*
 * Turns a JPEG data URL into a Texture2D and returns null when the prefix does not match or Unity
 * cannot decode the bytes.
 */
using System;
using UnityEngine;

public class Texture2DLoader{
    private static string s_dataUrlPrefix = "data:image/jpeg;base64,";

    public Texture2DLoader() {}

    public Texture2D load(int width, int height, byte[] data) {
        Texture2D texture2d = new Texture2D(width, height, TextureFormat.RGB24, false);
        // LoadImage resizes the texture to the image, so width and height only set its starting
        // size. On failure, the unused texture is destroyed.
        if (texture2d.LoadImage (data)) {
            return texture2d;
        }
        UnityEngine.Object.Destroy(texture2d);
        return null;
    }

    public Texture2D load(int width, int height, string dataUrl) {
        byte[] data = base64ToByteArray(dataUrl);
        if (data == null)
            return null;
        return load(width, height, data);
    }

    public byte[] base64ToByteArray(string dataUrl) {
        // Only the exact 23-character JPEG base64 prefix is accepted. A payload that is not valid
        // base64 makes FromBase64String throw FormatException rather than return null.
        if (!dataUrl.StartsWith(s_dataUrlPrefix)) {
            Debug.LogError("could not decode base64 image " + dataUrl);
            return null;
        }
        return Convert.FromBase64String(dataUrl.Substring(s_dataUrlPrefix.Length));
    }
}
