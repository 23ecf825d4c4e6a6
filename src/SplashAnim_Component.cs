using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashAnim_Component : MonoBehaviour
{
    public float animTime = 2.0f;
    public int NextSceneIndex = 1;
 

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SplashAnimRoutine());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// After animTime seconds (2 by default), loads the scene at NextSceneIndex through
    /// Scene_Manager.
    /// </summary>
    public IEnumerator SplashAnimRoutine()
    {
        yield return new WaitForSeconds(animTime);
        Scene_Manager.Instance.LoadSceneAsyncByIndex(NextSceneIndex);
    }
}
