/*
 * Turns a loaded krpano XML document into a PanoConfig; PanoViewer passes the result to its
 * SceneDrawer.
 */
using System.Xml;

public interface PanoParserInterface
{
    PanoConfig parse(XmlDocument doc);
}
