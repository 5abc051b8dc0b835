namespace Play.Scenes
{
    public static class SwingJump
    {
        public static void Build()
        {
        }
    }
}
