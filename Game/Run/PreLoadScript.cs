/*
 * On Start, destroys every object tagged "PreLoad" that exists at that moment.
 */
using UnityEngine;

public class PreLoadScript : MonoBehaviour
{
    public PreLoadScript()
    {
    }

    public virtual void Start()
    {
        ReleasePreLoad();
    }

    public virtual void ReleasePreLoad()
    {
        GameObject[] g = GameObject.FindGameObjectsWithTag("PreLoad");
        foreach (GameObject go in g)
        {
            Destroy(go);
        }
    }
}
