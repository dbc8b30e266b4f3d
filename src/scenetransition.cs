/*
 * Plays a scene-change animation by firing the Animator's "Start" trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour
{
    public Animator transition;

    public void startTransition()
    {
        transition.SetTrigger("Start");
    }
}
