using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Exclaim_Anim : MonoBehaviour
{
    
    public bool exclaim = false;
    public GameObject exclaimPrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Setting exclaim to true shows one exclamation; the routine clears the flag so it fires
        // only once.
        if(exclaim == true){
            StartCoroutine(ExclaimRoutine());
        }
        
    }

    IEnumerator ExclaimRoutine(){
        exclaim = false;
        // Spawns a quarter unit up and to the right of the object, removed after 0.5 seconds.
        var positionToSpawn = transform.position + new Vector3(.25f,.25f,0);
        var exclamation = Instantiate(exclaimPrefab, positionToSpawn, Quaternion.identity);
        
        yield return new WaitForSeconds(.5f);
        Destroy(exclamation);

    }
}
