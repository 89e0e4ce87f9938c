/*
 * Serializable row pairing a fixture ID with X and Y flip flags.
 */
using System;

namespace pelverio
{
    [Serializable]
    public class SheetRowBaseDefinition
    {
        public ENUM_ShipBlockID shipBlockID;
        public bool flipX;
        public bool flipY;
    }
}
