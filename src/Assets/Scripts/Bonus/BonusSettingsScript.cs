using UnityEngine;

public class BonusSettingsScript : MonoBehaviour
{
    // Number of levels of each bonus (length of the arrays below)
    public static int maxLevel = 10;

    public enum bonus
    {
        fly,
        tnt,
        nitro
    }

    // One value per bonus level (index 0 = level 1)
    public float[] durationFly;
    public float[] durationTNT;
    public float[] durationNitro;

    public float[] speedFly;
    public float[] speedTNT;
    public float[] speedNitro;

    // Found on each call: the bonus scripts ask from their own Awake
    private int CurrLevel(bonus currBonus)
    {
        GameSettingsScript settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

        if (currBonus == bonus.fly)
            return settings.MyLevelSeagull;
        if (currBonus == bonus.tnt)
            return settings.MyLevelTNT;
        return settings.MyLevelNitro;
    }

    public float GetCurrDuration(bonus currBonus)
    {
        int index = CurrLevel(currBonus) - 1;

        if (currBonus == bonus.fly)
            return durationFly[index];
        if (currBonus == bonus.tnt)
            return durationTNT[index];
        return durationNitro[index];
    }

    public float GetCurrSpeed(bonus currBonus)
    {
        int index = CurrLevel(currBonus) - 1;

        if (currBonus == bonus.fly)
            return speedFly[index];
        if (currBonus == bonus.tnt)
            return speedTNT[index];
        return speedNitro[index];
    }
}
