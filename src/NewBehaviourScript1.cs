using UnityEngine;

/// <summary>
/// Empty behaviour with no fields or logic; attaching it to an object does nothing.
/// </summary>
public class NewBehaviourScript1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
