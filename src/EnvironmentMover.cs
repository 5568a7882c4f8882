/*
 * Moves a scenery piece left at the shared scroll speed divided by speedDivider (half, by default)
 * while play is running, and holds it still otherwise. On leaving the ObstaclesDestroyer trigger,
 * it spawns a replacement from ObstacleObj at a random x and at its own height under the same
 * parent, then destroys itself.
 */
using UnityEngine;

public class EnvironmentMover : MonoBehaviour
{
    [SerializeField]
    public GameObject ObstacleObj;

    private bool _GameOver = false;
    private bool _GameStarted = false;

    private float _scrollSpeed;

    public float speedDivider = 2;

    // Start is called before the first frame update
    void Start() {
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
            // The x is 160 to 199, since int Random.Range excludes its maximum.
            Instantiate(ObstacleObj, new Vector3(Random.Range(160, 200), transform.position.y, 0), transform.rotation, transform.parent);
            Destroy(gameObject);
        }
    }
}
