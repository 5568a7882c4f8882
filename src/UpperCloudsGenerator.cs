/*
 * Fills the object named UpperClouds with 12 clouds at scene start. Each gets a random cloud
 * sprite and is placed 60 to 179 units right of the rightmost one, at a height of 100 to 180 in
 * steps of 20.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UpperCloudsGenerator : MonoBehaviour
{
    [SerializeField]
    public GameObject CloudObj;

    void Start() {
        // The loop ends only if this object is UpperClouds, since clones are parented there.
        while (transform.childCount < 12) {
            float xPos = -180;
            for (int i = 0; i < GameObject.Find("UpperClouds").transform.childCount; i++)
            {
                xPos = Mathf.Max(xPos, GameObject.Find("UpperClouds").transform.GetChild(i).transform.position.x);    
            }
            CloudObj.GetComponent<SpriteRenderer>().sprite = new List<Sprite>(Resources.LoadAll<Sprite>("Sprites/Clouds/"))[Random.Range(0, Resources.LoadAll<Sprite>("Sprites/Clouds/").Length)];
            Instantiate(CloudObj, new Vector3(xPos + Random.Range(60, 180), Random.Range(5, 10)*20, 0), transform.rotation, GameObject.Find("UpperClouds").transform);
        }
    }
}
