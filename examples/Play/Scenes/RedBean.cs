namespace Play.Scenes
{
    public static class RedBean
    {
        public static void Build()
        {
        }
    }
}
