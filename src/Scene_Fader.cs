/*
 * Keeps a single Scene_Fader that survives scene loads and fades a black Image by stepping its
 * alpha once per frame, for about one second per call. Awake starts a fade-in at once, so the
 * screen begins black and clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene_Fader : MonoBehaviour
{
    /// <summary>
    /// Set by the first Scene_Fader to wake; later copies destroy their own GameObject.
    /// </summary>
    public static Scene_Fader Instance;
    public Image img;
  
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
        DontDestroyOnLoad(this.gameObject);
        StartFade(true);
    }

    public void StartFade(bool fadeIn)
    {
        StartCoroutine(FadeImage(fadeIn));
    }

    IEnumerator FadeImage(bool fadeIn)
    {
        if (fadeIn)
        {

            // Alpha falls from 1 by each frame's deltaTime, so at 60 fps it clears in about 60
            // frames.
            for(float i = 1.0f; i >= 0; i -= Time.deltaTime)
            {
                img.color = new Color(0, 0, 0, i);

                yield return null;
            }
            
        }
        else
        {
            
            // Opposite of the fade-in: alpha rises from 0 toward 1.
            for(float i = 0.0f; i <= 1; i += Time.deltaTime)
            {
                img.color = new Color(0, 0, 0, i);
                yield return null;
            }
        }
    }
}
