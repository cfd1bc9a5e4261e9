/*
 * Plays the openingBlackPanel animation on start, and DestroyBlackPanel removes the whole object.
 */
using UnityEngine;

public class DestroyPanel : MonoBehaviour
{
    void Start()
    {
        GetComponent<Animator>().Play("openingBlackPanel");
    }
    public void DestroyBlackPanel()
    {
        Destroy(gameObject);
    }
}
