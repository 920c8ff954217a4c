/*
 * Fills the level intro texts. Awake reads the saved level number and takes its description from
 * gameDesc.levelDesc at index level - 1. It then walks the canvas hierarchy with findT, writing
 * that description and an "N. Level" title into matching leaf Text objects and recording them in
 * the two lists.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelGameScript : MonoBehaviour {

	public string Desc="test amaçlı pompa..";
	
	public Transform canvas;
	
	public List<GameObject> levelDesc;
	public List<GameObject> levelName;
	
	void Awake()
	{
		level = PlayerPrefs.GetInt("level", 1);
		Desc = gameDesc.levelDesc[level-1];
		
		findT (canvas);
	}
	
	int level;
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Recursive depth-first walk in which only childless transforms are matched by name, so a
	/// matching object that has children is passed over.
	/// </summary>
	void findT(Transform t){
		    

		    if (t.childCount > 0)
		    {
		        
		        foreach (Transform t2 in t)
		        {
		            
		            findT(t2);
		        }
		    }
		    else
		    {
				if(t.gameObject.name =="Text_levelDesc"){
					levelDesc.Add(t.gameObject);
					t.gameObject.GetComponent<Text>().text = Desc;
				}else if(t.gameObject.name =="Text_game_level"){
					levelName.Add(t.gameObject);
					t.gameObject.GetComponent<Text>().text = (level) + ". Level";
				}
		        
		    }
	}
}
