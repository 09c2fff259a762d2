// A stand-in for the Unity engine's Object, not Unity: only the members that CodeRaider's scripts and its example call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        // the objects that Instantiate put into the scene and Destroy has not taken out, for the host to draw
        public static readonly List<GameObject> spawned = new List<GameObject>();

        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject clone = new GameObject(source.name);
            clone.transform.position = source.transform.position;
            foreach (Component component in source.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            spawned.Add(clone);
            return clone as T;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                // This takes effect at once; Unity destroys at the end of the frame.
                spawned.Remove(gameObject);
                gameObject.SetActive(false);
            }
        }
    }
}
