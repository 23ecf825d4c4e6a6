using UnityEngine;

public class Tutorial_Blinker : MonoBehaviour
{
    
    Vector3 initialPos;

    
    // Start is called before the first frame update
    void Start()
    {
        initialPos = transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        // Removes this object on the first frame its position differs from its start.
        if(initialPos != transform.position)
        {
            Destroy(gameObject);
        }

    }
}
