namespace DrasatixResources
{
    /// <summary>
    /// Anchor type: its assembly embeds the shader sources beside it.
    /// </summary>
    public class DrasatixResourcesReference
    {
    }
}
