// Stand-in for the Unity engine: AndroidJavaClass and the phone platform it reaches (plain stand-in; no store, no platform sign-in).
namespace UnityEngine
{
    public class AndroidJavaClass
    {
        // The object that holds PlatformAPI (with NetSingletonInit); the platform answers it by SendMessage.
        private const string ReceiverName = "UIMainScence_1";
        // No platform SDK here: this channel name makes PlatformAPI use the game's own guest/account login.
        private const string ChannelName = "google";

        // For tests only: when true, Buy answers as paid. Off by default, so a purchase is never paid.
        public static bool PayPurchases = false;

        private static int mOrderIndex = 0;

        public AndroidJavaClass(string className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "PlaformInit":
                    Answer("SetPlaformName", ChannelName);
                    break;
                case "Login":
                    Answer("Login", "");
                    break;
                case "Buy":
                    Buy(args);
                    break;
                case "DoExit":
                case "Exit":
                    Answer("DoExit", "");
                    break;
            }
        }

        // args: user id, display name, gem index, item name, price
        private static void Buy(object[] args)
        {
            if (PayPurchases)
            {
                mOrderIndex++;
                Answer("BillingSign", "test");
                Answer("BillingData", "test_" + mOrderIndex + "_" + args[0] + "_" + args[2]);
            }
            Answer("EnableWaitting", "0");
        }

        private static void Answer(string func, string value)
        {
            GameObject go = GameObject.Find(ReceiverName);
            if (go != null)
            {
                go.SendMessage(func, value);
            }
        }
    }
}
