/*
 * Keeps one persistent object across scene loads and counts calls on it: every third DeathTracker
 * call plays an ad through the AdManager on the object tagged Game, every second DeathAds call
 * shows an interstitial 8.1 seconds later, and every fifteenth RekWon call adds 10000 to the saved
 * points and plays a sound.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    bool created = false;
    int DeathCount = 0;
    int DeathAd = 0;
    int RekW = 0;

    static DontDestroy _instance;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }
    public void reklamBas()
    {
        ReklamScript.InsterstitialGoster();
    }
    public void DeathTracker()
    {
        DeathCount++;
        if (DeathCount == 3)
        {
            DeathCount = 0;
            GameObject Game = GameObject.FindGameObjectWithTag("Game");
            Game.GetComponent<AdManager>().PlayAd();
        }
    }
    public void DeathAds()
    {
        DeathAd++;
        if (DeathAd == 2)
        {
            DeathAd = 0;
            // Invoke finds reklamBas by its name string, so renaming that method would stop this
            // delayed ad.
            Invoke("reklamBas", 8.1f);
        }
    }
    public void RekWon()
    {
        RekW++;
        if (RekW == 15)
        {
            RekW = 0;
            int points = PlayerPrefs.GetInt("points", 0);
            points += 10000;
            PlayerPrefs.SetInt("points", points);
            AudioSource asc = GetComponent<AudioSource>();
            asc.Play();
        }
    }

}
