/*
 * Swaps the assigned clip into the assigned AudioSource and plays it from the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedSound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;

    public void playClip()
    {
        audioSource.clip = audioClip;
        audioSource.Play();
    }
}
