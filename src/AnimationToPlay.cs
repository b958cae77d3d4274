/*
 * Serializable set of boolean flags, each false by default, which the Unity inspector shows and
 * edits together as one field.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationToPlay
{
	public bool Idle					= false;
	public bool Walk 					= false;
	public bool Run 					= false;
	
	public bool InjuredWalk				= false;
	public bool InjuredRun 				= false;
	
	public bool ShootPlayer 			= false;
	public bool Alert					= false;
	public bool TalkingInPhone 			= false;
	public bool TalkAndWalkInPhone 		= false;
}
