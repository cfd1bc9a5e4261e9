/*
 * Plays one ambient clip at a time through a single AudioSource. Each public method swaps the clip
 * and calls Play, which replaces any running ambience. Calling the same method again restarts its
 * clip from the beginning.
 */
using UnityEngine;

public class AmbientSFX : MonoBehaviour
{
    public AudioSource ambientSfx;

    [Header("AmbientSounds")]
    public AudioClip ambientHome;
    public AudioClip swamp;
    public AudioClip cavern;
    public AudioClip deepOcean;
    public AudioClip beach;
    private void Awake()
    {
        // Replaces any inspector-assigned source with the AudioSource on this object, so one must
        // be attached here.
        ambientSfx = GetComponent<AudioSource>();
    }


    public void AmbientSoundMainMenu()
    {
        
        ambientSfx.clip = ambientHome;
        ambientSfx.Play();
    }

    public void AmbientScenarioSwamp()
    {
      
        ambientSfx.clip = swamp;
        ambientSfx.Play();
    }

    public void AmbientScenarioCavern()
    {
        
        ambientSfx.clip = cavern;
        ambientSfx.Play();
    }

    public void AmbientScenarioDeepOcean()
    {
       
        ambientSfx.clip = deepOcean;
        ambientSfx.Play();
    }

    public void AmbientScenarioBeach()
    {
        
        ambientSfx.clip = beach;
        ambientSfx.Play();
    }
}
