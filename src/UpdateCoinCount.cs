/*
 * Shows the coin total, or the diamond total when isDiamond is set, in a UI Text: Awake reads the
 * total once, and Update polls the static totals every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour {

    public Text _CoinText;
    int currentCoinVal = -1;
    public bool isDiamond = false;
    void Awake() {
        if (_CoinText == null) {
            _CoinText = GetComponent<Text>();
        }
        currentCoinVal = StaticVariables.iTotalCoins;
        // Diamond mode replaces the coin value read just above.
        if (isDiamond) {
            currentCoinVal = StaticVariables.iTotalDiamond;
        }
        _CoinText.text = string.Empty + currentCoinVal;
    }
    void Update() {
        if (isDiamond) {
            // The text is rewritten only when the total differs from the cached value.
            if (currentCoinVal != StaticVariables.iTotalDiamond) {
                currentCoinVal = StaticVariables.iTotalDiamond;
                _CoinText.text = string.Empty + currentCoinVal;
            }
        }
        else {
            if (currentCoinVal != StaticVariables.iTotalCoins) {
                currentCoinVal = StaticVariables.iTotalCoins;
                _CoinText.text = string.Empty + currentCoinVal;
            }
        }
    }
}
