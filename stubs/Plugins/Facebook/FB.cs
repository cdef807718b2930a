// Stand-in for the Facebook SDK: FB (plain stand-in, not Facebook's code; it never signs anyone in).
using System;

namespace Facebook
{
    public static class FB
    {
        public static bool IsLoggedIn { get; }
        public static string UserId { get; } = "";
        public static string AccessToken { get; } = "";

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void Login(string scope, Action<FBResult> callback)
        {
            if (callback != null)
            {
                callback(new FBResult("Facebook sign-in is not available"));
            }
        }
    }
}
