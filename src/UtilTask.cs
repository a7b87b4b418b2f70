/*
 * Runs an action after a delay in scaled seconds, using a coroutine hosted on the given
 * MonoBehaviour. The action is lost if that host is destroyed or deactivated first.
 */
using System;
using System.Collections;
using UnityEngine;

public static class UtilTask
{
    public static void Schedule(MonoBehaviour mon, Action action, float delay)
    {
        mon.StartCoroutine(DelayRoutine(action, delay));
    }

    static IEnumerator DelayRoutine(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
