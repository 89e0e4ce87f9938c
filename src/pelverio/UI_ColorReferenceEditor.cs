/*
 * Declares an empty class that holds no fields or methods.
 */
using UnityEngine; 

namespace pelverio
{
    public class UI_ColorReferenceEditor
    {
    }
}
