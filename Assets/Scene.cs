/*
 * Parsed data for one scene. krpanoScenePosition stays -1 until the parser sets the document
 * index, and backgound maps face names to image paths.
 */
using System.Collections.Generic;

public class Scene
{
    public string name;
    public List<HotSpot> hotspots = new List<HotSpot>();
    public List<ChangeSceneHotSpot> nextAction = new List<ChangeSceneHotSpot>();
    public int krpanoScenePosition = -1; 
    public Dictionary<string, string> backgound = new Dictionary<string, string>();
}

public class HotSpot
{
    public double x;
    public double y;
    public string image;
}

public class ChangeSceneHotSpot
{
    public double x;
    public double y;
    public string sceneName;
}
