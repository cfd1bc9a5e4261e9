/*
 * Drives the options screen: at Start it loads the sound, vibrate and left-hand flags from Player,
 * sets the matching indicator objects and audio volumes, and plays the click sound. Each button
 * flips one flag, writes it to this script, Player and (except left hand) OptionsInfo, updates the
 * indicator and volume, plays the click and saves Player. FixedUpdate keeps either the login
 * button or the logged-in buttons visible to match the shared PlayFab login flag.
 */
using UnityEngine;
using System;

public class OptionsScript : MonoBehaviour {

    RandomADs showRandomAd;

    [Header ("Music")]
    public GameObject musicOn;
    public bool musicTurn;
	 [Header ("SFX")]
    public GameObject sfxOn;
    public bool sfxTurn;
	[Header ("Vibrate")]
    public GameObject vibrateOn;
    public bool vibrateTurn;
	[Header ("LeftHAnd")]
    public GameObject handOn;
    public bool handTurn;

    [Header ("Facebook")]
    public bool facebookLogged;
    public GameObject facebookLogIn;
    public GameObject facebookButtons;

    //Music, Sfx and Vibrate
	AudioSource music;
	SoundEffects soundFX;
	AudioSource audioSourceSFX;
    AudioSource audioSourceSFXAmbient;
	Player player;
    OptionsInfo optionsInfo;

	void Start () {
        // Frees unreferenced assets and forces a garbage collection each time the options screen
        // loads.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // Objects are found by name, so each must exist in the scene or GetComponent is called on
        // null here.
        music = GameObject.Find("musicGame").GetComponent<AudioSource>();
        soundFX = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
        audioSourceSFX = GameObject.Find("SoundEffects").GetComponent<AudioSource>();
        audioSourceSFXAmbient = GameObject.Find("AmbientSounds").GetComponent<AudioSource>();
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        optionsInfo = GameObject.Find("OptionsInfo").GetComponent<OptionsInfo>();

        musicTurn = player.music;
        sfxTurn = player.soundFX;
        vibrateTurn = player.vibrate;
        handTurn = player.leftHand;

        showRandomAd = GameObject.Find("scriptSave").GetComponent<RandomADs>();
        // Counts every opening of the options screen on the RandomADs component.
        showRandomAd.RewardShowCount++;

        facebookLogged = FacebookAndPlayFabInfo.isLoggedOnPlayFab;
        
        // A false flag means on: the indicator is shown and volume is 1; true hides it and mutes.
        if(musicTurn == false){
			musicOn.SetActive (true);
			music.volume = 1;
		} else{
			musicOn.SetActive (false);
			music.volume = 0;
		}

        if (sfxTurn == false)
        {
            sfxOn.SetActive(true);
            audioSourceSFX.volume = 1;
            audioSourceSFXAmbient.volume = 1;
        } else {
            sfxOn.SetActive(false);
            audioSourceSFX.volume = 0;
            audioSourceSFXAmbient.volume = 0;
        }

        // Vibrate uses the same inverted meaning, but the left-hand indicator below follows its
        // flag directly.
        vibrateOn.SetActive(!vibrateTurn);

        handOn.SetActive(handTurn);


		soundFX.CheckButton();

    }

    /// <summary>
    /// Polled every physics step so the buttons follow login changes made elsewhere without this
    /// script being told.
    /// </summary>
    private void FixedUpdate()
    {
        if (FacebookAndPlayFabInfo.isLoggedOnPlayFab == true)
        {
            facebookLogIn.SetActive(false);
            facebookButtons.SetActive(true);
        } else {
            facebookButtons.SetActive(false);
            facebookLogIn.SetActive(true);
        }
    }

    //MENU BUTTONS
    public void MusicButton()
    {
        // The local, OptionsInfo and Player copies are all updated so they stay equal before
        // SavePlayer runs.
        if (musicTurn == true)
        {
            musicTurn = false;
            optionsInfo.musicTurn = false;
            player.music = false; 
            musicOn.SetActive(true);
            music.volume = 1;
        } else {
            musicTurn = true;
            optionsInfo.musicTurn = true;
            player.music = true; 
            musicOn.SetActive(false);
            music.volume = 0;
        }
        soundFX.CheckButton();
        player.SavePlayer();
    }

	public void SfxButton(){
		if (sfxTurn == true) {
			sfxTurn = false;
			optionsInfo.sfxTurn = false;
			player.soundFX = false; 
			sfxOn.SetActive (true);
			audioSourceSFX.volume = 1;
            // Ambient sounds share the SFX setting and are muted or restored together with it.
            audioSourceSFXAmbient.volume = 1;
        } else {
			sfxTurn = true;
            optionsInfo.sfxTurn = true;
            player.soundFX = true; 
			sfxOn.SetActive (false);
			audioSourceSFX.volume = 0;
            audioSourceSFXAmbient.volume = 0;
        }
		soundFX.CheckButton();
        player.SavePlayer();
    }

	public void VibrateButton(){
		if (vibrateTurn == true) {
			vibrateTurn = false;
            optionsInfo.vibrateTurn  = false;
            player.vibrate = false; 
            vibrateOn.SetActive (true);
		} else {
			vibrateTurn = true;
            optionsInfo.vibrateTurn = true;
            player.vibrate = true; 
            vibrateOn.SetActive (false);
		}
		soundFX.CheckButton();
        player.SavePlayer();
    }

	public void LeftHand(){
		// OptionsInfo has no left-hand flag, so only this script and Player change here.
		if (handTurn == false) {
			handTurn = true;
            player.leftHand = true;
			handOn.SetActive (true);
		} else if(handTurn == true){
			handTurn = false;
            player.leftHand = false;
            handOn.SetActive (false);
		}
		soundFX.CheckButton();
        player.SavePlayer();
    }

    



}
