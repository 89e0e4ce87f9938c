using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Spectating_UI : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;

    void Awake()
    {
        // Sorting order comes from shared settings so this canvas layers consistently against
        // other UIs.
        canvas.sortingOrder = FinalSettings.Canvas_Sorting_Order_SpectatingUI;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
