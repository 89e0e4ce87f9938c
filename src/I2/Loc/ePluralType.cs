/*
 * Plural categories a localized term can take, from Zero through Plural.
 */
using UnityEngine;
using I2.Loc.SimpleJSON;

namespace I2.Loc
{
	public enum ePluralType { Zero, One, Two, Few, Many, Plural }
}
