/*
 * Holds a public level number on its object and defines no behaviour.
 */
using UnityEngine;

public class WorldMenuLevelScript : MonoBehaviour
{
    public int level;
}
