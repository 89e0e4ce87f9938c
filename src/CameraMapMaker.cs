/*
 * Empty MonoBehaviour component; it declares no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class CameraMapMaker : MonoBehaviour
{
}
