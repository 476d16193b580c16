namespace Host
{
    /// <summary>Scene 1, the main scene.</summary>
    public static partial class MainScene
    {
        public static void Build()
        {
        }
    }
}
