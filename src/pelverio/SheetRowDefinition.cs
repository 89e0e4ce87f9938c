/*
 * Serializable row pairing a fixture ID and its damaged state with X and Y flip flags.
 */
using System;

namespace pelverio
{
    [Serializable]
    public class SheetRowDefinition
    {
        public ENUM_ShipBlockID shipBlockID;
        public ENUM_ShipFixture_DamagedState damagedState;
        public bool flipX;
        public bool flipY;
    }
}
