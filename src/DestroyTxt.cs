/*
 * Copies the static destroyTrue flag onto the tap-to-throw text every frame: true hides it, false
 * shows it.
 */
using Newtonsoft.Json;
using UnityEngine;

public class DestroyTxt : MonoBehaviour
{
    public GameObject txtTapToThrow;
    public static bool destroyTrue = true;
    // Update is called once per frame
    void Update()
    {
        if(destroyTrue == true)
        {
            txtTapToThrow.SetActive(false);
        }
        else
        {
            txtTapToThrow.SetActive(true);
        }
    }
}
