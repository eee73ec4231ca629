namespace Host
{
    public static partial class Scenes
    {
        static void Level(int number)
        {
        }

        static void Tutorial2()
        {
        }
    }
}
