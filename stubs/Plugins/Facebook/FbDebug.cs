// Stand-in for the Facebook SDK: FbDebug, its log (plain stand-in, not Facebook's code).
namespace Facebook
{
    public static class FbDebug
    {
        public static void Log(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }
    }
}
