using System.Collections.Generic;
using UnityEngine;

public static class CustomUtilities
{
    /// <summary>
    /// Every object under parent with the tag, at any depth; inactive ones and what they hold only
    /// when includeInactive is true.
    /// </summary>
    public static GameObject[] FindGameObjectsInChilderenWithTag(GameObject parent, string tag, bool includeInactive)
    {
        List<GameObject> found = new List<GameObject>();
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            if (!includeInactive && !child.activeSelf)
                continue;
            if (child.CompareTag(tag))
                found.Add(child);
            found.AddRange(FindGameObjectsInChilderenWithTag(child, tag, includeInactive));
        }
        return found.ToArray();
    }
}
