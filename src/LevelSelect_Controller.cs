using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Script to control the Level Select Scene before player goes into game scene
//Loads level scenes when player clicks button
public class LevelSelect_Controller : MonoBehaviour {
    
    public GameObject messageText;
    private GameObject audioBG;

    void Start()
    {
        //if audio is playing, keep playing. Else, find the audio by name and play.
        if(audioBG != null)
        {
            audioBG.GetComponent<AudioSource>().Play();
        }
        else
        {
            // Requires an object named BackgroundMusic to exist; otherwise the next line throws.
            audioBG = GameObject.Find("BackgroundMusic");
            if (!audioBG.GetComponent<AudioSource>().isPlaying)
                audioBG.GetComponent<AudioSource>().Play();
        }


        //Setting the volume back to normal for softer transition
        audioBG.GetComponent<AudioSource>().volume = 1;
        
    }
    /// <summary>
    /// An index of -1 marks a locked level, which only shows the message and loads nothing.
    /// </summary>
    public void OnClickLoadLevel(int index)
    {   
        //If player tries to select on a level that is not completed, display message
        if(index == -1){
            StartCoroutine(MessageRoutine());
        }
        //else load the selected level
        else{
            // Lowers the music before the scene change; the level select Start sets it back to 1.
            Constant_Music.BGM.audioSource.volume = .4f;
            Scene_Manager.Instance.LoadSceneAsyncByIndex(index);
        }
        
    }

    //display message of condition failure for 2 seconds
    public IEnumerator MessageRoutine(){
        messageText.SetActive(true);
        yield return new WaitForSeconds(2f);
        messageText.SetActive(false);
    }

}
