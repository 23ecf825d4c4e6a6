/*
 * Watches one object each frame until it lands in the grid cell that holds tutorialEndPosition. At
 * that point it destroys the listed objects, tells levelController to run its tutorial check, and
 * removes itself so the check fires just once.
 */
using UnityEngine;

public class Tutorial_Component : MonoBehaviour
{
    Animator animator;

    public GameObject tutorialObject;
    
    public Vector3 tutorialEndPosition;
    public Level_Controller levelController;

    public GameObject[] toDestroyObjects;

    public GridLayout grid;

    Vector3Int tutEndInt;
    

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();

        if(tutorialObject == null)
        {
            // With nothing assigned, the object this component sits on is the one tracked.
            tutorialObject = gameObject;
        }

        // Computed only once, so moving tutorialEndPosition after Start has no effect.
        tutEndInt = grid.WorldToCell(tutorialEndPosition);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3Int tutObjectInt = grid.WorldToCell(tutorialObject.transform.position);

        // Only x and y are compared, so any difference in the z cell is ignored.
        if(tutEndInt.x == tutObjectInt.x && tutEndInt.y == tutObjectInt.y)
        {
            // destroy associated objects
            // Activate next step in levelController
            
            for(int i = 0; i < toDestroyObjects.Length; i++)
            {
                Destroy(toDestroyObjects[i]);
            }
            levelController.TutorialChecker();
            // Removing the component stops its Update from running, so TutorialChecker is called
            // once.
            Destroy(GetComponent<Tutorial_Component>());
        }

        

    }
}
