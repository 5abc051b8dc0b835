namespace Play.Scenes
{
    public static class Quiz
    {
        public static void Build()
        {
        }
    }
}
