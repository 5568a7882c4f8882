/*
 * Scrolls a cloud left at the shared scroll speed divided by speedDivider while play is running,
 * and stops it otherwise. When the cloud leaves the trigger named ObstaclesDestroyer, a new cloud
 * with a random sprite from Sprites/Clouds is spawned past the rightmost sibling in the same
 * parent, and this one is destroyed, so the row keeps the same count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CloudMover : MonoBehaviour
{
    private bool _GameOver = false;
    private bool _GameStarted = false;

    [SerializeField]
    public GameObject CloudObj;

    private float _scrollSpeed;

    public float speedDivider;

    void Start() {
        // A larger divider gives a slower layer; e.g. scrollSpeed 100 with a divider of 4 moves
        // the cloud at 25 units per second.
        _scrollSpeed = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().scrollSpeed / speedDivider;
    }

    // Update is called once per frame
    void Update()
    {
        _GameOver = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameOver;
        _GameStarted = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameStarted;
        if (!_GameOver && _GameStarted) {
           transform.GetComponent<Rigidbody2D>().velocity = new Vector2(-_scrollSpeed, 0); 
        }
        else {
           transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject.name == "ObstaclesDestroyer") {
            float xPos = 0;
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                xPos = Mathf.Max(xPos, transform.parent.GetChild(i).transform.position.x);    
            }
            // The sprite is set on CloudObj before cloning, so the new cloud carries the chosen
            // sprite.
            CloudObj.GetComponent<SpriteRenderer>().sprite = new List<Sprite>(Resources.LoadAll<Sprite>("Sprites/Clouds/"))[Random.Range(0, Resources.LoadAll<Sprite>("Sprites/Clouds/").Length)];
            // Int Random.Range excludes its maximum, so the gap is 60 to 119 units; a y of 100 or
            // more marks an upper cloud, which gets y 100 to 180 in steps of 20, while lower ones
            // get -20 to 60.
            Instantiate(CloudObj, new Vector3(xPos + Random.Range(60, 120), transform.position.y >= 100 ? Random.Range(5, 10)*20 : Random.Range(-1, 4)*20, 0), transform.rotation, transform.parent);
            Destroy(gameObject);
        }
    }
}
