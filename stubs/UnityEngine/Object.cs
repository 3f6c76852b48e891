// Stand-in for the Unity engine: only the members that the game's scripts and the example call.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Frames.Copy((GameObject)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) Frames.Destroy(obj);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
