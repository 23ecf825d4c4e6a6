using UnityEngine;
using UnityEngine.SceneManagement;

//this script is a DontDestoryOnLoad class, it will always idle until instructed
public class Constant_Music : MonoBehaviour
{
    public static Constant_Music BGM;
    public AudioSource audioSource;

    void Start()
    {
        
        // The first instance becomes the shared BGM; later copies destroy themselves so the music
        // never doubles up.
        if (BGM == null)
        {
            BGM = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Runs for duplicates too, but they are already queued for destruction, so only BGM
        // survives scene loads.
        DontDestroyOnLoad(gameObject);
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {

    }

}
