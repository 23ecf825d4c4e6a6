/*
 * Handles a bomb that the laser hits. An ordinary bomb clears Destructable objects around it,
 * explodes and removes itself, while a final bomb spends one of the level's cores. The shared
 * calledOnce flag makes repeated hits do nothing. After either kind of explosion the laser is told
 * to Recast, except when the last core is spent: then the laser's colors fade out before
 * Level_Controller.CompletedLevel runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb_Behavior : MonoBehaviour
{
    public AudioClip explodeClip;
    public AudioClip deactivateClip;
    public GameObject blinker;
    public Level_Controller levelController;

    public bool movableBomb;
    /// <summary>
    /// Set at the start of each routine, before its first yield, so it is already true when Explode
    /// or FinalSequence returns and later laser hits start nothing.
    /// </summary>
    private bool calledOnce = false;
    public bool finalBomb = false;
    private LayerMask destructablesLayer;
    private GameObject laser;

    // Start is called before the first frame update
    void Start()
    {
        laser = GameObject.FindGameObjectWithTag("Laser");
        // Holds a layer index, which is compared directly with gameObject.layer.
        destructablesLayer = LayerMask.NameToLayer("Destructable");
    }

    public void Explode()
    {
        if(!calledOnce)
            StartCoroutine(ExplodeRoutine());
    }

    IEnumerator ExplodeRoutine()
    {
        calledOnce = true;
        Debug.Log("Entered Bomb Routine");
        blinker.SetActive(false);

        //When bomb blows, clear all destructable blockers
        var boxMins = new Vector2(transform.position.x - 1,  transform.position.y - 1);
        // A bomb at (4.5, 2.5) checks the box from (3.5, 1.5) to (5.5, 3.5).
        var boxMaxs = new Vector2(transform.position.x + 1,  transform.position.y + 1);
        Collider2D[] colliders = Physics2D.OverlapAreaAll (boxMins, boxMaxs);
        
        foreach(Collider2D currCollider in colliders){
            if(currCollider.gameObject.layer == destructablesLayer){
                Debug.Log(currCollider.gameObject.name);
                currCollider.GetComponent<Destructable_Behavior>().Destruct();
            }    
        }
        
        
        this.GetComponent<Animator>().SetBool("Explode", true);
        yield return new WaitForSeconds(.1f);
        AudioUtil.PlayOneOffAt(transform.position, explodeClip);
        // With a 1 s clip, Recast and Destroy happen 0.9 s after the routine starts.
        yield return new WaitForSeconds(explodeClip.length - .2f);
        laser.GetComponent<Light_Controller>().Recast();
        Destroy(this.gameObject);
    }

    public void FinalSequence(){
        Debug.Log("Num Power Cores : " + levelController.numCores);
        if(!calledOnce){
            // This is guarded by calledOnce, so each final bomb removes one core however many
            // frames the laser keeps hitting it.
            levelController.numCores--;
            StartCoroutine(FinalExplodeRoutine());
        }
        
    }

    private IEnumerator FinalExplodeRoutine(){
        calledOnce = true;
        Destroy(gameObject.transform.GetChild(2).gameObject);
        Debug.Log("Entered Final Bomb Routine");
        blinker.SetActive(false);

        this.GetComponent<Animator>().SetBool("Explode", true);
        yield return new WaitForSeconds(.4f);
        AudioUtil.PlayOneOffAt(transform.position, explodeClip);
        yield return new WaitForSeconds(explodeClip.length);
        GetComponentInChildren<SpriteRenderer>().enabled = false;
        
        
        if(levelController.numCores == 0){
            // The bomb is not destroyed in this branch; LaserDeactivate destroys it after the
            // fade.
            EndLevelSequence();
        }else{
            laser.GetComponent<Light_Controller>().Recast();
            Destroy(this.gameObject);
        }
    }

    void EndLevelSequence(){
        StartCoroutine(LaserDeactivate());
    }

    public IEnumerator LaserDeactivate(){
        AudioUtil.PlayOneOffAt(transform.position, deactivateClip);
        // With a 2 s clip this is 0.25, and each frame the lerp moves each alpha a quarter of the
        // way toward itself minus 0.25, a drop of 0.0625.
        float alphaDecrement = .5f/deactivateClip.length;

        Debug.Log(alphaDecrement);
        
       
        
        float elapsedTime = 0;
        while(elapsedTime < deactivateClip.length){
            var currStartColor = laser.GetComponent<LineRenderer>().startColor;
            currStartColor.a -= alphaDecrement;
            laser.GetComponent<LineRenderer>().startColor = Color.Lerp(laser.GetComponent<LineRenderer>().startColor, currStartColor, alphaDecrement);
            
            var currEndColor = laser.GetComponent<LineRenderer>().endColor;
            currEndColor.a -= alphaDecrement;
            laser.GetComponent<LineRenderer>().endColor = Color.Lerp(laser.GetComponent<LineRenderer>().endColor, currEndColor, alphaDecrement);

            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        
        levelController.CompletedLevel();
        Destroy(gameObject);
    }
}
