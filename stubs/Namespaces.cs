// Stand-ins for namespaces that the game's scripts import and never use (the Facebook SDK, Firebase
// Dynamic Links, the engine's uGUI). A namespace in another assembly exists only if it holds a type,
// so each holds one empty type of the library's.
namespace Facebook.Unity
{
    public static class FB { }
}

namespace Firebase.DynamicLinks
{
    public static class DynamicLinks { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { }
}
