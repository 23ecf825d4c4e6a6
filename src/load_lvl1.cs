/*
 * Loads build index 2 through Scene_Manager, with its fade and music handling.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Load_Lvl1 : MonoBehaviour
{
    public void SceneChange()
    {
        Scene_Manager.Instance.LoadSceneAsyncByIndex(2);
    }
}
