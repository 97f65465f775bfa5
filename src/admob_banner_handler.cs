/*
 * On mouse release over this object's collider, shows both ad banners through the admob_script on
 * the Main Camera object.
 */
using UnityEngine;

public class admob_banner_handler : MonoBehaviour
{
    GameObject gameObject_Admob;
    admob_script admobScript;
	void Start ()
    {
        gameObject_Admob = GameObject.Find("Main Camera");
        admobScript = gameObject_Admob.GetComponent<admob_script>();
	}

    void OnMouseUp()
    {
        admobScript.ShowTopBanner();
        admobScript.ShowBottomBanner();
    }
}
