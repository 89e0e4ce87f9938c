/*
 * Declares an empty class with no declared fields or methods.
 */
using UnityEngine;

public class MapSaver{
}
