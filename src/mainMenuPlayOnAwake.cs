/*
 * Sets up main-menu audio on start and adds one to RewardShowCount on the RandomADs component of
 * "scriptSave".
 */
using UnityEngine;

public class mainMenuPlayOnAwake : MonoBehaviour
{
    Music soundtrack;
    AmbientSFX ambientSFX;
    RandomADs showRandomAd;
    // Start is called before the first frame update
    void Start()
    {
        ambientSFX = GameObject.Find("AmbientSounds").GetComponent<AmbientSFX>();
        ambientSFX.AmbientSoundMainMenu();

        soundtrack = GameObject.Find("musicGame").GetComponent<Music>();

        // Compared by clip name, so returning to the menu keeps the menu track running instead of
        // restarting it.
        if(soundtrack.music.clip.name != "Soundtrack_MainMenu")
        {
            soundtrack.MusicMainMenu();
        }
        // The ambience is started a second time here, which restarts it from the beginning.
        ambientSFX = GameObject.Find("AmbientSounds").GetComponent<AmbientSFX>();
        ambientSFX.AmbientSoundMainMenu();

        showRandomAd = GameObject.Find("scriptSave").GetComponent<RandomADs>();
        showRandomAd.RewardShowCount = showRandomAd.RewardShowCount + 1;
    }
   
}
