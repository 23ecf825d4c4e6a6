/*
 * Waits waitTime seconds after Start, then loads build index sceneIndexToLoad through
 * Scene_Manager with its fade and music handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public float waitTime;
    public int sceneIndexToLoad;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadAfterWait());
    }

    public IEnumerator LoadAfterWait()
    {
        yield return new WaitForSeconds(waitTime);
        Scene_Manager.Instance.LoadSceneAsyncByIndex(sceneIndexToLoad);
    }


    public void SceneChange()
    {
        // Loads by name directly, skipping Scene_Manager's fade and music changes.
        SceneManager.LoadScene("Physx_Zoo");
    }
}
