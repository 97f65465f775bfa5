/*
 * Destroys its object four seconds after no camera renders it anymore.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour 
{
	void Start () 
    {
	
	}

    void OnBecameInvisible()
    {
        Destroy(gameObject, 4f);
    }
   
}
