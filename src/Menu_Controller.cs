/*
 * Backs the in-level menu buttons. Each load method hands a build index to
 * Scene_Manager.Instance.LoadSceneAsyncByIndex, and OpenFeedbackURL opens feedbackURL through
 * Application.OpenURL. Restart and return to main menu go through a confirmation panel whose
 * Confirm and Decline buttons are wired up each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu_Controller : MonoBehaviour
{
    
    public int lastSceneIndex;
    public int currSceneIndex;
    public int levelSelectSceneIndex;
    public int nextLevelIndex;

    public string feedbackURL;

    public GameObject confirmPanel;
    public Text confirmMessage;
    public Button buttonConfirm;
    public Button buttonDecline;

    public void RestrartSequence()
    {
        Scene_Manager.Instance.LoadSceneAsyncByIndex(currSceneIndex);
    }

    public void LoadMainMenu(){
        Debug.Log("Loading main menu");
        Scene_Manager.Instance.LoadSceneAsyncByIndex(levelSelectSceneIndex);
    }

    public void LoadNextLevel(){
        // A nextLevelIndex of -1 sends the player back to the level select scene instead.
        if(nextLevelIndex != -1){
            Scene_Manager.Instance.LoadSceneAsyncByIndex(nextLevelIndex);
        }else{
            Scene_Manager.Instance.LoadSceneAsyncByIndex(levelSelectSceneIndex);
        }

    }

    public void LoadPreviousLevel(){
        if(lastSceneIndex != 2)
            Scene_Manager.Instance.LoadSceneAsyncByIndex(lastSceneIndex);
    }

    public void OpenFeedbackURL()
    {
        Application.OpenURL(feedbackURL);
    }

    public void OpenConfirmPanel(int confirmAction)
    {
        // confirmAction arrives as an int, so it is matched against ConfirmAction values cast to
        // int; any other value leaves the panel closed.
        switch (confirmAction)
        {
            case (int)ConfirmAction.CONFIRM_ACTION_RESTART:
                confirmMessage.text = "Are you sure you want to restart this level?";
                confirmPanel.SetActive(true);
                buttonConfirm.onClick.AddListener(RestrartSequence);
                buttonDecline.onClick.AddListener(Decline);

                break;
            case (int)ConfirmAction.CONFIRM_ACTION_MAINMENU:
                confirmMessage.text = "Are you sure you want to return to main menu?";
                confirmPanel.SetActive(true);
                buttonConfirm.onClick.AddListener(LoadMainMenu);
                buttonDecline.onClick.AddListener(Decline);
                
                break;
        }
    }

    public void Decline()
    {
        confirmPanel.SetActive(false);
        //Need this to remove excess functions added to the button
        buttonConfirm.onClick.RemoveAllListeners();
        buttonDecline.onClick.RemoveAllListeners();
    }


}
