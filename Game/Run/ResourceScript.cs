/*
 * Loads assets from Resources by name. The GameObject variant instantiates a clone and returns
 * null, with a log line, when nothing is found; the cast also yields null for non-GameObject
 * assets.
 */
using System;
using UnityEngine;

public class ResourceScript : MonoBehaviour
{
    public ResourceScript()
    {
    }

    public virtual object LoadResource(String resourceName)
    {
        return Resources.Load(resourceName);
    }

    public virtual GameObject LoadResourceAsGameObject(String resourceName)
    {
        UnityEngine.Object obj = Resources.Load(resourceName);
        if (obj == null)
        {
            Debug.Log("file=" + resourceName + "isn't exist");
            return null;
        }
        GameObject targetObj = Instantiate(obj) as GameObject;
        return targetObj;
    }
}
