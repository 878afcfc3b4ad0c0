// Stand-in for the ad network behind AdsManagerScript (found as "AdsManager" in a level): not rebuilt.
// Compiled into the game's assembly, as Unity compiles plug-in scripts under Assets/. An interstitial takes
// the app to the background and back; a rewarded video is always ready and always watched to the end.
using UnityEngine;

public class AdsManagerScript : MonoBehaviour
{
    PanelPauseScript pausePanel;

    public void DefinePausePanel(PanelPauseScript panel)
    {
        pausePanel = panel;
    }

    public void RemovePause()
    {
        pausePanel = null;
    }

    public void ShowAd()
    {
        if (pausePanel)
            pausePanel.canPause = false;
        Host.Log("[ads] interstitial");
        Host.ApplicationPause(true);
        Host.ApplicationPause(false);
    }

    public bool IsRewardedReady()
    {
        return true;
    }

    public void ShowBoost(PanelBoostScript panelBoost)
    {
        Host.Log("[ads] rewarded video");
        panelBoost.RewardBoost();
    }
}
