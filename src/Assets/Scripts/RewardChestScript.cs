/*
 * Runs the chest-opening sequence at the end of a level and the buttons that leave it. Each
 * PopUpRewards call reveals one card. The first call starts LateAnim, which sets the card count
 * from PanelEndScript.medalRef, opens the chest and reveals card one. Later calls go straight to
 * NextReward, which draws gold, then SecondCard, then LastCard, and writes each card to the
 * OneRewardScript display and to its RecapRewardScript slot. The call after the last card shows
 * the recap, plays the end animation and schedules an ad. In challenge mode the chest is skipped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RewardChestScript : MonoBehaviour
{
    public Animator animPanelEnd;
    public OneRewardScript rewardScript;
    public Image chestImg;

    public GameObject buttonMenu;
    public Text nbrRewardText;

    public RecapRewardScript[] recapReward;
    public Text recatText;

    public GameObject loadingPanel;

    public PanelPauseScript panelPause;

    public enum loot
    {
        gold, emerald, life,
        fly, tnt, nitro,
        shield, sleep, speed,
        skin_normal, skin_rare, skin_epic
    }

    private LevelDataScript levelData;

    private bool onlyOnce;
    /// <summary>
    /// Cards still to reveal. LateAnim sets it and NextReward counts it down: 0 means the next call
    /// shows the recap, and -1 means the sequence is over.
    /// </summary>
    private int nbrReward = 1;
    private bool canJumpChest;

    /// <summary>
    /// Index of the next card. It picks the draw (0 gold, 1 SecondCard, 2 LastCard) and is also the
    /// recap slot that the draw writes to.
    /// </summary>
    private int pos;
    /// <summary>
    /// Copy of the starting card count, kept because nbrReward has reached 0 by the time LateRecap
    /// needs to know how many slots to show.
    /// </summary>
    private int savNbrReward;

    private bool canCallEnd;

    private bool buttonMenuOnce;
    private bool buttonReplayOnce;

    /// <summary>
    /// Remembered so that LastCard can avoid repeating the second card's loot.
    /// </summary>
    private loot secondLoot;

    private RectTransform[] recapPos;

    private GameSettingsScript settings;
    private AdsManagerScript adsManager;
    private SoundsScript soundsManager;

    private PanelEndScript panelEnd;


    void Awake()
    {
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        // recapReward must hold at least three slots. Their RectTransforms are cached so that
        // LateAnim can reposition them for one or two cards.
        recapPos = new RectTransform[3];
        recapPos[0] = recapReward[0].GetComponent<RectTransform>();
        recapPos[1] = recapReward[1].GetComponent<RectTransform>();
        recapPos[2] = recapReward[2].GetComponent<RectTransform>();
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();
        soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsScript>();
        panelEnd = GetComponent<PanelEndScript>();
    }

    void Start()
    {
        // In challenge mode the challenge end panel fades in after 0.5 s instead of the chest, and
        // PopUpRewards ignores calls.
        if (settings.challenge)
            Invoke("LateChallenge", 0.5f);
    }

    void LateChallenge()
    {
        animPanelEnd.CrossFade("PanelEndChallenge", 0.3f);
    }

    public void PopUpRewards()
    {
        if (settings.challenge)
            return;

       // The first call runs the opening sequence, which itself reveals card one; every later call
       // reveals the next card.
       if (!onlyOnce)
            StartCoroutine("LateAnim");
        else
            NextReward();
    }

    /// <summary>
    /// Shows the slots filled in this sequence one after another, 0.3 s apart. A savNbrReward of 2
    /// shows slots 0 and 1, and any value other than 2 or 3 shows only slot 0.
    /// </summary>
    IEnumerator LateRecap()
    {
        if (savNbrReward == 3)
        {
            recapReward[0].Show();
            yield return new WaitForSeconds(0.3f);
            recapReward[1].Show();
            yield return new WaitForSeconds(0.3f);
            recapReward[2].Show();
        }
        else if (savNbrReward == 2)
        {
            recapReward[0].Show();
            yield return new WaitForSeconds(0.3f);
            recapReward[1].Show();
        }
        else
        {
            recapReward[0].Show();
        }
    }

    void AllowEnd()
    {
        canCallEnd = true;
    }

    IEnumerator ShowLevel(int value)
    {
        // Both preference stores are flushed before the scene change, so the values written to
        // them so far persist when this scene unloads.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        PlayerPrefs.Save();

        loadingPanel.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        // -1 reloads the current level by name, built from LevelDataScript.idlevel. Any other
        // value is a build index, and MenuButton passes 0.
        if (value == -1)
        {
            SceneManager.LoadScene("level_" + LevelDataScript.idlevel);
        }
        else
        {
            SceneManager.LoadScene(value);
        }
    }

    public void MenuButton()
    {
        // Both buttons share buttonMenuOnce, so once either one starts a load, further presses of
        // either do nothing.
        if (buttonMenuOnce)
            return;

        // In challenge mode an ad is requested here, except during the tutorial.
        if (settings.challenge && !panelEnd.tuto)
        {
            adsManager.ShowAd();
        }

        if (!buttonMenuOnce)
            StartCoroutine("ShowLevel", 0);

        buttonMenuOnce = true;
        buttonReplayOnce = true;
    }

    public void RepeatLevel()
    {
        if (buttonMenuOnce)
            return;

        if (!buttonMenuOnce)
            StartCoroutine("ShowLevel", -1);

        buttonMenuOnce = true;
        buttonReplayOnce = true;
    }

    private void NextReward()
    {
        // nbrReward drops to -1 once the recap has been shown, so later presses are ignored.
        if (nbrReward <= -1)
            return;

        soundsManager.PLayButton(9);

        // After the last card: set the recap title, hide the single-card display, show the recap
        // slots, allow the end 1 s later and, outside the tutorial, show an ad 1.5 s later.
        if (nbrReward == 0) 
        {
            recatText.text = (LanguageScript.get_string(49) + " :").ToUpper();
            // Moving to -1 here keeps the recap from being shown twice.
            nbrReward--;
            StartCoroutine("LateRecap");
            animPanelEnd.Play("LastAnimPanelEnd", 0, 0);
            rewardScript.HideReward();
            Invoke("AllowEnd", 1f);

            if(!panelEnd.tuto)
                Invoke("LateAds", 1.5f);

            return;
        }

        if (canJumpChest)
        {
            animPanelEnd.Play("chestJumpReward", 0, 0);
        }
        int value = Random.Range(0, 9);
        nbrReward--;
        nbrRewardText.text = "" + nbrReward;
        int chance = 0;
        soundsManager.PLayButton(7);

        // Example with medalRef 2. nbrReward starts at 2. The first call draws gold (pos 0, count
        // 1). The second calls SecondCard (pos 1, count 0). The third call sees 0 and shows the
        // recap with two slots.
        if (pos == 0)
        {
            RandomGold();
        }
        else if (pos == 1)
        {
            SecondCard();
        }
        else if (pos == 2)
        {
            LastCard();
        }

        // Incremented after the draw, because the draw methods write into recapReward[pos].
        pos++;
    }

    void LateAds()
    {
        adsManager.ShowAd();
    }

    /// <summary>
    /// Gold amount depends on the level. Integer Random.Range excludes the upper bound, so levels 1
    /// to 4 give 5 to 24, and levels above 16 keep the default of 10 to 49.
    /// </summary>
    void RandomGold()
    {
        int value = UnityEngine.Random.Range(10, 50);

        if (levelData.level <= 4)
        {
            value = UnityEngine.Random.Range(5, 25);
        }
        else if (levelData.level <= 8)
        {
            value = UnityEngine.Random.Range(10, 30);
        }
        else if (levelData.level <= 12)
        {
            value = UnityEngine.Random.Range(15, 35);
        }
        else if (levelData.level <= 16)
        {
            value = UnityEngine.Random.Range(20, 40);
        }


        rewardScript.ShowElement(OneRewardScript.loot.gold, value);
        recapReward[pos].PreparElement(RecapRewardScript.loot.gold, value);

        soundsManager.PLayButton(13);
    }

    /// <summary>
    /// Bonus amount grows with the level; with the upper bound excluded, levels 5 to 8 give 2 to 11
    /// and levels 9 to 12 give 11 to 36.
    /// </summary>
    int ValueBonusWorld()
    {
        if (levelData.level <= 4)
        {
            return UnityEngine.Random.Range(1, 2);
        }
        else if (levelData.level <= 8)
        {
            return UnityEngine.Random.Range(2, 12);
        }
        else if (levelData.level <= 12)
        {
            return UnityEngine.Random.Range(11, 37);
        }
        else
        {
            return UnityEngine.Random.Range(36, 51);
        }
    }

    /// <summary>
    /// Offset added to the threshold of 900 out of 1000 in SecondCard and LastCard. Low levels
    /// widen the skin share, and high levels shift draws toward power-ups.
    /// </summary>
    int BonusLootWorld()
    {
        if (levelData.level <= 4)
        {
            return 50;
        }
        else if (levelData.level <= 8)
        {
            return 0;
        }
        else if (levelData.level <= 12)
        {
            return -50;
        }
        else
        {
            return -100;
        }
    }

    void SecondCard()
    {
        // Roll out of 1000. Below 100 gives an emerald (10%), up to 900 plus the level offset
        // gives a skin, and the rest gives a shield, sleep or speed power-up. At levels 13 and
        // above, skins cover rolls 100 to 799 (70%) and power-ups 20%.
        int random = UnityEngine.Random.Range(0, 1000);

        // When firstTuto is 1, the rolls are fixed at 200 and 30, which always lands on a normal
        // skin.
        if (UnityEngine.PlayerPrefs.GetInt("firstTuto", 0) == 1)
            random = 200;


        if (random < 100)
        {
            secondLoot = loot.emerald;
            soundsManager.PLayButton(10);
        }

        else if (random < 900 + BonusLootWorld())
        {
            // Skin rarity split: 50% normal, 30% rare, 20% epic.
            int R = UnityEngine.Random.Range(0, 100);

            if (UnityEngine.PlayerPrefs.GetInt("firstTuto", 0) == 1)
                R = 30;

            if (R < 50)
            {
                secondLoot = loot.skin_normal;
                soundsManager.PLayButton(7);
            }
            else if (R < 80)
            {
                secondLoot = loot.skin_rare;
                soundsManager.PLayButton(8);
            }
            else
            {
                secondLoot = loot.skin_epic;
                soundsManager.PLayButton(8);
            }
        }

        else
        {
            int R = UnityEngine.Random.Range(0, 3);

            if (R == 0)
                secondLoot = loot.shield;
            else if (R == 1)
                secondLoot = loot.sleep;
            
            else
                secondLoot = loot.speed;

            soundsManager.PLayButton(8);
        }

        AddLoot(secondLoot);
    }

    /// <summary>
    /// Draws the third card. If it matches the second card's loot, it draws again by calling
    /// itself, so the two cards always differ.
    /// </summary>
    void LastCard()
    {
        // Same scheme as SecondCard but without the emerald branch. At levels 1 to 4, a roll under
        // 950 gives a skin (95%), split 50% normal, 35% rare and 15% epic.
        int random = UnityEngine.Random.Range(0, 1000);
        loot newLoot = loot.fly;

        if (random < 900 + BonusLootWorld()) 
        {
            int R = UnityEngine.Random.Range(0, 100);
            if (R < 50)
            {
                newLoot = loot.skin_normal;
                soundsManager.PLayButton(7);
            }
            else if (R < 85)
            {
                newLoot = loot.skin_rare;
                soundsManager.PLayButton(8);
            }
            else
            {
                newLoot = loot.skin_epic;
                soundsManager.PLayButton(8);
            }
        }

        else
        {
            int R = UnityEngine.Random.Range(0, 3);

            if (R == 0)
                newLoot = loot.shield;
            else if (R == 1)
                newLoot = loot.sleep;
            else
                newLoot = loot.speed;

            soundsManager.PLayButton(8);
        }


        // evit l'envoie 2 fois le meme loot
        if (newLoot != secondLoot)
            AddLoot(newLoot);
        else
            LastCard();
    }

    /// <summary>
    /// Picks an amount for the loot kind and sends it to the single-card display and to
    /// recapReward[pos]. For skins, the slot is passed to ShowElement instead of being filled here
    /// with PreparElement. With exclusive upper bounds, a normal skin gives 1 to 4, a rare skin 1
    /// to 3 and an epic skin 1 to 2.
    /// </summary>
    void AddLoot(loot newLoot)
    {
        int quantity = 0;

        if (newLoot == loot.skin_normal)
        {
            quantity = UnityEngine.Random.Range(1, 5);
            rewardScript.ShowElement(OneRewardScript.loot.skins_normal, quantity, recapReward[pos]);
        }
        else if (newLoot == loot.skin_rare)
        {
            quantity = UnityEngine.Random.Range(1, 4);
            rewardScript.ShowElement(OneRewardScript.loot.skins_rare, quantity, recapReward[pos]);
        }
        else if (newLoot == loot.skin_epic)
        {
            quantity = UnityEngine.Random.Range(1, 3);
            rewardScript.ShowElement(OneRewardScript.loot.skins_epic, quantity, recapReward[pos]);
        }
        else if (newLoot == loot.emerald)
        {
            quantity = UnityEngine.Random.Range(1, 2);
            rewardScript.ShowElement(OneRewardScript.loot.emerald, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.emerald, quantity);
        }
        else if (newLoot == loot.life)
        {
            quantity = UnityEngine.Random.Range(1, 2);
            rewardScript.ShowElement(OneRewardScript.loot.life, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.life, quantity);
        }
        else if (newLoot == loot.fly)
        {
            quantity = ValueBonusWorld();
            rewardScript.ShowElement(OneRewardScript.loot.fly, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.fly, quantity);
        }
        else if (newLoot == loot.tnt)
        {
            quantity = ValueBonusWorld();
            rewardScript.ShowElement(OneRewardScript.loot.tnt, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.tnt, quantity);
        }
        else if (newLoot == loot.nitro)
        {
            quantity = ValueBonusWorld();
            rewardScript.ShowElement(OneRewardScript.loot.nitro, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.nitro, quantity);
        }
        else if (newLoot == loot.shield)
        {
            quantity = UnityEngine.Random.Range(1, 2);
            rewardScript.ShowElement(OneRewardScript.loot.shield, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.shield, quantity);
        }
        else if (newLoot == loot.sleep)
        {
            quantity = UnityEngine.Random.Range(1, 2);
            rewardScript.ShowElement(OneRewardScript.loot.sleep, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.sleep, quantity);
        }
        else
        {
            quantity = UnityEngine.Random.Range(1, 2);
            rewardScript.ShowElement(OneRewardScript.loot.speed, quantity);
            recapReward[pos].PreparElement(RecapRewardScript.loot.speed, quantity);
        }
    }

    IEnumerator LateAnim()
    {
        onlyOnce = true;
        animPanelEnd.Play("moveToOpenChest");
        soundsManager.PLayButton(6);

        // Medal 3 keeps the slot layout from the scene. Medal 2 places two slots side by side at x
        // ±125, and a lower medal centres a single slot at x 0.
        if (PanelEndScript.medalRef == 3)
            nbrReward = 3;
        else if (PanelEndScript.medalRef == 2)
        {
            recapPos[0].localPosition = new Vector3(-125, -149, 32);
            recapPos[1].localPosition = new Vector3(125, -149, 32);
            nbrReward = 2;
        }
        else
        {
            recapPos[0].localPosition = new Vector3(0, -149, 32);
            nbrReward = 1;
        }

        savNbrReward = nbrReward;
        // After 0.7 s the chest switches to an open sprite matching the medal, and the first card
        // is revealed at the same moment.
        yield return new WaitForSeconds(0.7f);


        if (PanelEndScript.medalRef == 3)
            chestImg.sprite = Resources.Load<Sprite>("gold_open");
        else if (PanelEndScript.medalRef == 2)
            chestImg.sprite = Resources.Load<Sprite>("iron_open");
        else
            chestImg.sprite = Resources.Load<Sprite>("wood_open");


        NextReward();

        yield return new WaitForSeconds(0.3f);
        // The jump animation plays only from the second card on, after the opening has had another
        // 0.3 s.
        canJumpChest = true;

    }

    private int GoldQuantity()
    {
        return UnityEngine.Random.Range(10, 51);
    }

    private int BonusQuantity()
    {
        return UnityEngine.Random.Range(1, 3);
    }

}
