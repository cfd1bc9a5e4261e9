/*
 * When the game-over scene starts, plays the game-over sound and adds one to RewardShowCount on
 * the RandomADs component of "scriptSave".
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class gameOverPlayOnAwake : MonoBehaviour
{
    SoundEffects soundFX;
    RandomADs showRandomAd;
    // Start is called before the first frame update
    void Start()
    {
        soundFX = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
        soundFX.GameOverSoundEffect();

        showRandomAd = GameObject.Find("scriptSave").GetComponent<RandomADs>();
        showRandomAd.RewardShowCount = showRandomAd.RewardShowCount + 1;
    }
}
