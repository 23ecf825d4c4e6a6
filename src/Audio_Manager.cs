using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
 
 
[RequireComponent(typeof(AudioSource))]
public class Audio_Manager: MonoBehaviour
{
    public static Audio_Manager Instance;
 
    AudioSource src;
 
    public AudioClip[] Sounds;
  
 
 
    public float GameVolume = 1f;
 
 
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        // Runs even for the duplicate being destroyed, which is harmless because Destroy takes
        // effect at end of frame.
        DontDestroyOnLoad(this);
    }
 
    void Start () {
        src = GetComponent<AudioSource>();
 
    }
 
    public void PlaySoundByIndex(int index)
    {
        // Negative indexes pass this check and throw.
        if (index < Sounds.Length)
        {
            // The source is shared, so an earlier sound's wait must not stop this one.
            StopAllCoroutines();
            StartCoroutine(PlaySound(Sounds[index], GameVolume));
        }
    }
 
    IEnumerator PlaySound(AudioClip aud, float volume)
    {
        src.clip = aud;
        // Uses GameVolume, not the volume argument.
        src.volume = GameVolume;
        src.Play();
 
        // Stops after the clip length; a newer call cancels this wait.
        yield return new WaitForSeconds(src.clip.length);
        src.Stop();
    }
 
    public void SetGameVolume(float vol)
    {
        GameVolume = vol;
    }

    public void MuteSource()
    {
        src.volume = 0;
    }
}
