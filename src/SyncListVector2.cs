/*
 * Concrete Mirror SyncList type for synchronizing a list of Vector2 values.
 */
using Mirror;
using System;
using UnityEngine;

[Serializable]
public class SyncListVector2 : SyncList<Vector2> { }
