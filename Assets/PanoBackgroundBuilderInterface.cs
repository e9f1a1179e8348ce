/// <summary>
/// Builds the sky of a scene from its background faces.
/// </summary>
public interface PanoBackgroundBuilderInterface
{
    void loadFromScene(Scene scene);
}
