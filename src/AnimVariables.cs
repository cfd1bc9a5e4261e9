/*
 * When changeState is called, clears the isAnimating flag and then deactivates this object.
 */
using UnityEngine;

public class AnimVariables : MonoBehaviour
{
    public bool isAnimating;

    public void changeState ()
    {
        isAnimating = false;
        gameObject.SetActive(false);
    }

}
