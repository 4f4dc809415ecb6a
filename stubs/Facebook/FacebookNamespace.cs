// Stand-in for the Facebook SDK: the scripts only import the namespace, so it merely has to exist.
namespace Facebook.Unity
{
    internal static class FacebookNamespace
    {
    }
}
