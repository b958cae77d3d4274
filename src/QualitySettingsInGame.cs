/*
 * Picks a quality tier from the GPU memory size once at start, stores it in StaticVariables, then
 * applies a Unity quality level from that tier.
 */
using UnityEngine;

public class QualitySettingsInGame : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Example: 768 MB fails this test and passes the next one, giving Medium.
		if (SystemInfo.graphicsMemorySize <= 512)
		{
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.Low;
		}
		else if (SystemInfo.graphicsMemorySize <= 1024)
		{
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.Medium;	
		}
		else
		{
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.HighEnd;
		}
		SetQualitySettings();
	}
	
	void SetQualitySettings()
	{
		switch (StaticVariables.mDeviceQuality)
		{
		case eDEVICEQUALITY.Low:
			QualitySettings.SetQualityLevel(0);
			break;
		
		case eDEVICEQUALITY.Medium:
			// Medium and HighEnd both apply level 3.
			QualitySettings.SetQualityLevel(3);
			break;

		case eDEVICEQUALITY.HighEnd:
			QualitySettings.SetQualityLevel(3);
			break;
		}
	}
}
