/*
 * Handles the steps after a death animation. Start finds the GameController and the Animator on
 * the first child of a Slime-tagged object carrying SlimeRotation or BossRotation. EndAnimation
 * starts the game-over sequence, StartAnim clears that Animator's checkMorte flag, and
 * ThrowObjects flings the objects held by the parent's second child.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeathAnimationEnd : MonoBehaviour
{
    [SerializeField] private List<GameObject> bodies = new List<GameObject>();
    private Animator slimeAnimator;
    private GameController gameController;

    void Start()
    {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();

        GameObject[] slimes = GameObject.FindGameObjectsWithTag("Slime");
        foreach (var slime in slimes)
        {
            if (slime.GetComponent<SlimeRotation>() != null || slime.GetComponent<BossRotation>() != null)
            {
                // The loop keeps the last match; with none, slimeAnimator stays null and StartAnim
                // throws.
                slimeAnimator = slime.transform.GetChild(0).GetComponent<Animator>();
            }
        }
    }

    public void EndAnimation()
    {
        gameController.StartGameOverSequence(true);
    }

    public void StartAnim() {
        slimeAnimator.SetBool ("checkMorte", false);
    }

    public void ThrowObjects()
    {
        // Objects are only collected here and detached in the next loop, because unparenting
        // inside this loop would shift the GetChild indices. Boomerang clones contribute their
        // first child, if they have one, and stop emitting particles.
        for (int i = 0; i < transform.parent.GetChild(1).childCount; i++)
        {
            if (transform.parent.GetChild(1).GetChild(i).name == "Boomerang(Clone)")
            {
                if (transform.parent.GetChild(1).GetChild(i).childCount > 0)
                {
                    bodies.Add(transform.parent.GetChild(1).GetChild(i).GetChild(0).gameObject);
                    transform.parent.GetChild(1).GetChild(i).GetComponent<ParticleSystem>().enableEmission = false;
                }
            }
            else
            {
                bodies.Add(transform.parent.GetChild(1).GetChild(i).gameObject);
            }
        }

        // Each object needs a Rigidbody2D. It is pushed at 3 units per second against its own up,
        // with gravity scale 10.
        for (int i = 0; i < bodies.Count; i++)
        {
            bodies[i].transform.parent = null;
            bodies[i].GetComponent<Rigidbody2D>().velocity = bodies[i].transform.up * -3;
            bodies[i].GetComponent<Rigidbody2D>().gravityScale = 10;
        }
    }
}
