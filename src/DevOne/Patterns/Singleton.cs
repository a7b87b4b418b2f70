/*
 * Generic base that keeps the first component of type T alive across scene loads and runs
 * InitInAwake once for it. Later copies destroy their whole GameObject.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;

namespace DevOne.Patterns
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static  T Instance;
        public abstract void InitInAwake();

        void Awake()
        {
            if (Instance == null)
            {
                Instance = gameObject.GetComponent<T>();
                DontDestroyOnLoad(gameObject);
                InitInAwake();
            }
            else if (Instance != gameObject.GetComponent<T>())
            {
                Destroy(gameObject);
            }
        }
    }
}
