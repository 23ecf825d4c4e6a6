using UnityEngine;

public static class AudioUtil
{
    /// <summary>
    /// Plays the clip once from a new object at the position; the object is removed when the clip
    /// has played.
    /// </summary>
    public static void PlayOneOffAt(Vector3 position, AudioClip clip)
    {
        GameObject oneOff = new GameObject("OneOffAudio");
        oneOff.transform.position = position;
        AudioSource source = oneOff.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        Object.Destroy(oneOff, clip.length);
    }
}
