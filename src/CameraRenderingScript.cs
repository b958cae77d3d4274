/*
 * Culls layers 25 to 31 beyond 10 to 100 units; other layers stay zero, which means the far clip
 * plane.
 */
using UnityEngine;

public class CameraRenderingScript : MonoBehaviour 
{
	void Start () 
	{
		float[] distances = new float[32];
		
		distances[25] = 10f;
		distances[26] = 15f;
		distances[27] = 20f;
		distances[28] = 40f;
		distances[29] = 50f;
		distances[30] = 75f;
		distances[31] = 100f;
		
		GetComponent<Camera>().layerCullDistances = distances;
	}
}
