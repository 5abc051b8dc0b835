namespace Play.Scenes
{
    public static class SpotTheDifference
    {
        public static void Build()
        {
        }
    }
}
