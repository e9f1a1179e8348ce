/*
 * Tests of VelriMexObjsSerializer. Each message type Project uses round-trips through a
 * MemoryStream with its fields intact, including all five light types and a face with partly set
 * indices. A TriMesh written with BZip2 by Files.Write reads back through BZip2InputStream. Light
 * types outside the accepted range throw ProtoException both when read from raw bytes and when
 * written.
 */
using System.IO;
using Ionic.BZip2;
using mitatia;
using ProtoBuf;
using Xunit;

public class SerializerTests {
    static T RoundTrip<T>(T message) {
        MemoryStream stream = new MemoryStream();
        new VelriMexObjsSerializer().Serialize(stream, message);
        // Serialize leaves the stream at its end and Read starts at the current position, so the
        // stream must be rewound first.
        stream.Position = 0;
        return Files.Read<T>(stream);
    }

    [Fact]
    public void EveryProjectMessageIsWrittenAndReadBack() {
        Project p = new Project();
        Info info = RoundTrip(p.Info);
        Assert.Equal((1, 4, 1.5f, 16), (info.version, info.numFaces, info.sizeTexturesMB, info.sizeBackgroundPix));

        MaterialList materials = RoundTrip(p.Materials);
        Assert.Equal(new[] { "Wall", "Chrome", "Glass" }, materials.materials.ConvertAll(m => m.name));
        Assert.Equal((0.2f, 0.4f, 0.6f, 1f), (materials.materials[0].diffuse.red, materials.materials[0].diffuse.green, materials.materials[0].diffuse.blue, materials.materials[0].diffuse.alpha));
        Assert.Equal("wall.jpg", materials.materials[0].baseTexture);
        Assert.Equal(("TEXTURE_CUBEMAP_1_0.jpg", "k", 0.8f), (materials.materials[1].reflectionMap.right, materials.materials[1].reflectionMap.back, materials.materials[1].reflectionVal));
        Assert.Equal(0.5f, materials.materials[2].diffuse.alpha);

        p.Lights.lights.Add(new mitatia.Light { name = "Sun", type = mitatia.LightType.LT_DIRECTIONAL, color = Files.C(1, 1, 1) });
        p.Lights.lights.Add(new mitatia.Light { name = "Panel", type = mitatia.LightType.LT_AREA, color = Files.C(1, 1, 1) });
        LightList lights = RoundTrip(p.Lights);
        Assert.Equal(new[] { mitatia.LightType.LT_AMBIENT, mitatia.LightType.LT_POINT, mitatia.LightType.LT_SPOT, mitatia.LightType.LT_DIRECTIONAL, mitatia.LightType.LT_AREA },
            lights.lights.ConvertAll(l => l.type));
        Assert.Equal((2f, 8f, 3f), (lights.lights[1].intensity, lights.lights[1].range, lights.lights[1].position.z));
        Assert.Equal((45f, -1f), (lights.lights[2].spotAngleDeg, lights.lights[2].direction.y));

        ViewList views = RoundTrip(p.Views);
        Assert.Equal(("Back", 5f, 0f, 70f), (views.views[1].name, views.views[1].eye.z, views.views[1].target.z, views.views[1].fovDeg));

        // Only v2 is set on the normals index and no texels index is given, which checks how unset
        // parts come back.
        p.Mesh.submeshes[0].faces.Add(new TriFace { points = new TriFaceIndex { v0 = 0, v1 = 1, v2 = 2 }, normals = new TriFaceIndex { v2 = 7 } });
        TriMesh mesh = RoundTrip(p.Mesh);
        Assert.True(mesh.addflipped);
        Assert.Equal(("scene", 2, "Chrome"), (mesh.name, mesh.submeshes.Count, mesh.submeshes[1].material));
        TriSubMesh sub = mesh.submeshes[0];
        // Traced through SubMesh: points[1] is (1, 0, 0), every normal has z -1, and texel i has x
        // i, so texels[2].x is 2.
        Assert.Equal((3, 3, 3, 1f, -1f, 2f), (sub.points.Count, sub.normals.Count, sub.texels.Count, sub.points[1].x, sub.normals[2].z, sub.texels[2].x));
        // An absent texels index reads back as null rather than as an empty index.
        Assert.Equal((2, 7, null), (sub.faces[0].points.v2, sub.faces[0].normals.v2, sub.faces[0].texels));

        Assert.Equal(p.Matrix.mat, RoundTrip(p.Matrix).mat);
    }

    [Fact]
    public void ACompressedMeshIsReadBackThroughBZip2() {
        Project p = new Project();
        string path = Path.Combine(p.Dir, "scene.zpb");
        Files.Write(path, p.Mesh, true);
        // Reading only works through BZip2InputStream, so scene.zpb holds the compressed form.
        using (Stream stream = new BZip2InputStream(File.OpenRead(path)))
            Assert.Equal(2, Files.Read<TriMesh>(stream).submeshes.Count);
    }

    [Fact]
    public void LightTypesOutsideOneToFiveAreRefused() {
        // A Light named "a" (field 1) whose type (field 2) is the wire value 6.
        MemoryStream stream = new MemoryStream(new byte[] { 0x0A, 0x01, (byte)'a', 0x10, 0x06 });
        // An out-of-range wire value fails the read rather than producing an unnamed enum value.
        Assert.Throws<ProtoException>(() => Files.Read<mitatia.Light>(stream));
        // A light whose type is left at 0 cannot be written either, so 0 is also outside the
        // accepted range.
        mitatia.Light unnamed = new mitatia.Light { name = "a", type = (mitatia.LightType)0, color = Files.C(1, 1, 1) };
        Assert.Throws<ProtoException>(() => new VelriMexObjsSerializer().Serialize(new MemoryStream(), unnamed));
    }
}
