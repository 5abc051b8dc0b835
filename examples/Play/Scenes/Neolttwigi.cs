namespace Play.Scenes
{
    public static class Neolttwigi
    {
        public static void Build()
        {
        }
    }
}
