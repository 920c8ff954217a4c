using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public string gameID;
    private bool playedAd = false;
    // Use this for initialization
    void Start ()
    {
        playedAd = false;
    }

    //Initialize the game for Unity Ads upon awake
    void Awake ()
    {
        // Runs in Awake so Unity Ads starts initializing before any Start; false turns test mode
        // off.
        Advertisement.Initialize (gameID, false);
    }

    public void PlayAd ()
    {
        ShowAd ("defaultZone");
    }

    public void PlayRewardedAd ()
    {
        ShowAd ("rewardedVideoZone");
    }

    private void ShowAd (string zoneID)
    {
        //Options when we are using a Show Method, we are telling it to call this script if some event triggers, in this case failed or not
        ShowOptions options = new ShowOptions ();
        // The result comes back through this callback once the ad closes.
        options.resultCallback = HandleShowResult;
        Advertisement.Show (zoneID, options);
    }

    //If video playback completes = Finished
    public void HandleShowResult (ShowResult result)
    {
        switch (result) {
        case ShowResult.Finished:
            // Only a finished video grants the reward; a scene object tagged "MM" with DontDestroy
            // must exist.
            GameObject mainMenu = GameObject.FindGameObjectWithTag ("MM");
            mainMenu.GetComponent<DontDestroy> ().RekWon ();
            Debug.Log ("Ad Played till the end");
            break;
        case ShowResult.Skipped:
            Debug.Log ("Ad was skipped");
            break;
        case ShowResult.Failed:
            Debug.Log ("The ad failed to play");
            break;
        }
    }
}
