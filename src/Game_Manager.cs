/*
 * Keeps one Game_Manager across scene loads through a static instance, and lets LevelEndState
 * start a ten-second coroutine at most once per instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game_Manager : MonoBehaviour
{
    public static Game_Manager Instance;

    bool endState;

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

    public void LevelEndState()
    {
        if (!endState)
        {
            StartCoroutine(LevelEndRoutine());
            // Set after starting the routine so later calls do nothing; nothing here clears it
            // again.
            endState = true;
        }
    }

    IEnumerator LevelEndRoutine()
    {
        yield return new WaitForSeconds(10f);
        
    }



}
