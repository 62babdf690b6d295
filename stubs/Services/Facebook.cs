// Stand-in for the Facebook SDK: NakamaButton imports the namespace and uses nothing from it.
namespace Facebook.Unity
{
    internal static class FB
    {
    }
}
