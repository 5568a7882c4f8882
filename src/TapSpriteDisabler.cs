/*
 * Hides this sprite at start if the game has already been started.
 */
using UnityEngine;

public class TapSpriteDisabler : MonoBehaviour
{
    void Start() {
        if (GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameStarted) {
            GetComponent<SpriteRenderer>().enabled = false;
        }
    } 
}
