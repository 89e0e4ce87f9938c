/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Options_Controls_TemporarySettings : MonoBehaviour
{
}
