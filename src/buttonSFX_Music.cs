/*
 * Gives UI buttons one-line hooks into the shared SoundEffects and Music objects. Awake finds them
 * by the names "SoundEffects" and "musicGame", so both must exist by then. ButtonPlay is the only
 * hook that changes the music.
 */
using UnityEngine;

public class buttonSFX_Music : MonoBehaviour
{
    SoundEffects soundFX;
    Music soundtrack;


    private void Awake()
    {
        soundFX = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
        soundtrack = GameObject.Find("musicGame").GetComponent <Music>();
    }

    public void gameoverButtonsChangeScene()
    {
        soundFX.GameOverButtonSoundEffect();
    }

    public void ButtonBackOrClose()
    {
        soundFX.btBackMenu();
    }

    public void ButtonPlay()
    {
        soundtrack.MusicInGame();
    }

    public void ButtonPlankMenu()
    {
        soundFX.btMainMenuPlank();
    }

    public void ButtonCashStore()
    {
        soundFX.btCashStore();
    }

    public void ButtonStone()
    {
        soundFX.btStoreStone();
    }
}
