/*
 * Counts scaled frame time from scene start and, once it passes delayBeforeLoading seconds (10 by
 * default), loads the scene named by LevelSelectScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMovie : MonoBehaviour
{
    [SerializeField]
    private string LevelSelectScene;

    private float timeElapsed = 0f;
    [SerializeField]
    private float delayBeforeLoading = 10f;

    private void Update()
    {
        timeElapsed = timeElapsed + Time.deltaTime;
        if(timeElapsed > delayBeforeLoading)
        {
            SceneManager.LoadScene(LevelSelectScene);
        }
    }
}
