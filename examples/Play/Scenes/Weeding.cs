namespace Play.Scenes
{
    public static class Weeding
    {
        public static void Build()
        {
        }
    }
}
