using UnityEngine;

public class Tutorial_Controller : MonoBehaviour
{
    public Tutorial_Component tutorialComponent;
    public Reflective_Object mirror;
    public Level_Controller levelController;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //So basically we do a comparison that if the mirror's first snap is to a particular orientation, 
        //don't check anymore
        if(mirror.orientation == 1){
            levelController.TutorialChecker();
            Destroy(GetComponent<Tutorial_Controller>());
            gameObject.SetActive(false);
        }


    }

}
