namespace Play.Scenes
{
    public static class SongpyeonEating
    {
        public static void Build()
        {
        }
    }
}
