/*
 * Each time the object is enabled, sets its Text to the popup string for MoreGames, fetching the
 * Text component once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateMoregamesCount : MonoBehaviour {
    Text _CountText;
	void OnEnable() {
        if (_CountText == null) {
            _CountText = GetComponent<Text>();
        }
        _CountText.text = string.Empty + ExternalInterfaceHandler.Instance.getStringForPopUps (eBUTTON_CALL_STATE.MoreGames);
    }
}
