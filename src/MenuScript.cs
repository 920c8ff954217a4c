/*
 * Drives the main menu as a four-state machine (main, level, store, loading) whose state picks
 * both the visible panel and the spot the menu soldier walks to. Start signs in to Google Play
 * Games and, on success, reports an achievement and grants 500 points one time, tracked by the
 * AdPow preference. Update only records Escape presses; FixedUpdate consumes them, moves the
 * soldier, shows the chosen sniper models, fills the loading slider and ends with openPanel.
 * changePanel is how buttons and LevelScript switch state, and it restarts the walk timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class MenuScript : MonoBehaviour {
    public GameObject[] panel;
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The menu starts in the main state with every sniper model hidden, and startTime begins
        // the first walk.
        _menuState=menuState.mainMenu;
		killsoldierSniper();
		startTime = Time.time;
		
        PlayGamesPlatform.Activate();
			
			// Authentication is asynchronous, so these callbacks can run after Start has returned.
			Social.localUser.Authenticate((bool success) => {
    // handle success or failure
    if(success){
			
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, (bool success2) => {
            // AdPow counts past grants, so the 500 points and the sound are given only while it is
            // zero or less, which is once per saved profile.
            int adPow = PlayerPrefs.GetInt("AdPow", 0);
            if (success2 && adPow <= 0)
            {
                int points = PlayerPrefs.GetInt("points", 0);
                points += 500;
                PlayerPrefs.SetInt("points", points);
                adPow += 1;
                PlayerPrefs.SetInt("AdPow", adPow);
                AudioSource audio = GetComponent<AudioSource>();
                audio.Play();


            }
            else
            {
                Debug.Log("failed");
            }


        });
				
				}else{
					
					Debug.Log("Authentication failed");
				}
});
		
		
	}
	 
	bool applicationExit;
	public Text totalPoints;

	public Transform soldier;
	
	public int LoadingLevel;

	public Transform mainTransform;
	public Transform storeTransform;
	public Transform levelTransform;
	/// <summary>
	/// Sniper models are indexed by the saved currentSniper or by the store's showSniper, so both
	/// arrays need an entry at every index used.
	/// </summary>
	public GameObject[] soldierSniper;
    public GameObject[] soldierSniper2;
    int min;
	int sec;

	/// <summary>
	/// These values differ from the changePanel arguments and panel indices: the store is 3 here
	/// but 2 in both of those.
	/// </summary>
	enum menuState {
		mainMenu=0,
		levelMenu=1,
		loadingMenu=2,
		storeMenu=3
	};
	
	menuState _menuState;

	/// <summary>
	/// Hides every model in both arrays; FixedUpdate calls this each step before re-showing the
	/// ones for the current state.
	/// </summary>
	void killsoldierSniper(){
		for(int i=0;i<soldierSniper.Length;i++){
			soldierSniper[i].SetActive(false);

			
		}

        foreach (GameObject go in soldierSniper2)
        {
            go.SetActive(false);
        }
	}
	
	
	
	public float startTime;
	float journeyLength;
	bool escapeDown;
	
	// Key-down holds for one rendered frame, and a frame may run no fixed step, so the press is
	// kept until the next FixedUpdate reads it.
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			escapeDown = true;
	}
	
	void FixedUpdate()
	{
		// Walk progress is elapsed time times speed over journeyLength, which is always measured
		// to storeTransform: after 2 seconds at speed 0.3 with 6 units left, the fraction is 0.6 /
		// 6 = 0.1. journeyLength starts at 0, so the first step divides by zero.
		float distCovered = (Time.time - startTime) * speed;
		float fracJourny =  distCovered / journeyLength;
		
		
		//Back Space
		totalPoints.text = PlayerPrefs.GetInt("points", 0) + " points";
		// Escape debounce: after a press, further presses are ignored until backSpaceButtonRate
		// falls from 1 to 0 by frame time.
		if(isBackClick)
		{
			if(backSpaceButtonRate > 0)
			{
				backSpaceButtonRate -= Time.deltaTime;
			}
			else
			{
				isBackClick = false;
				backSpaceButtonRate=1f;
			}
			
		}
		else
		{
			if(escapeDown)
			{
				
				isBackClick = true;
				backSpaceButtonRate=1f;
				
				
				// Escape returns the level and store menus to main, does nothing while loading,
				// and on the main menu requests exit, which the main-state branch below carries
				// out.
				if(_menuState == menuState.levelMenu)
				{
					_menuState = menuState.mainMenu;
				}
				else if(_menuState == menuState.storeMenu)
				{
					_menuState = menuState.mainMenu;
				}
				else if(_menuState == menuState.loadingMenu){
					
				}
				else if(_menuState == menuState.mainMenu)
				{
					applicationExit = true;		
				}					
				
				
			}
		}
		// The press is cleared whether or not it was used, so each press is consumed once.
		escapeDown = false;
		
		killsoldierSniper ();
		if(_menuState == menuState.mainMenu)
		{
			if(soldier.gameObject.activeSelf == false){
				
				soldier.gameObject.SetActive(true);
			}
			journeyLength = Vector3.Distance(soldier.position, storeTransform.position);
			
			// Lerping from the current position with a growing fraction moves the soldier fast at
			// first and slower near the target; at a fraction of 1 or more it lands on the target.
			Vector3 nextPos = Vector3.Lerp(soldier.position, mainTransform.position, fracJourny);
			// A NaN position caused by the zero journeyLength on the first step is skipped rather
			// than applied.
			if(!(float.IsNaN(nextPos.x) || float.IsNaN(nextPos.y) || float.IsNaN(nextPos.z))){
			soldier.position  = nextPos;
			}
			soldier.localEulerAngles = new Vector3(mainTransform.rotation.eulerAngles.x,mainTransform.rotation.eulerAngles.y,
				mainTransform.rotation.eulerAngles.z);
				
			
			
			
			if(applicationExit){
				quitButton();
			}
			// Shows the saved sniper choice; StoreScript is kept disabled outside the store state.
			soldierSniper[PlayerPrefs.GetInt("currentSniper",0)].SetActive(true);
			GetComponent<StoreScript>().enabled = false;

            soldierSniper2[PlayerPrefs.GetInt("currentSniper", 0)].SetActive(true);
            GetComponent<StoreScript>().enabled = false;
		}
		else if(_menuState == menuState.levelMenu)
		{
			if(soldier.gameObject.activeSelf == false){
				
				soldier.gameObject.SetActive(true);
			}
			soldier.localEulerAngles = new Vector3(levelTransform.rotation.eulerAngles.x,levelTransform.rotation.eulerAngles.y,
				levelTransform.rotation.eulerAngles.z);
			soldierSniper[PlayerPrefs.GetInt("currentSniper",0)].SetActive(true);

            soldierSniper2[PlayerPrefs.GetInt("currentSniper", 0)].SetActive(true);
            journeyLength = Vector3.Distance(soldier.position, storeTransform.position);
			
			soldier.position  = Vector3.Lerp(soldier.position, levelTransform.position, fracJourny);

		}
		else if(_menuState == menuState.storeMenu)
		{
			if(soldier.gameObject.activeSelf == false){
				
				soldier.gameObject.SetActive(true);
			}
			// In the store, the previewed showSniper model is shown instead of the saved one, and
			// StoreScript is enabled.
			soldierSniper[GetComponent<StoreScript>().showSniper].SetActive(true);

            soldierSniper2[GetComponent<StoreScript>().showSniper].SetActive(true);
            journeyLength = Vector3.Distance(soldier.position, storeTransform.position);
			soldier.localEulerAngles = new Vector3(storeTransform.rotation.eulerAngles.x,storeTransform.rotation.eulerAngles.y,
				storeTransform.rotation.eulerAngles.z);
			soldier.position  = Vector3.Lerp(soldier.position, storeTransform.position, fracJourny);
			if(GetComponent<StoreScript>().isActiveAndEnabled == false){
				GetComponent<StoreScript>().enabled = true;
			}
		}
		else if(_menuState == menuState.loadingMenu)
		{
			GetComponent<StoreScript>().enabled = false;
			// The slider fills by one unit per second of frame time, so the wait in seconds equals
			// its maxValue before scene 1 loads. The points label's parent is hidden meanwhile.
			loadingLevelText.text = (LoadingLevel+1) + string.Empty;
			if(loadingSlider.value < loadingSlider.maxValue){
				loadingSlider.value += Time.deltaTime;
			}else{
				
				loadingLevelFunction();
			}
			soldierSniper[PlayerPrefs.GetInt("currentSniper",0)].SetActive(true);

            soldierSniper2[PlayerPrefs.GetInt("currentSniper", 0)].SetActive(true);
            totalPoints.transform.parent.gameObject.SetActive(false);
		}


		// openPanel runs last so the visible panel matches any state change made during this step.
		openPanel();
	}

	/// <summary>
	/// 0 is main, 1 level, 2 store and 3 loading, and any other value falls back to main. Resetting
	/// startTime restarts the walk fraction from zero.
	/// </summary>
	public void changePanel(int m){

		switch(m){
			case 0:_menuState=menuState.mainMenu;break;
			case 1:_menuState=menuState.levelMenu;break;
			case 2:_menuState=menuState.storeMenu;break;
			case 3:_menuState=menuState.loadingMenu;break;
			default:_menuState=menuState.mainMenu;break;
		}
		startTime = Time.time;
	}
	
	
	
	public void playButton(){
		
	}

	
	public float speed = 0.3f;
	
	float backSpaceButtonRate = 2f;
	
	
	public void moreGame(){
		// Opens the Play Store developer page named by developerName.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=" + developerName);
	}
	public void quitButton(){
		
		Application.Quit();
	}
	
	

	float exitTime=5f;
	
	/// <summary>
	/// Hides every panel, then shows the one for the state: main 0, level 1, store 2, loading 3.
	/// </summary>
	public void openPanel()
	{
		
		foreach(GameObject go in panel){
			go.SetActive(false);
		}
		switch(_menuState)
		{
			case menuState.levelMenu: panel[1].SetActive(true);break;
			case menuState.loadingMenu: panel[3].SetActive(true);break;
			case menuState.mainMenu: panel[0].SetActive(true);break;
			case menuState.storeMenu: panel[2].SetActive(true);break;
			default:panel[0].SetActive(true);break;
		}
	}
	
	
	/// <summary>
	/// Lets a UI control request or cancel quitting; FixedUpdate acts on the request only while in
	/// the main menu.
	/// </summary>
	public void setApplicationExit(bool ispress){
		applicationExit = ispress;
	}
	
	/// <summary>
	/// Same two-digit padding as GameScript.FormatTime, applied to this class's min and sec fields.
	/// </summary>
	public string FormatTime()
	{
		string time = string.Empty;
		
		if(min < 10){
			time = "0" + min.ToString() + ":";
		}else{
			time = min.ToString() + ":";
		}
		
		
		if(sec < 10)
		{
			time = time + "0" + sec.ToString();
		}
		else
		{
			time += sec.ToString();
		}
		
		return time;
	}
	
	public string developerName = "YOUR_COMPANY";
	bool isBackClick;

    public void loadingLevelFunction()
    {
        // Loads build index 1; which level it plays comes from the level preference saved in
        // LevelScript.openLevelButton.
        Application.LoadLevel(1);
    }

    public Text loadingLevelText;
    public Slider loadingSlider;
}
