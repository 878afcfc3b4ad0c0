/*
 * Selecting a skin unselects all other cards, unlocks the skin if it is still locked and its card
 * allows buying, then selects it only once it is unlocked.
 */
using UnityEngine;

public class PanelSkinsScript : MonoBehaviour
{
	public CardSkinsScript[] allCards;
	private SkinsSettingsScript skinsSettings;

	void Awake()
	{
		skinsSettings = GameObject.Find("SkinsSettings").GetComponent<SkinsSettingsScript>();
	}

	public void SelectSkin(SkinsSettingsScript.Skins skin)
	{
		for (int i = 0; i < allCards.Length; i++)
		{
			if (allCards[i].skins != skin)
			{
				allCards[i].UnselectSkins();
			}
			else if (!skinsSettings.UnlockedSkins(skin) && allCards[i].canBuy)
			{
				skinsSettings.UnlockThisSkins(skin);
			}
		}

		if (skinsSettings.UnlockedSkins(skin))
		{
			skinsSettings.SelectSkin(skin);
		}
	}
}
