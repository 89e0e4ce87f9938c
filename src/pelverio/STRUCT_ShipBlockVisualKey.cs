/*
 * Lookup key for a ship block visual: a block ID paired with a damaged state. Two keys are equal
 * when both fields match, and the == and != operators and the object overload all route through
 * the typed Equals.
 */
using System;

namespace pelverio
{
    public readonly struct STRUCT_ShipBlockVisualKey : IEquatable<STRUCT_ShipBlockVisualKey>
    {
        public readonly ENUM_ShipBlockID ShipBlockID;
        public readonly ENUM_ShipFixture_DamagedState DamagedState;

        public STRUCT_ShipBlockVisualKey(ENUM_ShipBlockID shipBlockID, ENUM_ShipFixture_DamagedState damagedState)
        {
            ShipBlockID = shipBlockID;
            DamagedState = damagedState;
        }

        public bool Equals(STRUCT_ShipBlockVisualKey other)
        {
            return ShipBlockID == other.ShipBlockID && DamagedState == other.DamagedState;
        }

        public override bool Equals(object obj)
        {
            return obj is STRUCT_ShipBlockVisualKey && Equals((STRUCT_ShipBlockVisualKey)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (short)ShipBlockID;
                // Multiplies the block ID by 397 and then XORs in the state. For example, ID 3 and
                // state 1 give 1191 XOR 1, which is 1190. unchecked lets large IDs wrap instead of
                // throwing.
                hashCode = (hashCode * 397) ^ (byte)DamagedState;
                return hashCode;
            }
        }

        public static bool operator ==(STRUCT_ShipBlockVisualKey left, STRUCT_ShipBlockVisualKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(STRUCT_ShipBlockVisualKey left, STRUCT_ShipBlockVisualKey right)
        {
            return !left.Equals(right);
        }



        public override string ToString()
        {
            return ShipBlockID.ToString() + " | " + DamagedState.ToString();
        }
    }
}
