/*
 * On mouse press over its collider, shows an interstitial if one is already loaded, otherwise
 * starts a load. In both cases it hides both banners through the admob_script on Main Camera.
 */
using UnityEngine;

public class admob_intersitial_handler : MonoBehaviour 
{
    GameObject gameObject_Admob;
    admob_script admobScript;
	void Start ()
    {
        gameObject_Admob = GameObject.Find("Main Camera");
        admobScript = gameObject_Admob.GetComponent<admob_script>();
	}
    void OnMouseDown()
    {
        if(admobScript.LoadIntersitialAd() == 0)
        {
            admobScript.ShowIntersitialAd();
        }

        admobScript.HideTopBanner();
        admobScript.HideBottomBanner();
    }
}
