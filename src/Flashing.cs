/*
 * Blinks a sprite by flipping its renderer's enabled flag every delay + 1 frames, so the blink
 * speed follows frame rate rather than time.
 */
using UnityEngine;

public class Flashing : MonoBehaviour
{
    public SpriteRenderer mySpriteRenderer;
    int counter;
    bool toggle;
    public int delay= 100;

    private void Update()
    {
        Flash(mySpriteRenderer);
    }

    void Flash(SpriteRenderer spriteRen)
    {
        // With delay 100, counter climbs from 0 to 100 over 101 frames before each flip.
        if (counter >= delay)
        {
            counter = 0;
            toggle = !toggle;
            if (toggle)
            {
                spriteRen.enabled = true;
            }
            else
            {
                spriteRen.enabled = false;
            }
        }
        else
        {
            counter += 1;
        }
    }
}
