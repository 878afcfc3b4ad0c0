/*
 * Defines an empty component that adds nothing to its object.
 */
using UnityEngine;

public class PanelLifeMenuScript : MonoBehaviour
{
}
