/*
 * Holds per-level int arrays, set in the Inspector, for levels 1 to 16, and hands them out by
 * level number through GetTimer. Awake makes the first instance persist across scene loads and
 * destroys any later copy, so only one instance survives.
 */
using UnityEngine;

public class MedalReferenceScript : MonoBehaviour {
    /// <summary>
    /// Static flag shared across scenes; once it is set, every new instance destroys itself in
    /// Awake.
    /// </summary>
    private static bool exist = false;
    
    public int[] level_1;
    public int[] level_2;
    public int[] level_3;
    public int[] level_4;

    public int[] level_5;
    public int[] level_6;
    public int[] level_7;
    public int[] level_8;

    public int[] level_9;
    public int[] level_10;
    public int[] level_11;
    public int[] level_12;

    public int[] level_13;
    public int[] level_14;
    public int[] level_15;
    public int[] level_16;

    void Awake()
    {
        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

    }
    /// <summary>
    /// Maps levels 1 through 16 to their arrays. Any other number, including 0 or negatives,
    /// returns null, so callers must check the result.
    /// </summary>
    public int[] GetTimer(int level)
    {
        if (level == 1) return level_1;
		if (level == 2) return level_2;
		if (level == 3) return level_3;
		if (level == 4) return level_4;

        if (level == 5) return level_5;
        if (level == 6) return level_6;
        if (level == 7) return level_7;
        if (level == 8) return level_8;

        if (level == 9) return level_9;
        if (level == 10) return level_10;
        if (level == 11) return level_11;
        if (level == 12) return level_12;

        if (level == 13) return level_13;
        if (level == 14) return level_14;
        if (level == 15) return level_15;
        if (level == 16) return level_16;


        return null;


    }
}
