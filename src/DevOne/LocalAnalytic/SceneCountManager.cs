/*
 * Records, for each scene name, the handle of the first scene instance seen under that name.
 * Scenes are caught through sceneLoaded, and the active scene is also caught when asked about.
 * IsFirstTimeLoadScene is true only while the active scene is that first recorded instance; a
 * reload gets a new handle and so answers false.
 */
using System.Collections.Generic;
using DevOne.Patterns;
using UnityEngine.SceneManagement;

namespace DevOne.LocalAnalytic
{
    /// <summary>
    /// Tells whether this launch is loading a scene for the first time: the first load of each scene is remembered.
    /// </summary>
    public class SceneCountManager : Singleton<SceneCountManager>
    {
        private readonly Dictionary<string, int> firstLoads = new Dictionary<string, int>();

        public override void InitInAwake()
        {
            SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        }

        private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Remember(scene);
        }

        private void Remember(Scene scene)
        {
            if (!firstLoads.ContainsKey(scene.name))
            {
                firstLoads[scene.name] = scene.handle;
            }
        }

        public bool IsFirstTimeLoadScene(string scene)
        {
            Scene active = SceneManager.GetActiveScene();
            if (active.name == scene)
            {
                // Recording the active scene here covers a scene that was loaded before the
                // sceneLoaded handler was attached.
                Remember(active);
            }
            return firstLoads.ContainsKey(scene) && firstLoads[scene] == active.handle;
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        }
    }
}
