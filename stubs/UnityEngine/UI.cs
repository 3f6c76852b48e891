// Stand-in for the Unity engine: NpcPredator and NpcRotWorm import UnityEngine.UI and use none of
// it; C# knows a namespace only through a type in it.
namespace UnityEngine.UI
{
    internal static class UsedByNoScript { }
}
