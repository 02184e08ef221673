/*
 * Caches one WaitForSeconds per duration, so repeated waits of the same length reuse one object.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Yielder
{
    private static Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds wait;
        // Keys compare as exact floats, so nearly equal durations get separate entries.
        if (!waits.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            waits[seconds] = wait;
        }
        return wait;
    }
}
