/*
 * Removes its GameObject when the player clicks or taps it, via OnMouseDown.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public void OnMouseDown(){
        
        Debug.Log("TAPTAP");
        Destroy(gameObject);
    }
}
