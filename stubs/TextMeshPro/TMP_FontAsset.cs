// Stand-in for the outside package TextMesh Pro (TMPro), a plain stand-in: a font asset is a named asset
// holding its material; the shader property ids the game's scripts set on text materials.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
        public Material material;
    }

    public static class ShaderUtilities
    {
        public static int ID_FaceDilate = Shader.PropertyToID("_FaceDilate");
    }
}
