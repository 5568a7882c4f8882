/*
 * Drives the player. The first Space or Fire1 press sets gameStarted and hides the Start prompt,
 * later presses jump, and any collision sets gameOver, plays LoseSound and shows the restart menu.
 * Trigger exits raise the score for Score-tagged objects and write it into the Score text.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private bool _GameOver = false;
    private bool _GameStarted = false;
    private int _score = 0;

    public float velocity;

    private GameObject _restartMenu;

    void Start() {
        // Find only sees active objects, so RestartMenu must start active; it is hidden here and
        // shown on collision.
        _restartMenu = GameObject.Find("RestartMenu");
        _restartMenu.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        _GameOver = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameOver;
        _GameStarted = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameStarted;
        if (!_GameOver && _GameStarted) {
            JumpEvents();
            // Gravity is on only during play; outside play, velocity and gravity are zeroed so the
            // player hangs in place.
            transform.GetComponent<Rigidbody2D>().gravityScale = 60;
        }
        else {
           transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
           transform.GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        

        if (!_GameStarted) {
            // _GameStarted was read before this check, so the press that starts the game does not
            // also jump.
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Fire1"))
            {
                GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameStarted = true;
                GameObject.Find("Start").GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    private void Jump() {
        // Clearing velocity first makes every jump the same height, whatever the fall speed.
        transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, velocity * 1000));
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
    }    

    private void JumpEvents() {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Fire1")) Jump();
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameOver = true;
        GameObject.Find("LoseSound").GetComponent<AudioSource>().PlayOneShot(GameObject.Find("LoseSound").GetComponent<AudioSource>().clip);
        _restartMenu.SetActive(true);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Score") {
            ++_score;
        }
        // The text is rewritten on every trigger exit, but the number changes only after a
        // Score-tagged one.
        GameObject.Find("Score").GetComponent<CustomCharText>().text = $"{_score}";
    }
}
