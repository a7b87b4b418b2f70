/*
 * Before the first scene loads, instantiates every prefab under Resources/Managers, so managers
 * exist before any scene object's Awake runs.
 */
using UnityEngine;

public static class RunTimeLoader
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void LoadManagers()
    {
        GameObject[] prefabs = Resources.LoadAll<GameObject>("Managers");
        foreach (var go in prefabs)
        {
            GameObject.Instantiate(go);
        }
    }
}
