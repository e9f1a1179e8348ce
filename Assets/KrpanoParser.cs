/*
 * Turns a krpano XML document into a PanoConfig. Each scene element becomes a Scene, keyed by
 * name, that holds its detail hotspots, its scene-change hotspots and six face image paths. A
 * hotspot's style attribute decides which list it goes into.
 */
using System.Xml;
using System;
using UnityEngine;

public class KrpanoParser : PanoParserInterface
{
    /// <summary>
    /// These are the style values picked out of hotspot elements; the black and white variants are
    /// treated alike.
    /// </summary>
    private const string HOTSPOT_DETAIL_WHITE = "ani_white";
    private const string HOTSPOT_DETAIL_BLACK = "ani_black";
    private const string HOTSPOT_NEXT_SCENE_WHITE = "scene_ani_white";
    private const string HOTSPOT_NEXT_SCENE_BLACK = "scene_ani_black";

    private string SCENE_NAME_KEY = "name";
    private string HOTSPOT_ATH_KEY = "ath";
    private string HOTSPOT_ATV_KEY = "atv";
    private string PATH_RELATIVE_PIC_KEY = "pic";

    private string DEBUG_LOG_CLASS_NAME = "KrpanoParser";

    /// <summary>
    /// Scenes are numbered by document order in krpanoScenePosition, which the file-system builder
    /// uses to pick its image file, and the first one becomes startScene. Two scenes with the same
    /// name make Dictionary.Add throw ArgumentException.
    /// </summary>
    public PanoConfig parse(XmlDocument doc)
    {
        PanoConfig configs = new PanoConfig();
        XmlNode root = doc.DocumentElement.SelectSingleNode("/krpano");
        XmlNodeList sceneNodes = root.SelectNodes("scene");
        for (int i=0; i<sceneNodes.Count; i++) {
            Scene scene = parseScene(sceneNodes[i]);
            scene.krpanoScenePosition = i;
            configs.scenes.Add(scene.name, scene);
            // set the first node as start scene
            if (configs.startScene == null) {
                configs.startScene = scene;
            }
        }

        return configs;
    }

    /// <summary>
    /// The name attribute must exist, and the image element must hold left, front, right, back, up
    /// and down children, each with a url attribute. Without one of these, a NullReferenceException
    /// leaves the parse.
    /// </summary>
    public Scene parseScene(XmlNode node) {
        Scene scene = new Scene();
        scene.name = node.Attributes[SCENE_NAME_KEY].Value != null ? node.Attributes[SCENE_NAME_KEY].Value : String.Empty;

        XmlNodeList hotSpotNodes = node.SelectNodes("hotspot");
        foreach (XmlNode hotSpotNode in hotSpotNodes) {
            // Only XmlException is caught: a hotspot that lacks ath, atv or pic is skipped, and one
            // without a style counts as another style. A bad number gives a FormatException, which
            // escapes and stops the parse.
            try {
                switch (hotSpotNode.Attributes["style"]?.Value) {
                    case HOTSPOT_DETAIL_BLACK:
                    case HOTSPOT_DETAIL_WHITE:
                        scene.hotspots.Add(parseHotspot(hotSpotNode));
                    break;

                    case HOTSPOT_NEXT_SCENE_BLACK:
                    case HOTSPOT_NEXT_SCENE_WHITE:
                        scene.nextAction.Add(parseChangeHotspot(hotSpotNode));
                    break;
                }
            } catch (XmlException xmlException) {
                Debug.Log(DEBUG_LOG_CLASS_NAME + " hotspot: " + xmlException);
            }
        }

        XmlNode imageNode = node.SelectSingleNode("image");
        string[] faceNames = new string[]{ "left", "front", "right", "back", "up", "down"};
        foreach (string faceName in faceNames) {
            string facePath = imageNode.SelectSingleNode(faceName).Attributes["url"].Value;
            scene.backgound.Add(faceName, facePath); 
        }
        
        return scene;
    }

    public HotSpot parseHotspot(XmlNode sceneNode) {
        string x = sceneNode.Attributes[HOTSPOT_ATH_KEY]?.Value;
        string y = sceneNode.Attributes[HOTSPOT_ATV_KEY]?.Value;
        string image = sceneNode.Attributes[PATH_RELATIVE_PIC_KEY]?.Value;

        // The nulls come from missing attributes. The invariant culture parse below always reads
        // "12.5" with a dot, whatever the device locale.
        if (x == null || y == null || image == null) {
            throw new XmlException("x, y, image not be null");
        }

        HotSpot hotspot = new HotSpot();
        hotspot.x = Double.Parse(x, System.Globalization.CultureInfo.InvariantCulture);
        hotspot.y = Double.Parse(y, System.Globalization.CultureInfo.InvariantCulture);
        hotspot.image = image;

        return hotspot;
    }

    /// <summary>
    /// Reads the same pic attribute as a detail hotspot but treats it as the target scene's name.
    /// That name must be a key in PanoConfig.scenes for a click on the hotspot to work.
    /// </summary>
    public ChangeSceneHotSpot parseChangeHotspot(XmlNode changeNode) {
        string x = changeNode.Attributes[HOTSPOT_ATH_KEY]?.Value;
        string y = changeNode.Attributes[HOTSPOT_ATV_KEY]?.Value;
        string sceneName = changeNode.Attributes[PATH_RELATIVE_PIC_KEY]?.Value;

        if (x == null || y == null || sceneName == null) {
            throw new XmlException("x, y, sceneName not be null");
        }

        ChangeSceneHotSpot changeSceneHotspot = new ChangeSceneHotSpot();
        changeSceneHotspot.x = Double.Parse(x, System.Globalization.CultureInfo.InvariantCulture);
        changeSceneHotspot.y = Double.Parse(y, System.Globalization.CultureInfo.InvariantCulture);
        changeSceneHotspot.sceneName = sceneName;

        return changeSceneHotspot;
    }
}
