/*
 * Keeps the first object with a given tag alive across scene loads and destroys later duplicates.
 */
using UnityEngine;

public class KeepAcrossScenes : MonoBehaviour
{
    void Awake()
    {
        // The search includes this object, so more than one hit means an earlier copy exists.
        GameObject[] gosWithSameTag = GameObject.FindGameObjectsWithTag(transform.tag);
        if (gosWithSameTag.Length > 1)
            Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }
}
