/*
 * Shows one child background per load, hiding the rest and cycling through the children in order.
 * The static index outlives each instance, so each new Awake shows the child after the one shown
 * last time.
 */
using UnityEngine;

public class MenuBackgroundManager : MonoBehaviour
{
    private static int STATIC_SELECTED_BACKGROUND_INDEX;
    private static bool STATIC_HAS_SET_RANDOM_STARTING_INDEX;

    private void Awake()
    {
        setBackgroundFromRotation();
    }

    private void setBackgroundFromRotation()
    {
        // Hides every child first so that only the chosen one ends up active.
        foreach(Transform background in this.transform)
        {
            background.gameObject.SetActive(false);
        }

        //Set the starting background if first time
        if(!STATIC_HAS_SET_RANDOM_STARTING_INDEX)
        {
            STATIC_SELECTED_BACKGROUND_INDEX = 0;
            STATIC_HAS_SET_RANDOM_STARTING_INDEX = true;
            
        }
        
        //Activate the background
        this.transform.GetChild(STATIC_SELECTED_BACKGROUND_INDEX).gameObject.SetActive(true);
        
        //Move to next index
        STATIC_SELECTED_BACKGROUND_INDEX++;
        // Wraps around after the last child; with three children, successive loads show 0, 1, 2,
        // 0.
        if(STATIC_SELECTED_BACKGROUND_INDEX >= this.transform.childCount)
        {
            STATIC_SELECTED_BACKGROUND_INDEX = 0;
        }
    }
    private void setRandomBackground()
    {
        this.transform
        .GetChild(Random.Range(0, this.transform.childCount))
        .gameObject.SetActive(true);
    }
}
