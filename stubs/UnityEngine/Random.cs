// Plain stand-in for Unity's UnityEngine.Random: the int Range, upper bound excluded.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static int Range(int min, int max)
        {
            return min < max ? s_Random.Next(min, max) : min;
        }
    }
}
