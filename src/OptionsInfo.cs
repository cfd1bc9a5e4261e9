/*
 * Holds the music, SFX and vibrate flags and, at Start, hands itself to Player before calling
 * Player.SetOptions, so Player already has this reference when its options are applied.
 */
using UnityEngine;

public class OptionsInfo : MonoBehaviour {

    public bool musicTurn;
    public bool sfxTurn;
    public bool vibrateTurn;

    public AudioSource music;
    public AudioSource audioSourceSFX;
    GameObject vibrateOn;

    Player player;


    void Start () {
        vibrateOn = GameObject.Find("onVibrate");

        player = GameObject.Find ("scriptSave").GetComponent<Player>();
        player.opt = this;
        player.SetOptions();

    }

    /// <summary>
    /// Flags are inverted: true silences its source at volume 0 and false plays it at 1; vibrate is
    /// only stored.
    /// </summary>
    public void SetValues (bool m, bool s, bool v) {
        musicTurn = m;
        if (m == false)
        {
            music.volume = 1;
        }
        else
        {
			music.volume = 0;
		}

        sfxTurn = s;
        if (s == false)
        {
            audioSourceSFX.volume = 1;
        } else {
            audioSourceSFX.volume = 0;
        }

        vibrateTurn = v;
    }
}
