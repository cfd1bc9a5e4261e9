/*
 * On start, moves this UI element to local position (390, 0, 0) when the Player on scriptSave has
 * leftHand set; otherwise it keeps its scene position.
 */
using UnityEngine;
using UnityEngine.UI;
using FacebookExtention;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;

public class LeftHandScript : MonoBehaviour
{
    Player player;
    RectTransform rt;

    void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        rt = GetComponent<RectTransform>();

        if (player.leftHand)
        {
            rt.localPosition = new Vector3(390, 0, 0);
        }   
    }
}
