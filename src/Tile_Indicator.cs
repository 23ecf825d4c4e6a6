/*
 * Marks a tile as free or occupied each frame by testing its own position for any 2D collider,
 * setting dontPlace and swapping sprite and tint to match.
 */
using UnityEngine;

public class Tile_Indicator : MonoBehaviour
{
    public bool dontPlace;
    public Sprite safeSprite;
    public Sprite badSprite;

    SpriteRenderer spriteRenderer;
    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        
        Collider2D colliderBlocker = Physics2D.OverlapPoint(transform.position);
        if(colliderBlocker != null)
        {
            dontPlace = true;
            spriteRenderer.sprite = badSprite;
            // Occupied tiles get a red tint; free tiles reset to white, which shows the sprite's
            // own colours.
            spriteRenderer.color = new Color32(255,  83 , 83, 255);
        }
        else
        {
            dontPlace = false;
            spriteRenderer.sprite = safeSprite;
            spriteRenderer.color = new Color32(255, 255, 255, 255);
        }
    }
}
