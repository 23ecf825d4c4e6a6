/*
 * Keeps one Scene_Manager across scene loads and wraps scene changes with a Scene_Fader fade and
 * background-music setup on Constant_Music.BGM. LoadSceneAsyncByIndex runs a coroutine that starts
 * the fade, loads the build index asynchronously, waits frame by frame until done, picks music by
 * index, then fades back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Manager : MonoBehaviour
{
    public static Scene_Manager Instance;

    public AudioClip lumenMainClip;
    public AudioClip creditsClip;


    GameObject audioBG;
    // Start is called before the first frame update
    void Start()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void LoadSceneAsyncByIndex(int index)
    {
        StartCoroutine(LoadSceneAsync(index));   
    }

    IEnumerator LoadSceneAsync(int index)
    {
        Debug.Log("Loading scene");
        Scene_Fader.Instance.StartFade(false);

        AsyncOperation op = SceneManager.LoadSceneAsync(index);

        while (!op.isDone)
        {
            yield return null;
        }

        // Indices 0 and 1 leave the music alone. Index 2 plays lumenMainClip at full volume, 11
        // restarts creditsClip at full volume, and any other index from 3 up plays lumenMainClip
        // at 0.4 volume, starting it only if nothing is playing.
        if (index >= 2)
        {
            if (index == 2)
            {
                Constant_Music.BGM.GetComponent<AudioSource>().clip = lumenMainClip;
                Constant_Music.BGM.GetComponent<AudioSource>().volume = 1f;
                if (!Constant_Music.BGM.GetComponent<AudioSource>().isPlaying)
                {
                    Constant_Music.BGM.GetComponent<AudioSource>().Play();

                }
            }
            else
            {
                // Set before the credits check, so index 11 overrides it with 1.
                Constant_Music.BGM.GetComponent<AudioSource>().volume = 0.4f;
                if (index == 11)
                {
                    Constant_Music.BGM.GetComponent<AudioSource>().clip = creditsClip;
                    Constant_Music.BGM.GetComponent<AudioSource>().volume = 1f;
                    Constant_Music.BGM.GetComponent<AudioSource>().Play();
                }
                else
                {
                    Constant_Music.BGM.GetComponent<AudioSource>().clip = lumenMainClip;
                    if (!Constant_Music.BGM.GetComponent<AudioSource>().isPlaying)
                    {
                        Constant_Music.BGM.GetComponent<AudioSource>().Play();

                    }
                }

            }
        }
        Scene_Fader.Instance.StartFade(true);
    
    }

    /// <summary>
    /// Synchronous variant: both fade calls run in the same frame, and SceneManager.LoadScene
    /// finishes its load on the next frame.
    /// </summary>
    public void LoadSceneByIndex(int index)
    {
        Scene_Fader.Instance.StartFade(false);

            SceneManager.LoadScene(index);

        Scene_Fader.Instance.StartFade(true);
    }
}
