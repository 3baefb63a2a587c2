/*
 * Runs the start menu. Start reads saved preferences to pick a menu panel and the level to load. A
 * new game resets preferences, hides the social panel and runs shipGo, which starts the smoke,
 * lets Update move the ship for ten seconds and then loads the level. Buttons reach other objects
 * by name through SendMessage, and the new-game confirmation calls back into doStartNewGame.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;

[System.SerializableAttribute]
public class MainMenu : MonoBehaviour
{
	public Transform Ship;
    public GameObject mainMenu;
    public GameObject mainMenu2;
    public GameObject requesterYN;
    public GameObject loading;
	public AudioSource shipHorn;
	public ParticleEmitter smoke1;
	public ParticleEmitter smoke2;
	
	private int currentlevel;
	private Vector3 pos;
	private bool shipMove;

    public virtual void Start()  
    {        
        // A missing "Scene" key defaults to level 4, and a confirmed new game also forces 4.
        currentlevel = PlayerPrefs.HasKey("Scene")? PlayerPrefs.GetInt("Scene") : 4;
		
		pos = Ship.position;
		
		if (PlayerPrefs.HasKey("Tutorial")) {
			// A saved "Tutorial" of -1 or below shows mainMenu2, the panel the continue and
			// new-game handlers hide. Zero and up, or no key, shows mainMenu.
			if (PlayerPrefs.GetInt("Tutorial") > -1) mainMenu.SetActive(true);
			else mainMenu2.SetActive(true);
		}
		else mainMenu.SetActive(true);
    }

    public virtual void startNewGame() 
    {
        GameObject.Find("GameFunctions").SendMessage("resetPlayerPrefs");

        Debug.Log("starting new game...");
        mainMenu.SetActive(false);
        GameObject.Find("Panel-Social").SendMessage("showHideSocial", false);
		StartCoroutine(shipGo());
    }
	
	public virtual void Update()
	{
		if (shipMove) {
			// The step is per frame, not per second: at 60 fps the ten seconds before loading move
			// the ship 0.03 × 600 = 18 units.
			pos.z = pos.z - 0.03f;
			Ship.position = pos;
		}
	}
	
	public virtual System.Collections.IEnumerator shipGo() {
		
		smoke1.emit = true;
		smoke2.emit = true;
		
		yield return new WaitForSeconds(1.0f);
		
		shipMove = true;
		shipHorn.PlayDelayed(0.5f);
		
		yield return new WaitForSeconds(10);
		
		loadGame();
	}
	
	
    public virtual void loadGame() 
    {
        loading.SetActive(true);
        Application.LoadLevel(currentlevel);
    }

    public virtual void newGameButton() 
    {
        mainMenu2.SetActive(false);
        // The requester gets this object and the method name "doStartNewGame", through which it
        // reports the player's yes/no answer.
        Hashtable reqObj = new Hashtable() {
            { "Header", LocalizationManager.GetTermTranslation("WARNING") },
            { "Info", LocalizationManager.GetTermTranslation("MM_AREYOUSURE") },
            { "Go", this.gameObject },
            { "Func", "doStartNewGame" }
        };
        GameObject.Find("Panel-RequesterYesNo").SendMessage("open", reqObj);
    }

    public virtual void doStartNewGame(bool answer) 
    {
        if (answer) {
            currentlevel = 4;
            startNewGame();
        } else {
            // Declining restores the panel that newGameButton hid.
            mainMenu2.SetActive(true);
        }
    }

    public virtual void continueButton() 
    {
        mainMenu2.SetActive(false);
        loadGame();
    }

    public virtual void moreGames() 
    {
        GameObject.Find("GameFunctions").SendMessage("showOtherGames");
		UnityEngine.Analytics.Analytics.CustomEvent("MoreGamesBtn");
    }

    public virtual void fanButtonPressed() 
    {
        GameObject fbFanPage = GameObject.Find("Panel-RequesterFan");
        if (fbFanPage != null)
            fbFanPage.SendMessage("open");
        else
            Debug.Log("Not found");
    }

}
