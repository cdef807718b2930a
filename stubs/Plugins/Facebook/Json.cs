// Stand-in for the Facebook SDK's copy of MiniJSON: namespace Facebook.MiniJSON (src/ only names it in a using).
namespace Facebook.MiniJSON
{
    public static class Json
    {
    }
}
