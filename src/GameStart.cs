/*
 * When the animator leaves the state this is attached to, GameScene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        SceneManager.LoadScene("GameScene");
    }
}
