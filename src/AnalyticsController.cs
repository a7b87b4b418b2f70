/*
 * Keeps a list of remote key strings set in the inspector; Start only waits two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AnalyticsController : MonoBehaviour
{
    public List<string> RemoteKeys;

    void Awake()
    {
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
    }
}
