using UnityEngine;

public class Destructable_Behavior : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called by bomb blasts for every collider on the Destructable layer in range.
    /// </summary>
    public void Destruct(){
        Debug.Log("Poof Destroyed!");
        Destroy(gameObject);
    }
}
