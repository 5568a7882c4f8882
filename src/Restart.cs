/*
 * Clicking this object's collider reloads the current scene and clears gameOver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{

    private void OnMouseDown() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // LoadScene completes in the next frame, so this Find still reaches the current
        // GlobalVars; gameStarted keeps its value.
        GameObject.Find("GlobalVars").GetComponent<GlobalVars>().gameOver = false;
    }
}
