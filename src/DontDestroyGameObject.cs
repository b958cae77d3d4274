/*
 * Keeps the GameObject holding this component alive across scene loads.
 */
using UnityEngine;

public class DontDestroyGameObject : MonoBehaviour {

	void Awake () 
    {
	    DontDestroyOnLoad(this);
	}
}
