// Stand-in for the Unity engine: only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Frames.Copy(go, position, rotation);
            if (original is Component c) return copy.GetComponent(c.GetType());
            return copy;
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
