/*
 * Holds the shared play flags and base scroll speed that other scripts look up.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour
{
    public bool gameOver = false;
    public bool gameStarted = false;
    public float scrollSpeed;
}
