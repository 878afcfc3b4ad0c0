/*
 * Holds a static exist flag plus space and newline separator strings.
 */
using UnityEngine;

public class GameCenterScript : MonoBehaviour {
    static bool exist = false;

    string[] posString;

    string space = " ";
    string jumpLine = "\n";
}
