using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    //this is attached to a graphic object, eg. a text object
    public class UI_ColorAssigner_Graphic : UI_ColorReference_ColorAssigner
    { 
        /// <summary>
        /// Requires a Graphic on this same object; fetched on each call.
        /// </summary>
        protected override void AssignColor(Color color)
        {
            GetComponent<Graphic>().color = color;
        }
    }
}
