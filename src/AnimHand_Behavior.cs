using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Start and Update are both empty, so this component does nothing at runtime.
/// </summary>
public class AnimHand_Behavior : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
