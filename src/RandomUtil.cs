/*
 * Picks a random list element. An empty list throws when it is indexed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomUtil
{
    public static T GetARandomFromList<T>(List<T> elements)
    {
        int randomIndex = Random.Range(0, elements.Count);

        return elements[randomIndex];
    }
}
