using UnityEngine;

namespace Host
{
    /// <summary>The scenes in build order, each made by its builder (0 the menu, 1 the main scene; the demo end and the teaser, started by name).</summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Menu", MenuScene.Build);
            Engine.RegisterScene("Main", MainScene.Build);
            Engine.RegisterScene("DemoEnd", DemoEndScene.Build);
            Engine.RegisterScene("Teaser", TeaserScene.Build);
        }
    }
}
