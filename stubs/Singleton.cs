// Stand-in for SA.Common.Pattern.Singleton<T>: Instance is the live component of type T, or a new one.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get { return (T)FindObjectOfType(typeof(T)) ?? new GameObject(typeof(T).Name).AddComponent<T>(); }
        }
    }
}
