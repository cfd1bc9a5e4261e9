/*
 * On a button click, calls Vibration.Vibrate(55) only when vibrateTurn on the OptionsInfo object
 * is false; that object is looked up once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeVibrate : MonoBehaviour
{
    OptionsInfo optionsInfo;

    private void Awake()
    {
        optionsInfo = GameObject.Find("OptionsInfo").GetComponent<OptionsInfo>();
    }

    public void ButtonClickVibrate()
    {
        if(!optionsInfo.vibrateTurn)
            Vibration.Vibrate(55);
    }
}
