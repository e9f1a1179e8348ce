/*
 * Helpers shared by the test classes: a fresh temporary folder on each call, a JPEG writer that
 * paints solid vertical bands, tolerance-based colour and vector assertions, and message writing
 * and reading through VelriMexObjsSerializer, with optional BZip2 compression. The assembly
 * attribute runs the test classes one at a time. This matters because every test class calls
 * EngineHost.Reset and works against shared engine state such as RenderSettings.
 */
using System;
using System.IO;
using Ionic.BZip2;
using mitatia;
using StbImageWriteSharp;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Writes the files the tests open: JPEG images and exported projects.</summary>
static class Files {
    /// <summary>
    /// The 32-digit GUID in "N" form keeps folders from separate calls apart. Folders are not
    /// deleted here.
    /// </summary>
    public static string NewFolder() {
        string dir = Path.Combine(Path.GetTempPath(), "viewer-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A JPEG of side-by-side faces, each one colour.</summary>
    public static void Jpeg(string path, int faceWidth, int height, params UnityEngine.Color[] faces) {
        // The image is faces.Length bands wide. For example, faceWidth 4 with two colours gives an
        // 8-pixel-wide image, stored as 3 bytes per pixel in RGB order.
        int width = faceWidth * faces.Length;
        byte[] data = new byte[width * height * 3];
        for (int i = 0; i < width * height; i++) {
            // i % width is pixel i's column, and dividing by faceWidth picks its band. With
            // faceWidth 4, column 5 takes faces[1]. Channels in 0..1 are scaled to 0..255 and
            // truncated.
            UnityEngine.Color c = faces[i % width / faceWidth];
            data[i * 3] = (byte)(c.r * 255);
            data[i * 3 + 1] = (byte)(c.g * 255);
            data[i * 3 + 2] = (byte)(c.b * 255);
        }
        // Saved at quality 95. Compression still shifts pixel values a little, so tests compare
        // decoded pixels only through Near's 0.05 tolerance.
        using (Stream stream = File.Create(path))
            new ImageWriter().WriteJpg(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, 95);
    }

    /// <summary>
    /// Passes when each of r, g and b differs by less than 0.05. Alpha is not compared.
    /// </summary>
    public static void Near(UnityEngine.Color expected, UnityEngine.Color actual) {
        Assert.True(Math.Abs(expected.r - actual.r) < 0.05f && Math.Abs(expected.g - actual.g) < 0.05f && Math.Abs(expected.b - actual.b) < 0.05f, expected + " != " + actual);
    }

    /// <summary>
    /// Passes when the Euclidean distance between the vectors is under 0.001.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual) {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    }

    /// <summary>
    /// When bzip2 is set, the nested usings dispose the compression stream before the file, so its
    /// last block is written before the file closes. Otherwise stream and file are the same object.
    /// </summary>
    public static void Write(string path, object message, bool bzip2 = false) {
        using (Stream file = File.Create(path))
        using (Stream stream = bzip2 ? new BZip2OutputStream(file) : file)
            new VelriMexObjsSerializer().Serialize(stream, message);
    }

    /// <summary>
    /// Reads from the stream's current position, so a freshly written MemoryStream has to be
    /// rewound first, as RoundTrip does.
    /// </summary>
    public static T Read<T>(Stream stream) {
        return (T)new VelriMexObjsSerializer().Deserialize(stream, null, typeof(T));
    }

    public static Pnt3d P(float x, float y, float z) {
        return new Pnt3d { x = x, y = y, z = z };
    }

    /// <summary>
    /// Alpha defaults to 1. Project gives Glass an alpha of 0.5, which is what makes the viewer
    /// pick a glass material.
    /// </summary>
    public static mitatia.Color C(float r, float g, float b, float a = 1f) {
        return new mitatia.Color { red = r, green = g, blue = b, alpha = a };
    }
}
