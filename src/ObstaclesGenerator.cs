/*
 * Fills the object named Obstacles with 4 obstacles at scene start, each 180 units right of the
 * rightmost one (the first at 180), at a random height from -79 to 92.
 */
using UnityEngine;

public class ObstaclesGenerator : MonoBehaviour
{
    [SerializeField]
    public GameObject ObstacleObj;

    void Start() {
        // The loop ends only if this object is Obstacles, since clones are parented there.
        while (transform.childCount < 4) {
            float xPos = 0;
            for (int i = 0; i < GameObject.Find("Obstacles").transform.childCount; i++)
            {
                xPos = Mathf.Max(xPos, GameObject.Find("Obstacles").transform.GetChild(i).transform.position.x);    
            }
            Instantiate(ObstacleObj, new Vector3(xPos + 180, Random.Range(-79, 93), 0), transform.rotation, GameObject.Find("Obstacles").transform);
        }
    }
}
