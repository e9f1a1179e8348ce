/*
 * Tests of the panorama tour viewer. The first test parses a krpano XML tour into scenes,
 * hotspots, next actions and cube faces. The rest open the sample tour through the Tour and
 * EngineHost helpers and drive clicks and frames, checking markers, pictures, scene changes and
 * the skybox. WebPageTests repeats the main flows with Tour.Open(null, folder), and the last test
 * checks Texture2DLoader on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class PanoTests {
    /// <summary>
    /// xUnit builds a new instance for every fact, so this reset runs before each test.
    /// </summary>
    public PanoTests() {
        EngineHost.Reset();
    }

    [Fact]
    public void ParsesATour() {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(Tour.Folder, "krpano.xml"));
        PanoConfig config = new KrpanoParser().parse(doc);
        // Scene order follows the XML, hall then garden. The first scene becomes the start scene,
        // and garden's krpanoScenePosition of 1 matches its second place.
        Assert.Equal(new[] { "hall", "garden" }, config.scenes.Keys);
        Assert.Same(config.scenes["hall"], config.startScene);
        Assert.Equal(1, config.scenes["garden"].krpanoScenePosition);
        Scene hall = config.startScene;
        Assert.Equal(new[] { "hall.jpg", "hall.jpg" }, hall.hotspots.Select(h => h.image));
        Assert.Equal((-60.0, 10.0), (hall.hotspots[1].x, hall.hotspots[1].y));
        // The hall has exactly one next action, and it leads to the garden at x 90, the same
        // direction as the scene-change marker clicked in later tests.
        Assert.Equal(("garden", 90.0), (hall.nextAction.Single().sceneName, hall.nextAction[0].x));
        Assert.Equal(new[] { "left", "front", "right", "back", "up", "down" }, hall.backgound.Keys);
        Assert.Equal("hall_up.jpg", hall.backgound["up"]);

        // A minimal scene that lists every face with url 'x', followed by three incomplete
        // hotspots. The first has no ath, the second is a scene-change style naming no scene, and
        // the third has no style. None of them yields a hotspot or a next action.
        string scene = "<scene name='a'><image>" + string.Concat(Tour.FaceNames.Select(f => "<" + f + " url='x'/>")) + "</image>"
            + "<hotspot style='ani_white' atv='0' pic='p'/><hotspot style='scene_ani_white' ath='0' atv='0'/><hotspot ath='0' atv='0' pic='p'/></scene>";
        doc.LoadXml("<krpano>" + scene + "</krpano>");
        Scene lacking = new KrpanoParser().parse(doc).startScene;
        Assert.Empty(lacking.hotspots);
        Assert.Empty(lacking.nextAction);
        // Two scenes named 'a' are rejected with an exception instead of the second overwriting
        // the first.
        doc.LoadXml("<krpano>" + scene + scene + "</krpano>");
        Assert.Throws<ArgumentException>(() => new KrpanoParser().parse(doc));
    }

    [Fact]
    public void ShowsTheStartSceneFromAFolder() {
        Tour.Open(Tour.Folder);
        UnityEngine.Material sky = RenderSettings.skybox;
        // The folder path yields 1024-pixel cube faces, while the page path in
        // ShowsTheStartSceneFromThePage yields 16-pixel faces.
        Assert.Equal(("Vision", "Skybox/Cubemap", 1024), (sky.name, sky.shader.name, sky.GetTexture("_Tex").width));
        Tour.SkyIs(Tour.Hall);
    }

    [Fact]
    public void DrawsAMarkerForEachDetailAndChangeSceneHotspot() {
        Tour.Open(Tour.Folder);
        // Three colliders: the hall's two detail hotspots and its one scene-change hotspot,
        // matching the sprite counts below.
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)).Length);
        // At(90, 0) is 50 units along +x, so markers are placed 50 units from the origin.
        Files.Near(new Vector3(50, 0, 0), Tour.At(90, 0));
        GameObject go = Tour.Marker(Tour.At(90, 0));
        // The marker's box mesh is hidden. What shows at that spot is the sprite, and the
        // EventTrigger receives the click.
        Assert.False(go.GetComponent<MeshRenderer>().enabled);
        Assert.NotNull(go.GetComponent<UnityEngine.EventSystems.EventTrigger>());
        Files.Near(new Vector3(7, 7, 7), go.transform.localScale);
        SpriteRenderer[] sprites = UnityEngine.Object.FindObjectsOfType(typeof(SpriteRenderer)).Cast<SpriteRenderer>().ToArray();
        SpriteRenderer change = sprites.Single(s => s.sprite.name == "scene-hotspot-512-white");
        Files.Near(new Vector3(50, 0, 0), change.transform.position);
        // The scene-change sprite is scaled 10 by 10, while the detail marker box is 7 on each
        // side.
        Files.Near(new Vector3(10, 10, 1), change.transform.localScale);
        Assert.Equal(2, sprites.Count(s => s.sprite.name == "hotspot-512-white"));
        Assert.NotNull(Tour.Marker(Tour.At(-60, 10)));
    }

    [Fact]
    public void ClickingADetailMarkerOpensItsPictureAndClickingAgainClosesIt() {
        Tour.Open(Tour.Folder);
        GameObject marker;
        GameObject picture = Tour.OpenFrontPicture(out marker);
        Assert.True(picture.activeSelf);
        // Parented to the camera 500 units ahead and scaled 320 by 240, so the picture stays in
        // view as the camera turns.
        Assert.Same(Camera.main.transform, picture.transform.parent);
        Files.Near(new Vector3(0, 0, 500), picture.transform.localPosition);
        Files.Near(new Vector3(320, 240, 1), picture.transform.localScale);
        UnityEngine.Material material = picture.GetComponent<Renderer>().material;
        Assert.Equal("Sprites/Default", material.shader.name);
        // Pixel (10, 10) must decode to Tour.Picture's colour within Near's tolerance.
        Files.Near(Tour.Picture, ((Texture2D)material.mainTexture).GetPixel(10, 10));
        Tour.ClickAt(marker.transform.position);
        Assert.False(picture.activeSelf);
    }

    [Fact]
    public void ClickingAnotherMarkerClosesTheOpenPicture() {
        Tour.Open(Tour.Folder);
        GameObject first;
        GameObject picture = Tour.OpenFrontPicture(out first);
        GameObject side = Tour.Marker(Tour.At(-60, 10));
        Tour.ClickAt(side.transform.position);
        Assert.False(picture.activeSelf);
        // The click on the side marker only closed the front picture. On that same click, the side
        // marker has no picture of its own.
        Assert.Null(Tour.PictureOf(side));
    }

    [Fact]
    public void ClickingThePictureHidesIt() {
        Tour.Open(Tour.Folder);
        GameObject marker;
        GameObject picture = Tour.OpenFrontPicture(out marker);
        // A frame that clicks the open picture hides it, while the marker that opened it stays.
        EngineHost.RunFrame(0f, 0f, new Vector3(500, 300, 0));
        Assert.False(picture.activeSelf);
        Assert.NotNull(Tour.Marker(Tour.At(0, 0)));
        Tour.ClickAt(Tour.At(90, 0));
        // After the scene change the picture is destroyed. Unity's overloaded == reports a
        // destroyed object as null, which Assert.Null would not see.
        Assert.True(picture == null);
    }

    [Fact]
    public void ClickingAChangeSceneMarkerShowsTheOtherScene() {
        Tour.Open(Tour.Folder);
        GameObject marker;
        GameObject picture = Tour.OpenFrontPicture(out marker);
        // At(90, 0) is the hall's scene-change marker, so this click moves to the garden and
        // destroys the hall's markers and picture.
        Tour.ClickAt(Tour.At(90, 0));
        Assert.True(marker == null);
        Assert.True(picture == null);
        Assert.Null(Tour.Marker(Tour.At(90, 0)));
        Assert.NotNull(Tour.Marker(Tour.At(30, 0)));
        Assert.NotNull(Tour.Marker(Tour.At(180, 0)));
        // Only the garden's two hotspot sprites, at 30 and 180, remain.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(SpriteRenderer)).Length);
        Tour.SkyIs(Tour.Garden);
    }

    [Fact]
    public void Texture2DLoaderTakesBytesOrAJpegDataUrlAndNothingElse() {
        byte[] jpeg = File.ReadAllBytes(Path.Combine(Tour.Folder, "garden.jpg"));
        Texture2DLoader loader = new Texture2DLoader();
        // The 1, 1 arguments do not size the result: the decoded JPEG is 64 by 48.
        Assert.Equal((64, 48), (loader.load(1, 1, jpeg).width, loader.load(1, 1, jpeg).height));
        Texture2D fromUrl = loader.load(1, 1, "data:image/jpeg;base64," + Convert.ToBase64String(jpeg));
        Files.Near(Tour.Picture, fromUrl.GetPixel(5, 5));
        // A PNG data URL is refused even though the bytes are JPEG, so only the image/jpeg prefix
        // is accepted. Bytes that are not an image give null rather than an exception.
        Assert.Null(loader.load(1, 1, "data:image/png;base64," + Convert.ToBase64String(jpeg)));
        Assert.Null(loader.load(1, 1, new byte[] { 1, 2, 3 }));
    }
}

public class WebPageTests {
    public WebPageTests() {
        EngineHost.Reset();
    }

    [Fact]
    public void ShowsTheStartSceneFromThePage() {
        // Opening through the page gives the same markers as the folder, but the sky faces are 16
        // pixels wide instead of 1024.
        Tour.Open(null, Tour.Folder);
        Assert.NotNull(Tour.Marker(Tour.At(90, 0)));
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)).Length);
        Assert.Equal(16, RenderSettings.skybox.GetTexture("_Tex").width);
        Tour.SkyIs(Tour.Hall);
    }

    [Fact]
    public void ADetailClickOpensThePictureThePageSent() {
        Tour.Open(null, Tour.Folder);
        GameObject marker;
        GameObject picture = Tour.OpenFrontPicture(out marker);
        Assert.True(picture.activeSelf);
        Files.Near(new Vector3(320, 240, 1), picture.transform.localScale);
        Files.Near(Tour.Picture, ((Texture2D)picture.GetComponent<Renderer>().material.mainTexture).GetPixel(10, 10));
    }

    [Fact]
    public void PicturesAskedForBeforeThePageAnswersBothOpen() {
        Tour.Open(null, Tour.Folder);
        GameObject front = Tour.Marker(Tour.At(0, 0)), side = Tour.Marker(Tour.At(-60, 10));
        foreach (GameObject marker in new[] { front, side }) {
            // Both markers are clicked in consecutive frames, turning the camera to face each one
            // before clicking at (400, 300). This happens before the page has had frames to
            // answer.
            Camera.main.transform.rotation = Quaternion.LookRotation(marker.transform.position);
            EngineHost.RunFrame(0f, 0f, new Vector3(400, 300, 0));
        }
        // Three more frames let both pending answers arrive. Neither request cancels the other.
        Tour.Frames(3);
        Assert.NotNull(Tour.PictureOf(front));
        Assert.NotNull(Tour.PictureOf(side));
    }

    [Fact]
    public void FacePathsWithQuotesAndBackslashesReachThePageIntact() {
        // The folder name holds a double quote and a trailing backslash, characters that must
        // survive being passed to the page in face paths.
        string folder = Tour.Write("say \"hi\"\\", false);
        Tour.Open(null, folder);
        Tour.SkyIs(Tour.Hall);
    }
}
