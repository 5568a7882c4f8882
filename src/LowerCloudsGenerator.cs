/*
 * Fills the object named LowerClouds with 12 clouds at scene start. Each gets a random cloud
 * sprite and is placed 60 to 179 units right of the rightmost existing cloud, at a height of -20
 * to 60 in steps of 20.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LowerCloudsGenerator : MonoBehaviour
{
    [SerializeField]
    public GameObject CloudObj;

    void Start() {
        // The loop ends only if this object is LowerClouds itself, since clones are parented
        // there.
        while (transform.childCount < 12) {
            float xPos = -60;
            for (int i = 0; i < GameObject.Find("LowerClouds").transform.childCount; i++)
            {
                xPos = Mathf.Max(xPos, GameObject.Find("LowerClouds").transform.GetChild(i).transform.position.x);    
            }
            CloudObj.GetComponent<SpriteRenderer>().sprite = new List<Sprite>(Resources.LoadAll<Sprite>("Sprites/Clouds/"))[Random.Range(0, Resources.LoadAll<Sprite>("Sprites/Clouds/").Length)];
            Instantiate(CloudObj, new Vector3(xPos + Random.Range(60, 180), Random.Range(-1, 4)*20, 0), transform.rotation, GameObject.Find("LowerClouds").transform);
        }
    }
}
