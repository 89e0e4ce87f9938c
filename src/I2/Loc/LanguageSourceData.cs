/*
 * Declares spreadsheet update modes, translation flags and language data flags; eLanguageDataFlags
 * uses 1, 2 and 4, one bit each.
 */
using UnityEngine;


namespace I2.Loc
{
	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms }
	public enum TranslationFlag : byte { Normal=1, AutoTranslated=2 };
	public enum eLanguageDataFlags { DISABLED=1, KEEP_LOADED=2, NOT_LOADED=4 }
}
