/*
 * Empty MonoBehaviour component; it declares no fields, methods or callbacks.
 */
using UnityEngine;

public class WeaponSettingsManager : MonoBehaviour
{

}
