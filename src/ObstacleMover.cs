/*
 * Moves an obstacle left at the full scroll speed and, once the score reaches 50, bounces it
 * vertically between y -79 and 93 at a speed that grows with the score. When it leaves the
 * ObstaclesDestroyer trigger, a replacement is placed 180 units past the rightmost obstacle under
 * Obstacles, and this one is destroyed.
 */
using System.Linq;
using UnityEngine;

public class ObstacleMover : MonoBehaviour
{
    private bool _GameOver = false;
    private bool _GameStarted = false;
    private float _scrollSpeed;
    private float _vertSpeed;
    private float _score;

    [SerializeField]
    public GameObject ObstacleObj;

    private bool _DownToUp;

    void Start() {
        _scrollSpeed = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().scrollSpeed;
        // Rounding a value from 0 to 1 picks the starting direction, up or down, with roughly even
        // chance.
        _DownToUp = Mathf.RoundToInt(Random.value) == 1;
    }

    // Update is called once per frame
    void Update()
    {
        _GameOver = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameOver;
        _GameStarted = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameStarted;
        if (!_GameOver && _GameStarted) {
            _score = float.Parse(GameObject.Find("Score").GetComponent<CustomCharText>().text);
            // Below 50 the vertical speed stays at its default of 0; e.g. a score of 70 gives 20
            // units per second, and above 180 the speed is held at 180/3.5.
            if (_score >= 50 && _score <= 180) {
                _vertSpeed = _score/3.5f;
            }
            else if (_score > 180) {
                _vertSpeed = 51.42857f;
            }
            // The direction flips at the bounds, so an obstacle keeps to the band, apart from up
            // to one frame's overshoot.
            if (transform.position.y <= -79) {
                _DownToUp = true;
            }
            if (transform.position.y >= 93) {
                _DownToUp = false;
            }
            if (_DownToUp) {
                transform.GetComponent<Rigidbody2D>().velocity = new Vector2(-_scrollSpeed, _vertSpeed);
            }
            else {
                transform.GetComponent<Rigidbody2D>().velocity = new Vector2(-_scrollSpeed, -_vertSpeed);
            }
            
        }
        else {
           transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "ObstaclesDestroyer") {
            float xPos = 0;
            for (int i = 0; i < GameObject.Find("Obstacles").transform.childCount; i++)
            {
                xPos = Mathf.Max(xPos, GameObject.Find("Obstacles").transform.GetChild(i).transform.position.x);    
            }
            // Random.Range(-79, 93) gives an integer y from -79 to 92.
            Instantiate(ObstacleObj, new Vector3(xPos + 180, Random.Range(-79, 93), 0), transform.rotation, GameObject.Find("Obstacles").transform);
            Destroy(gameObject);
        }
    }
}
