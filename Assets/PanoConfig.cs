/*
 * Parsed scenes keyed by name, plus the scene shown first.
 */
using System.Collections.Generic;

public class PanoConfig
{
    public Scene startScene;
    public Dictionary<string, Scene> scenes = new Dictionary<string, Scene>();
}
