/*
 * Removes its own GameObject, at the end of the frame, when DestroyEvent is called.
 */
using UnityEngine;

public class DestroyThisEventAnim : MonoBehaviour
{
    public void DestroyEvent()
    {
        Destroy(gameObject);
    }
}
