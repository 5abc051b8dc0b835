namespace Play.Scenes
{
    public static class YutDivination
    {
        public static void Build()
        {
        }
    }
}
