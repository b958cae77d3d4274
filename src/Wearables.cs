/*
 * Serializable group of boolean flags, each false by default, shown together as one field in the
 * Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class Wearables
{
	public bool Gun 			= false;
	public bool Hat 			= false;
	public bool Suitcase  		= false;
	public bool Headphone	 	= false;
	public bool Bag 			= false;	
	public bool SuicideBomb 	= false;
	public bool Phone 			= false;

	public bool Sit				= false;
}
