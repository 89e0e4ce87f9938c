/*
 * Writes the color to the renderer's shared material, changing every object that uses it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    public class UI_ColorAssigner_Renderer : UI_ColorReference_ColorAssigner
    { 
        protected override void AssignColor(Color color)
        {
            GetComponent<Renderer>().sharedMaterial.color = color;
        }
    }
}
