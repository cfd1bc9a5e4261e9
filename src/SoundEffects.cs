/*
 * Plays game sounds through the one AudioSource on this object, each public method assigning a
 * clip and calling Play. Because the source is shared, starting any sound stops whichever one was
 * playing. Throw and enemy-hit sounds pick one of several clips at random.
 */
using UnityEngine;


public class SoundEffects : MonoBehaviour {

    /// <summary>
    /// Reassigned in Awake from this object's own AudioSource, so a value set in the inspector is
    /// replaced.
    /// </summary>
    public AudioSource sfx; // ALL PLAYER SFX, TURNED ON AND OFF ON INSPECTOR

    // ********************** SFX ********************** //
    [Header("SFX")]
    public AudioClip throwSFX01;
    public AudioClip throwSFX02;
    public AudioClip throwSFX03;
    public AudioClip showFlag;

    public AudioClip btCheckOptions;

    public AudioClip EnemyDie;
    public AudioClip hitEnemy01;
    public AudioClip hitEnemy02;
    public AudioClip hitEnemy03;
    public AudioClip hitEnemy04;
    public AudioClip hitEnemy05;

    public AudioClip boomerangHitBoom;
    public AudioClip crystalHit;

    public AudioClip GameOverSFX;
    public AudioClip GameOverButtonSFX;

    public AudioClip btTripleCrystal;
    public AudioClip btWaterOfLife;
    public AudioClip btRandomWeaponItem;
    public AudioClip btback;
    public AudioClip btPlank;
    public AudioClip btCash;

    public AudioClip waveSFX;

    public AudioClip bt_StoneStore;

	public AudioClip show_Boss;

    /// <summary>
    /// Kept as fields but only read inside the method that sets them.
    /// </summary>
    private int randomThrowSFX;
    private int randomHitEnemySFX;

    /// <summary>
    /// Awake comes before Start for objects loaded together, so scripts such as the options screen
    /// can call CheckButton from their own Start.
    /// </summary>
    void Awake () {
        sfx = GetComponent<AudioSource>();
	}

    public void ThrowBoomerangSound () {
        // Integer Random.Range excludes its upper bound, giving 0, 1 or 2, so each of the three
        // clips has a one-in-three chance.
        randomThrowSFX = Random.Range(0, 3);
        if (randomThrowSFX == 0) {
            sfx.clip = throwSFX01;
            sfx.Play();
        } else if (randomThrowSFX == 1) {
            sfx.clip = throwSFX02;
            sfx.Play();
        } else if (randomThrowSFX == 2) {
            sfx.clip = throwSFX03;
            sfx.Play();
        }
    }

    public void ShowingFlagSound () {
        sfx.clip = showFlag;
        sfx.Play();
    }

    /// <summary>
    /// Used as the click sound by every button handler in OptionsScript.
    /// </summary>
    public void CheckButton () {
        sfx.clip = btCheckOptions;
        sfx.Play();
    }

    public void EnemyDiying () {
        sfx.clip = EnemyDie;
        sfx.Play();
    }

    public void EnemyHitSoundEffect () {
        // Gives 0 through 4, one value for each of the five hit clips; adding a clip needs both a
        // wider range and a new branch.
        randomHitEnemySFX = Random.Range(0, 5);
        if (randomHitEnemySFX == 0) {
            sfx.clip = hitEnemy01;
            sfx.Play();
        } else if (randomHitEnemySFX == 1) {
            sfx.clip = hitEnemy02;
            sfx.Play();
        } else if (randomHitEnemySFX == 2) {
            sfx.clip = hitEnemy03;
            sfx.Play();
        } else if (randomHitEnemySFX == 3) {
            sfx.clip = hitEnemy04;
            sfx.Play();
        } else if (randomHitEnemySFX == 4) {
            sfx.clip = hitEnemy05;
            sfx.Play();
        }
    }

    public void WaveSound () {
        sfx.clip = waveSFX;
        sfx.Play();
    }

    public void BoomerangHitAnotherBoomerang () {
        sfx.clip = boomerangHitBoom;
        sfx.Play();
    }

    public void BoomerangHitCrystal () {
        sfx.clip = crystalHit;
        sfx.Play();
    }

    public void GameOverSoundEffect () {
        sfx.clip = GameOverSFX;
        sfx.Play();
    }

    public void GameOverButtonSoundEffect () {
        sfx.clip = GameOverButtonSFX;
        sfx.Play();
    }

    /// <summary>
    /// Accessory button sounds; like the rest, they interrupt any sound still playing.
    /// </summary>
    public void btAccessorieWaterOfLife () {
        sfx.clip = btWaterOfLife;
        sfx.Play();
    }

    public void btAccessorieTripleCrystals () {
        sfx.clip = btTripleCrystal;
        sfx.Play();
    }


    public void btAccessorieRandomWeapom () {
        sfx.clip = btRandomWeaponItem;
        sfx.Play();
    }

    public void btBackMenu () {
        sfx.clip = btback;
        sfx.Play();
    }

    public void btMainMenuPlank () {
        sfx.clip = btPlank;
        sfx.Play();
    }

    public void btCashStore()
    {
        sfx.clip = btCash;
        sfx.Play();
    }

    public void btStoreStone()
    {
        sfx.clip = bt_StoneStore;
        sfx.Play();
    }
	
	/// <summary>
	/// Boss-appearance sound, played on the same shared source.
	/// </summary>
	public void sfxShowBoss()
    {
        sfx.clip = show_Boss;
        sfx.Play();
    }

}
