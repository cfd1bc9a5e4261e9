/*
 * Switches one music AudioSource between three tracks. Each call replaces the clip and restarts
 * playback, which is why mainMenuPlayOnAwake checks the current clip first.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public AudioSource music;

    [Header("Music")]
    public AudioClip storeMusic;
    public AudioClip inGameMusic;
    public AudioClip mainMenuMusic;

    private void Awake()
    {
        music = GetComponent<AudioSource>();
    }

    public void MusicStore()
    {
        music.clip = storeMusic;
        music.Play();
    }
    public void MusicInGame()
    {
        
        music.clip = inGameMusic;
        music.Play();
    }

    public void MusicMainMenu()
    {
        
        music.clip = mainMenuMusic;
        music.Play();
    }
}
