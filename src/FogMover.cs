/*
 * Scrolls the fog by shifting its material's texture offset by scrollSpeed per second while play
 * is running; the offset freezes when the game is over or hasn't started.
 */
using UnityEngine;

public class FogMover : MonoBehaviour
{
    private bool _GameOver = false;
    private bool _GameStarted = false;

    [SerializeField]
    public float scrollSpeed = 0.5f;

    // Update is called once per frame
    void Update()
    {
        _GameOver = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameOver;
        _GameStarted = GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameStarted;
        if (!_GameOver && _GameStarted) {
            GetComponent<MeshRenderer>().material.mainTextureOffset += new Vector2(Time.deltaTime * scrollSpeed, 0);
        }
    }
}
