/*
 * Applies the given color to the Image component on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    public class UI_ColorAssigner_Image : UI_ColorReference_ColorAssigner
    { 
        protected override void AssignColor(Color color)
        {
            GetComponent<Image>().color = color;
        }
    }
}
