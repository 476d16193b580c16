/*
 * Five bunny shader properties: texture, color, zoom, offset and rotation.
 */
namespace Bunnies.Visuals.ShaderProperties
{
    public enum BunnyVisualsShaderProperty
    {
        Texture,
        Color,
        Zoom,
        Offset,
        Rotation
    }
}
