/*
 * Runs one play session of a level. Awake reads the saved level number, activates the matching
 * child of levelTransform, moves the Player-tagged object to that level's StartPoint, and picks
 * the kill target and camera preset from the level number modulo 4. Update counts the timer down
 * and watches the player's HP and the remaining target count, turning them into the isGameFailed,
 * isGameFinish or isOutOfTime flags. Once any of those flags is set, every frame hands off to
 * PanelControl.checkGamePanelControl, which reads these same public flags. A finish also unlocks
 * the next level in the saved levelControl array, and the button methods reload or leave the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameScript : MonoBehaviour {

	/// <summary>
	/// 1-based level number, overwritten in Awake from the saved "level" preference (default 1);
	/// level - 1 indexes levels, so it must be at least 1.
	/// </summary>
	public int level;
	
	[HideInInspector]
	public int killTotalEnemy;
	
	public bool isPause;
	public bool isOutOfTime;
	public bool isGameFailed;
	public bool isGameFinish;

	public AS_ActionCamera asc;
	
	CNcontrol cnControl;
	
	public GameObject soundImage;

	public bool sound = true;
    public Text gameTimeText;
	public float gameTime = 120f;
	
	
	public float playerHP = 100f;
	public float playerStartHp = 100f;
	
	public int gamePoint;
	public Text gamePointText;
	
	
	int min;
	int sec;

	void Awake()
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        level = PlayerPrefs.GetInt("level", 1);

        // Children of levelTransform, in hierarchy order, become levels; level N is the child at
        // index N - 1.
        levels = new GameObject[levelTransform.childCount];  
        int i = 0;
        foreach (Transform tr in levelTransform)
        {
            levels[i] = tr.gameObject;
            i++;
        }
        levels[level - 1].SetActive(true);
        Transform sTr=null;
        // The active level must contain a child named StartPoint; if several do, the last one
        // found is used.
        foreach (Transform tr in levels[level - 1].transform)
        {
            if (tr.gameObject.name == "StartPoint")
            {
                sTr = tr;
            }
        }
        GameObject soldier = GameObject.FindWithTag("Player");
        soldier.transform.position = sTr.position;
        soldier.transform.rotation = sTr.rotation;
        // Unlock flags for 36 levels; entry i belongs to level i + 1, so entry [level] is the
        // level after the current one.
        levelList = PlayerPrefsX.GetBoolArray("levelControl", false, 36);
        // The column read from gameFact. Levels 1 to 3 use column 0, level 4 uses column 1,
        // and level 8 uses column 2.
        int column = Mathf.FloorToInt(level / 4f);
        // The level's place in each group of four selects the mission: remainder 2 needs a single
        // target, while remainders 1, 3 and 0 read rows 0, 2 and 1 of gameFact. For example, level
        // 7 gives remainder 3 and column 1, so the target is gameFact[2, 1] with camera preset 1
        // fixed.
        if (level % 4 == 2)
        {
            killTotalEnemy = 1;
            asc.PresetIndex = -1;
            asc.RandomIndex = true;
        }
        else if (level % 4 == 1)
        {
            killTotalEnemy = gameDesc.gameFact[0, column];
            asc.PresetIndex = -1;
            asc.RandomIndex = true;
        }
        else if (level % 4 == 3)
        {
            killTotalEnemy = gameDesc.gameFact[2, column];
            asc.PresetIndex = 1;
            asc.RandomIndex = false;
        }
        else if (level % 4 == 0)
        {
            killTotalEnemy = gameDesc.gameFact[1, column];
            asc.PresetIndex = -1;
            asc.RandomIndex = true;
        }
	}
	
	void Start () {
        cnControl=(CNcontrol)FindObjectOfType(typeof(CNcontrol));

		// The HP set in the Inspector becomes the starting maximum that HPSliderScript scales
		// against.
		playerStartHp = playerHP;

        // The mission button's child 0 holds the mission Text, and child 2 holds an image shown
        // only for remainder-2 levels.
        _txt_mission = missionButton.transform.GetChild(0).gameObject.GetComponent<Text>();
        img = missionButton.transform.GetChild(2).gameObject;
		
		// The saved sound choice pauses or resumes all audio through the AudioListener.
		sound = PlayerPrefsX.GetBool("gameSound", true);
		if(sound == true){
			AudioListener.pause = false;
		}else{
			AudioListener.pause = true;
		}

		playedAd = false;
	}
	GameObject img;
	Text _txt_mission;
	public GameObject missionButton;
	void Update () {

		// Once the round has ended, each frame only refreshes the end panels, records the unlock
		// and stays paused; the return keeps the timer, input and mission text below from running.
		if(isOutOfTime || isGameFinish || isGameFailed)
		{
			GetComponent<PanelControl>().checkGamePanelControl();
			
			if(isGameFinish){
				// levelList[level] is the next level's flag: finishing level 3 sets entry 3, which
				// the menu shows as level 4. The bounds check skips the last level.
				if(level < levelList.Length){
				if(levelList[level] == false){
					levelList[level] = true;
					PlayerPrefsX.SetBoolArray("levelControl", levelList);
					}
				}
			}
			
			isPause=true;
			return;
			
		}
		
		if(playerHP <= 0)
		{
            // playedAd makes DeathTracker on the MM-tagged object run only once per scene load,
            // even if HP stays at zero on later frames.
            if (!playedAd)
            {
                GameObject mainMenu = GameObject.FindGameObjectWithTag("MM");
                mainMenu.GetComponent<DontDestroy>().DeathTracker();
            }
            playedAd = true;
			isGameFailed = true;
		}
		
		
		// Points are read from PlayerPrefs every frame so the label follows values saved
		// elsewhere.
		gamePoint = PlayerPrefs.GetInt("points", 0);
		gamePointText.text = gamePoint + string.Empty;
		
		

		
		// Debounce: after an Escape press, further presses are ignored until pauseActive counts
		// down from 1 by scaled frame time, about one second.
		if(isBackClick){
			if(pauseActive > 0){
				pauseActive -= Time.deltaTime;
			}else{
				isBackClick = false;
				pauseActive = 1f;
			}
			
		}else{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
			
				isBackClick = true;
				pauseActive = 1f;
				
				isPause=!isPause;
				
				GetComponent<PanelControl>().checkGamePanelControl();
			}
		}

		if (! isGameFailed && !isGameFinish && !isOutOfTime) {
            // The target check runs before the label update, so the finishing frame still shows
            // the final count.
            if (killTotalEnemy <= 0)
            {
                isGameFinish = true;
            }
            
                if (level % 4 == 2)
                {
                    img.SetActive(true);
                    _txt_mission.text = "  kill him";
                }
                else if (level % 4 == 1)
                {
                    img.SetActive(false);
                    _txt_mission.text = killTotalEnemy + " m Shooting";
                }
                else if (level % 4 == 3)
                {
                    img.SetActive(false);
                    _txt_mission.text = "x " + killTotalEnemy + "kill";
                }
                else if (level % 4 == 0)
                {
                    img.SetActive(false);
                    _txt_mission.text = "x " + killTotalEnemy + " destroy tanker";
                }
		}

		if(isPause == false){
			// The cast applies to gameTime before dividing, so 125.7 seconds gives 125, then min 2
			// and sec 5, shown as 02:05.
			min = (int)gameTime / 60;
			sec = (int)gameTime % 60;
            gameTimeText.text=FormatTime();
			
			
			// The timer runs only while not paused, and the displayed value is taken before this
			// frame's decrement. Reaching zero ends the round as out of time.
			if(gameTime > 0)
			{
				gameTime-=Time.deltaTime;
			}
			else
			{
				isOutOfTime=true;
			}
		}else if(isOutOfTime || isGameFailed || isGameFinish){
			
			// When paused with a round-ending flag set, time is slowed to a thousandth of normal
			// speed rather than set to zero.
			Time.timeScale=0.001f;
		}
		
		if(sound == true)
		{
			soundImage.SetActive(true);
		}
		else
		{
			soundImage.SetActive(false);
		}
		
		
	}
	
	/// <summary>
	/// Toggles sound, saves it under gameSound and applies it at once; soundImage follows on the
	/// next Update.
	/// </summary>
	public void gameSound()
	{
		sound = !sound;
		PlayerPrefsX.SetBool("gameSound", sound);
		if(sound == true){
			AudioListener.pause = false;
		}else{
			AudioListener.pause = true;
		}
	}


	/// <summary>
	/// Pads minutes and seconds to two digits each, so min 2 and sec 5 give 02:05; minutes of 100
	/// or more print with all their digits.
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

	
	/// <summary>
	/// Leaves pause and lets PanelControl swap the pause panel back for the in-game panels.
	/// </summary>
	public void unPause()
	{
	
		isPause = false;
		
		GetComponent<PanelControl>().checkGamePanelControl();
		
	}
	
	
	/// <summary>
	/// With 36 flags, only levels 1 to 34 advance: at level 35, level + 1 is 36, which fails the
	/// check, so nothing happens. Otherwise it unlocks the next level, saves level + 1 as the one
	/// to play and reloads the current scene so Awake picks it up.
	/// </summary>
	public void gameNextButton()
	{
		if(level + 1 < levelList.Length){
		
			if(level < levelList.Length){
				if(levelList[level] == false){
					levelList[level] = true;
					PlayerPrefsX.SetBoolArray("levelControl", levelList);
				}
			}
		
			
			PlayerPrefs.SetInt("level", level + 1);
			Application.LoadLevel (Application.loadedLevel);
			
		}
		
	}
	
	/// <summary>
	/// The level preference is unchanged, so the reload replays the same level.
	/// </summary>
	public void retryButton()
	{
		Application.LoadLevel (Application.loadedLevel);
		
	}
	
	
	/// <summary>
	/// Loads the scene at build index 0.
	/// </summary>
	public void menuButton()
	{
		Application.LoadLevel (0);
	}
	
	
	bool isBackClick;
	float pauseActive = 1f;

    private bool playedAd;

    public Transform levelTransform;
    public GameObject[] levels;
    public bool[] levelList;	
}
