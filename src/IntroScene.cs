/*
 * Steps an intro button through a sprite sequence, one sprite per click, and after the last one
 * loads build index 4 through Scene_Manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroScene : MonoBehaviour
{
    public Sprite[] animSprites;
    [SerializeField]
    private int spriteIndex;
    public Image introSceneButton;

    private void Start()
    {
    }
    private void Update()
    {
    }


    public void OnAnimButtonClick()
    {
        // Incremented before use, so the button is expected to start on animSprites[0].
        spriteIndex++;

        if (spriteIndex < animSprites.Length)
        {
            introSceneButton.sprite = animSprites[spriteIndex];
        }
        else
        {
            Scene_Manager.Instance.LoadSceneAsyncByIndex(4);
        }
    }

}
