/*
 * Builds the level select menu from saved unlock flags. Start reads the 36-entry levelControl
 * array, makes sure level 1 is unlocked and finds the first locked level. It maps the first 9
 * children of each child named Panel (four are expected) into a 4 by 9 button grid, labels and
 * styles each button as open or locked, and wires its click to openLevelButton or holdLevelButton,
 * which drive the MenuScript on this GameObject. The page holding the first locked level is then
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelScript : MonoBehaviour {

	public RectTransform textHold;
	public RectTransform textOpen;

	public GameObject[,] buttonObj;

	public GameObject levelPanel;

	public Sprite[] openCloseSprite;

	/// <summary>
	/// t is the zero-based level index: the saved level is t + 1, and MenuScript's loading state
	/// shows that number and loads the game scene.
	/// </summary>
	public void openLevelButton(int t)
	{
        GetComponent<MenuScript>().LoadingLevel = t;
        GetComponent<MenuScript>().changePanel(3);
		PlayerPrefs.SetInt("level", t + 1);
		
	}
	
	public void holdLevelButton()
	{
        GetComponent<MenuScript>().changePanel(0);
	}


	

	public int levelCount;
	
	public bool[] levelList;
	// Use this for initialization
	void Start () {
		
		levelList = PlayerPrefsX.GetBoolArray("levelControl", false, 36);
		
		// Level 1 is always playable, and the flag is saved so GameScript sees it too.
		if(levelList[0] == false)
		{
			levelList[0] = true;
			PlayerPrefsX.SetBoolArray("levelControl", levelList);
		}
		
		
		// levelCount becomes the index of the first locked level; if every level is unlocked it
		// keeps its Inspector value.
		for(int i=0; i<levelList.Length; i++)
		{
			if(levelList[i] == false)
			{
				levelCount = i;
				break;
			}
		}
		

		buttonObj = new GameObject[4,9];
		
		int c = 0;
		GameObject[] panels = new GameObject[4]; 
		foreach(Transform tran in levelPanel.transform)
		{
			if(tran.gameObject.name == "Panel")
			{
				panels[c] = tran.gameObject;
				c++;
			}
		}


		for(int i=0; i<buttonObj.GetLength(0);i++)
		{
			for(int k=0; k<buttonObj.GetLength(1);k++){
				buttonObj[i,k] = panels[i].transform.GetChild(k).gameObject;
			}
		}


		for(int i=0; i<buttonObj.GetLength(0);i++)
		{
			for(int k=0; k<buttonObj.GetLength(1);k++){
				// Button (i, k) is level index i * 9 + k, so panel 2, slot 4 is index 22, labelled
				// 23. Level. The per-iteration copy gives each listener its own index.
				int index_level = i*9+k;
				RectTransform label = (RectTransform)buttonObj[i,k].transform.GetChild(0);
				
				buttonObj[i,k].transform.GetChild(0).GetComponent<Text>().text = (index_level+1) + ". Level";
				if(levelList[index_level] == true)
				{
					buttonObj[i,k].GetComponent<Button>().onClick.AddListener(() => openLevelButton(index_level));
				
					
					label.anchorMin = textOpen.anchorMin;
					label.anchorMax = textOpen.anchorMax;
					
					buttonObj[i,k].GetComponent<Image>().sprite = openCloseSprite[1];
					buttonObj[i,k].transform.GetChild(0).GetComponent<Text>().color = Color.black;
				}
				else
				{
					buttonObj[i,k].GetComponent<Button>().onClick.AddListener(() => holdLevelButton());
					
					
					label.anchorMin = textHold.anchorMin;
					label.anchorMax = textHold.anchorMax;
					
					buttonObj[i,k].GetComponent<Image>().sprite = openCloseSprite[0];
					buttonObj[i,k].transform.GetChild(0).GetComponent<Text>().color = Color.white;

				}
			
				// Zeroing both offsets makes the label fill exactly the anchor box copied from
				// textOpen or textHold.
				label.offsetMax = label.offsetMin = new Vector2(0, 0);
				
				}
		}
		
		// Shows the page that contains the first locked level: levelCount 12 gives panel 1.
		int panelIndex = Mathf.FloorToInt(levelCount / 9f);
		panels[panelIndex].SetActive(true);


	}
	// Update is called once per frame
	void Update () {
	}
}
