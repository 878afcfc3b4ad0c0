/*
 * Drives the three in-game boost buttons: shield, sleep (puts enemies to sleep) and speed. Awake
 * finds the buttons and their child widgets by name, wires each click to its activate method, and
 * copies the stock counts from GameSettingsScript. Outside challenge mode, using a boost spends
 * one unit from settings, and an empty stock opens panelBoost at that button's index instead. In
 * challenge mode boosts cost nothing, and the uses are tallied in PlayerPrefs. Each boost fires
 * once per life, until ResetBoost clears the flags, restores the icons and starts LatePop to bring
 * the buttons back one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Firebase.Analytics;

public class BoostScript : MonoBehaviour {

	public ShieldPlayerScript shieldScript;
	/// <summary>
	/// Scanned by RemoveMonster and EnableMonster; any entry that is null or not active in the
	/// hierarchy is skipped.
	/// </summary>
	public GameObject[] Enemy;

	public Text shieldTxt;
	public Text monsterTxt;
	public Text speedTxt;

	public ParticleSystem particleActivateBoost;

	public Button buttonShield;
	public Button buttonSleep;
	public Button buttonSpeed;

	public Image background_shield;
	public Image background_sleep;
	public Image background_speed;

	public Image iconShield;
	public Image iconSleep;
	public Image iconSpeed;
	
	public Material greyMaterial;

	/// <summary>
	/// These three arrays are rebuilt in Awake in a fixed order: 0 shield, 1 sleep, 2 speed.
	/// panelBoost.Show uses the same indices.
	/// </summary>
	public Animator[] buttonAnim;
	public Image[] buttonPlus;
	public Text[] textFree;
	
	public Animator arrowHelpAnim;
	
	public Image icon_interrogation;


	private  PanelBoostScript panelBoost;

	private Transform particlesTransform;
	private PlayerController playerController;
	private Transform transformPlayer;
	
	/// <summary>
	/// Local copies of the settings counts. The activate methods check these copies, so any change
	/// to the counts in settings needs a RefreshValue call before the copies are current.
	/// </summary>
	private int nbrShield;
	private int nbrRemoveMonster;
	private int nbrSpeed;
	
	/// <summary>
	/// One-shot guards. Each is set when its boost fires and is cleared only by ResetBoost.
	/// </summary>
	private bool shieldActivated=false;
	private bool monsterActivated=false;
	private bool speeddActivated=false;

	
	private GameSettingsScript settings;

	private Animator GORemovedMonster;
	private Text TextRemovedMonster;
	
	/// <summary>
	/// Running total of boosts used in challenge mode, saved under "useBoostChallenge". The help
	/// arrow keeps showing while the saved value is below 9.
	/// </summary>
	private int useBoostChallenge=0;
	
	/// <summary>
	/// Incremented on each ResetBoost. LatePop shows the help arrow when the count is 2, 4, 7, 10
	/// or 15.
	/// </summary>
	private int countDeathLevel=0;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		
		nbrShield=settings.MyShield;
		nbrRemoveMonster=settings.MySleep;
		nbrSpeed=settings.MySpeed;
		
		playerController=GameObject.Find ("Voulpy").GetComponent<PlayerController>();
		transformPlayer = playerController.transform ;
		
		//pour mettre les particules sur le player facilement ^^
		particlesTransform = particleActivateBoost.transform;
		
		// These lookups replace whatever was assigned in the inspector. The child widgets below
		// are then found by name under each button.
		buttonShield = GameObject.Find("Button_shield").GetComponent<Button>() ;
		buttonSleep = GameObject.Find("Button_sleep").GetComponent<Button>() ;
		buttonSpeed =GameObject.Find("Button_speed").GetComponent<Button>() ;
		
		panelBoost = GameObject.Find("Panel_boost").GetComponent<PanelBoostScript>();
		
		// pour les boutons
		buttonShield.onClick.AddListener(() =>{
			ActivateShield() ;
		});
		
		buttonSleep.onClick.AddListener(() =>{
			RemoveMonster() ;
		});
		buttonSpeed.onClick.AddListener(() =>{
			ActivateSpeed() ;
		});

		GORemovedMonster= GameObject.Find("MonsterRemovedText").GetComponent<Animator>();

		TextRemovedMonster= GORemovedMonster.GetComponent<Text>();

		buttonAnim= new Animator[3];
		buttonAnim[0]= buttonShield.GetComponent<Animator>();
		buttonAnim[1]= buttonSleep.GetComponent<Animator>();
		buttonAnim[2]= buttonSpeed.GetComponent<Animator>();

		background_shield=buttonShield.GetComponent<Transform>().Find("background_gold").GetComponent<Image>();
		background_sleep=buttonSleep.GetComponent<Transform>().Find("background_gold").GetComponent<Image>();
		background_speed=buttonSpeed.GetComponent<Transform>().Find("background_gold").GetComponent<Image>();

		buttonPlus= new Image[3];
		buttonPlus[0]=buttonShield.GetComponent<Transform>().Find("plus").GetComponent<Image>();
		buttonPlus[1]=buttonSleep.GetComponent<Transform>().Find("plus").GetComponent<Image>();
		buttonPlus[2]=buttonSpeed.GetComponent<Transform>().Find("plus").GetComponent<Image>();

		iconShield=buttonShield.GetComponent<Transform>().Find("icon").GetComponent<Image>();
		iconSleep=buttonSleep.GetComponent<Transform>().Find("icon").GetComponent<Image>();
		iconSpeed=buttonSpeed.GetComponent<Transform>().Find("icon").GetComponent<Image>();

		icon_interrogation=GameObject.Find("icon_interrogation").GetComponent<Image>();

		textFree= new Text[3];
		textFree[0]=buttonShield.GetComponent<Transform>().Find("freeGO").GetComponent<Text>();
		textFree[1]=buttonSleep.GetComponent<Transform>().Find("freeGO").GetComponent<Text>();
		textFree[2]=buttonSpeed.GetComponent<Transform>().Find("freeGO").GetComponent<Text>();		

		shieldTxt= buttonShield.GetComponent<Transform>().Find("value").GetComponent<Text>();
		monsterTxt = buttonSleep.GetComponent<Transform>().Find("value").GetComponent<Text>();
		speedTxt= buttonSpeed.GetComponent<Transform>().Find("value").GetComponent<Text>();


		arrowHelpAnim=GameObject.Find("arrow_boost").GetComponent<Animator>();

		// Loaded here so that challenge uses keep adding to the stored total rather than starting
		// again from zero.
		useBoostChallenge=PlayerPrefs.GetInt("useBoostChallenge",0);


		
		//on met à jour les valeurs au départ
		RefreshValue();
    }
	
	void Start() {
		// In challenge mode boosts are free, so the counts and plus badges are hidden. Otherwise
		// the free labels are blanked, and only the first entry is checked to guard all three.
		if(settings.challenge){
			shieldTxt.text = string.Empty;
			monsterTxt.text = string.Empty;
			speedTxt.text = string.Empty;

			buttonPlus[0].enabled=false;
			buttonPlus[1].enabled=false;
			buttonPlus[2].enabled=false;

			if(PlayerPrefs.GetInt("useBoostChallenge",0)<9){
				ShowArrow();
			}

		}else{
			if(textFree[0]){
				textFree[0].text = string.Empty;
				textFree[1].text = string.Empty;
				textFree[2].text = string.Empty;
			}
			// In level 2 the arrow is shown until "unlock_level_3" has been saved as nonzero.
			if(LevelDataScript.idlevel==2 && (PlayerPrefs.GetInt("unlock_level_3",0)==0)){
					ShowArrow();
			}
		}
	}

	/// <summary>
	/// Re-reads the counts from settings. A plus badge shows exactly when its count is zero, and
	/// each label shows its count.
	/// </summary>
	public void RefreshValue(){

		nbrShield=settings.MyShield;
		nbrRemoveMonster=settings.MySleep;
		nbrSpeed=settings.MySpeed;
		

		if(nbrShield==0){
			buttonPlus[0].enabled=true;
		}else{
			buttonPlus[0].enabled=false;
		}
		
		if(nbrRemoveMonster==0){
			buttonPlus[1].enabled=true;
		}else{
			buttonPlus[1].enabled=false;
		}
		
		if(nbrSpeed==0){
			buttonPlus[2].enabled=true;
		}else{
			buttonPlus[2].enabled=false;
		}
		
		shieldTxt.text = string.Empty+nbrShield;
		monsterTxt.text = string.Empty+nbrRemoveMonster;
		speedTxt.text = string.Empty+nbrSpeed;	
	}	
	
	public void ActivateShield(){
		// Runs only with stock left or in challenge mode, and only once until ResetBoost. The
		// particles are placed 0.21 units above the player before playing.
		if(nbrShield>0 ||settings.challenge){
			if(!shieldActivated){
				particlesTransform.position = transformPlayer.position + new Vector3 (0, 0.21F, 0);

				particleActivateBoost.Play();

				shieldActivated = true ;
				shieldScript.ActiveShield();
				HideArrow();

				if(settings.challenge){
					useBoostChallenge++;
					PlayerPrefs.SetInt("useBoostChallenge",useBoostChallenge);
					if(!LanguageScript.chinese){
						FirebaseAnalytics.LogEvent("challenge_boost"
				           ,new Parameter("boost", "shield"));
					}
				}

				// The grey material marks the boost as used. ResetBoost sets the material back to
				// null, which restores the default.
				iconShield.material=greyMaterial;
				background_shield.material=greyMaterial;
				
				if(!settings.challenge){
					// The label written next still holds the count from before the decrement.
					// RefreshValue then re-reads settings, so for example a stock of 1 ends as a
					// label of 0 with the plus badge shown.
					settings.MyShield--;
					shieldTxt.text = string.Empty+nbrShield;
					RefreshValue();
					
					if(!LanguageScript.chinese){
						FirebaseAnalytics.LogEvent("UseBoost"
				           ,new Parameter("boost", "shield"));
					}
				}

			}
		}else{
			if(nbrShield<=0 &&!settings.challenge){
				// Index 0 opens the panel for the shield, matching the button order.
				panelBoost.Show(0);
			}
		}
	}
	
	/// <summary>
	/// Same flow as ActivateShield, but it calls playerController.SpeedBoost, spends MySpeed and
	/// opens panel index 2 when empty.
	/// </summary>
	public void ActivateSpeed(){
		if(nbrSpeed>0||settings.challenge){
			if(!speeddActivated ){
				particlesTransform.position = transformPlayer.position + new Vector3 (0, 0.21F, 0);
				particleActivateBoost.Play();
				
				speeddActivated = true ;
				playerController.SpeedBoost();
				
				iconSpeed.material=greyMaterial;
				background_speed.material=greyMaterial;
				
				HideArrow();
				
				if(settings.challenge){
					useBoostChallenge++;
					PlayerPrefs.SetInt("useBoostChallenge",useBoostChallenge);
					if(!LanguageScript.chinese){
						FirebaseAnalytics.LogEvent("challenge_boost"
				           , new Parameter("boost", "speed"));
					}
				}
				
				if(!settings.challenge){
					settings.MySpeed--;
					speedTxt.text= string.Empty+nbrSpeed;
					RefreshValue();
					
					if(!LanguageScript.chinese){
						FirebaseAnalytics.LogEvent("UseBoost"
				           ,new Parameter("boost", "speed"));
					}
				}
			}
		}else{
			if(nbrSpeed<=0 && !settings.challenge){
				panelBoost.Show(2);
			}
		}
	}
	
	public void RemoveMonster(){
		if(nbrRemoveMonster>0 ||settings.challenge){
			if(!monsterActivated ){
				// Set before the loop, so a second press does nothing even when the roll disabled
				// no enemy.
				monsterActivated = true ;		
				int cpt=0;
				int rand=0;
				for (int i = 0; i<Enemy.Length; i++){
					// Random.Range(int, int) returns 0 to 99, so values below 33 give each active
					// enemy its own 33% chance. With 9 active enemies, about 3 are put to sleep on
					// average.
					rand=Random.Range(0,100);

					if(rand<33 && Enemy[i] && Enemy[i].activeInHierarchy){
						cpt++;
						// BroadcastMessage calls DisableEnemy on the enemy object and on all of
						// its children.
						Enemy[i].BroadcastMessage("DisableEnemy");
					}
				}

				HideArrow();
				
				if(settings.challenge){
					useBoostChallenge++;
					PlayerPrefs.SetInt("useBoostChallenge",useBoostChallenge);
					if(!LanguageScript.chinese){
						FirebaseAnalytics.LogEvent("challenge_boost"
				           , new Parameter("boost", "sleep"));
					}
				}

				GORemovedMonster.Play("missionsCompleted");
				// Shows how many enemies were disabled, followed by localized string 31.
				TextRemovedMonster.text=string.Empty+cpt+" "+LanguageScript.get_string(31);

				iconSleep.material=greyMaterial;
				background_sleep.material=greyMaterial;
				
				if(!settings.challenge){
					settings.MySleep--;
					monsterTxt.text = string.Empty+nbrRemoveMonster;
					RefreshValue();
				
					if(!LanguageScript.chinese){
						FirebaseAnalytics.LogEvent("UseBoost"
				           , new Parameter("boost", "sleep"));
					}
				}
			}
		}else{
			if(nbrRemoveMonster<=0 && !settings.challenge){
				// Index 1 opens the panel for sleep.
				panelBoost.Show(1);
			}
		}
	}
	
	/// <summary>
	/// Sends EnableEnemy to every active enemy, whether or not it was disabled. ResetBoost calls
	/// this.
	/// </summary>
	public void EnableMonster(){
		for (int i = 0; i<Enemy.Length; i++){
			if(Enemy[i] && Enemy[i].activeInHierarchy){
				Enemy[i].BroadcastMessage("EnableEnemy");
			}
		}
	}

	public void HideBoost(){
		// Stops a pending LatePop so that it can't make the buttons interactable again after they
		// are hidden. Stopping by name works because ResetBoost also starts it by name.
		StopCoroutine("LatePop") ;
		
		buttonShield.interactable=false;
		buttonSleep.interactable=false;
		buttonSpeed.interactable=false;

		HideArrow();

		icon_interrogation.enabled=false;

	}
	
	/// <summary>
	/// Timeline: after 1 s the shield button pops, then sleep at 1.2 s, speed at 1.4 s, and the
	/// icon plus the arrow checks at 1.6 s. The two arrow conditions are checked independently.
	/// </summary>
	IEnumerator LatePop() {
		yield return new WaitForSeconds(1F);
		buttonShield.interactable=true;
		buttonAnim[0].Play("popUpButton"); 
		yield return new WaitForSeconds(0.2F);
		buttonSleep.interactable=true;
		buttonAnim[1].Play("popUpButton"); 
		yield return new WaitForSeconds(0.2F);
		buttonSpeed.interactable=true;
		buttonAnim[2].Play("popUpButton");		

		yield return new WaitForSeconds(0.2F);

		icon_interrogation.enabled=true;

		if(settings.challenge &&PlayerPrefs.GetInt("useBoostChallenge",0)<9){
			ShowArrow();
		}

		// This reads countDeathLevel when LatePop reaches this point, so the first ResetBoost
		// (count 1) shows no arrow here and the second (count 2) does.
		if(countDeathLevel==2||countDeathLevel==4||countDeathLevel==7||countDeathLevel==10||countDeathLevel==15){
			ShowArrow();
		}
	}

	public void ShowFromTuto(){
		StartCoroutine("tutoPop");
	}

	/// <summary>
	/// The same staggered pop as LatePop but with no initial second and with the tutoPop states. It
	/// is started under a different name, so HideBoost's StopCoroutine does not stop it.
	/// </summary>
	IEnumerator tutoPop() {

		buttonShield.interactable=true;
		buttonAnim[0].Play("tutoPop"); 
		yield return new WaitForSeconds(0.2F);
		buttonSleep.interactable=true;
		buttonAnim[1].Play("tutoPop"); 
		yield return new WaitForSeconds(0.2F);
		buttonSpeed.interactable=true;
		buttonAnim[2].Play("tutoPop");		


		yield return new WaitForSeconds(0.2F);

		if(settings.challenge){
			ShowArrow();
		}

	}

	/// <summary>
	/// Restores all three buttons at once, with no stagger.
	/// </summary>
	public void ShowBoost(){


		buttonShield.interactable=true;
		buttonAnim[0].Play("Normal"); 
		buttonSleep.interactable=true;
		buttonAnim[1].Play("Normal"); 
		buttonSpeed.interactable=true;
		buttonAnim[2].Play("Normal");		
		
	}
	
	/// <summary>
	/// Called once per life. The counter is raised first, the one-shot flags and materials are
	/// cleared, and LatePop then re-enables the buttons while sleeping enemies are woken.
	/// </summary>
	public void ResetBoost(){

		countDeathLevel++;

		monsterActivated = false ;
		speeddActivated=false;
		shieldActivated=false;

		iconShield.material=null;
		iconSleep.material=null;
		iconSpeed.material=null;

		background_shield.material=null;
		background_sleep.material=null;
		background_speed.material=null;
		
		StartCoroutine("LatePop") ;
		EnableMonster();
	}

	void HideArrow(){
		arrowHelpAnim.Play("arrowTutoHide");
	}

	void ShowArrow(){
		arrowHelpAnim.Play("arrowForceUse");
	}
}
