namespace Play.Scenes
{
    public static class SongpyeonMaking
    {
        public static void Build()
        {
        }
    }
}
