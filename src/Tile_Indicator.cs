using UnityEngine;

/// <summary>
/// Placement hint that marks its tile unusable whenever any 2D collider covers its centre, checked
/// every frame.
/// </summary>
public class Tile_Indicator : MonoBehaviour
{
    public bool dontPlace;
    public Sprite safeSprite;
    public Sprite badSprite;

    SpriteRenderer thisObject;
    private void Start()
    {
        thisObject = GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        
        // Any collider counts, including one on this object itself, if it has one.
        Collider2D colliderBlocker = Physics2D.OverlapPoint(transform.position);
        if(colliderBlocker != null)
        {
            dontPlace = true;
            thisObject.sprite = badSprite;
            thisObject.color = new Color32(255,  83 , 83, 255);
        }
        else
        {
            dontPlace = false;
            thisObject.sprite = safeSprite;
            thisObject.color = new Color32(255, 255, 255, 255);
        }
    }
}
