// Stand-in for MiniJSON: namespace MiniJSON (src/ only names it in a using).
namespace MiniJSON
{
    public static class Json
    {
    }
}
