/*
 * Ends a level with a sound and the menu's EndAnim animation, holds numCores for the final bombs,
 * and reveals tutorial objects one at a time.
 */
using UnityEngine;

public class Level_Controller : MonoBehaviour
{

    public Animator menuAnimator;
    public AudioClip endLevelClip;

    [Header("Tutorial Elements")]
    public int tutorialElementCount = 2;
    private int tutorialIndex = 0;
    public GameObject[] tutorialArray;
    public int numCores = 1;

    
    public void CompletedLevel(){
        Debug.Log("Entered Completed level");
        AudioUtil.PlayOneOffAt(transform.position, endLevelClip);
        menuAnimator.SetBool("EndAnim", true);
    }
    

    public void TutorialChecker(){
        Debug.Log("Tutorial Checked Called");
        // The index is incremented before use, so the first call activates tutorialArray[1]; calls
        // past the end of the array do nothing.
        tutorialIndex ++;
        if(tutorialIndex < tutorialArray.Length){
            tutorialArray[tutorialIndex].SetActive(true);
        }

    }
    

}
