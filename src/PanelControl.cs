/*
 * Chooses which end, pause or in-game panels are visible from GameScript's flags on the same
 * GameObject, and schedules reklamBas calls with Invoke. Start counts scene starts in a saved
 * preference and schedules reklamBas four seconds in on every seventh start. checkGamePanelControl
 * gives finish priority over failure or timeout, then pause, then normal play. In normal play,
 * entry 0 of oyunPanelleri is always shown, and the Gun's zoom state picks entry 2 over entry 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PanelControl : MonoBehaviour {

	public GameObject levelFailedPanel;
	public GameObject levelCompletePanel;
    public GameObject levelPausePanel;
    public GameObject levelDescPanel;
	public GameObject[] oyunPanelleri;
	
	
	
	public int reklamBasilacakMi;
	
	void Start()
	{
		
		reklamBasilacakMi = PlayerPrefs.GetInt("reklamStartBasilacakMi",0);
		reklamBasilacakMi++;
		PlayerPrefs.SetInt("reklamStartBasilacakMi",reklamBasilacakMi);
		// Counts of 7, 14, 21 and so on trigger the call; the count is saved first, so it carries
		// across scene loads.
		if(reklamBasilacakMi % 7 == 0)
		{
			Invoke("reklamBas", 4);
		}

        playedAd = false;
    }
	
	void Update()
	{
		
	}
	
	public void reklamBas()
	{
		ReklamScript.InsterstitialGoster();
	}


    
    
	private void closeGamePanel()
	{
		
		for(int i = 0;i < oyunPanelleri.Length;i++)
		{
			oyunPanelleri[i].SetActive(false);
		}
	}
	
	bool reklamBasildimi;
    private bool playedAd;
	
	public void checkGamePanelControl()
	{
	
		// GameScript calls this every frame once the round ends, so playedAd limits DeathAds to
		// one call per scene.
		if(GetComponent<GameScript>().isGameFinish)
		{
			closeGamePanel();
			levelFailedPanel.SetActive(false);
			levelPausePanel.SetActive(false);
			levelCompletePanel.SetActive(true);

            if (!playedAd)
            {
                GameObject mainMenu = GameObject.FindGameObjectWithTag("MM");
                mainMenu.GetComponent<DontDestroy>().DeathAds();
            }
            playedAd = true;


        }
		else if(GetComponent<GameScript>().isGameFailed || GetComponent<GameScript>().isOutOfTime){

			closeGamePanel();
			levelCompletePanel.SetActive(false);
			levelPausePanel.SetActive(false);
			
			
			// reklamBasildimi stops the per-frame calls after a failure from scheduling more than
			// one delayed reklamBas.
			if(!reklamBasildimi)
			{
				reklamBasildimi = true;
					Invoke("reklamBas", 8.1f);
			}
			
			
			
			levelFailedPanel.SetActive(true);
		}
		else if(GetComponent<GameScript>().isPause)
		{		
			
			closeGamePanel();
			levelFailedPanel.SetActive(false);
			levelCompletePanel.SetActive(false);
			levelPausePanel.SetActive(true);
			// Unlike the failure branch, every call that lands here schedules another reklamBas
			// 1.8 seconds later.
			Invoke("reklamBas", 1.8f);
		}
        else
		{
			
			levelPausePanel.SetActive(false);
			levelFailedPanel.SetActive(false);
			levelCompletePanel.SetActive(false);
			
			
			closeGamePanel();


            // A Gun must exist in the scene; its Zooming flag picks which play panel appears
            // alongside entry 0.
            Gun g = (Gun)FindObjectOfType(typeof(Gun));
            if (!g.Zooming)
            {
                oyunPanelleri[1].SetActive(true);
                oyunPanelleri[0].SetActive(true);
            }
            else
            {
                oyunPanelleri[2].SetActive(true);
                oyunPanelleri[0].SetActive(true);
            }
			
			
			
		}
	}
	
    
}
