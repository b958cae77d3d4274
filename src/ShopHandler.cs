/*
 * Runs a three-page shop panel for store, cash and gems. OnButtonClick blocks input, records the
 * target page and, after 0.15 s, calls a handler by name. SetSelectedPage then toggles the page
 * and tab objects, fills the visible page's labels from ExternalInterfaceHandler, updates the
 * Prev/Next arrows and re-enables input. The isTouch flag keeps a second tap from queuing another
 * call during that delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour 
{
	public GameObject obj_StoreSelected,obj_StoreUnselected;
	public GameObject obj_CashSelected,obj_CashUnselected;
	public GameObject obj_GemsSelected,obj_GemsUnselected;
	public GameObject obj_Store,obj_Cash,obj_Gem;
	public GameObject obj_Prev,obj_Next;

	[Header("STORE")]
	public Text txt_Levels_Buy;
	public Text txt_Vehicles_Buy,txt_LevelsVehicles_Buy,txt_NoAds_Buy;

	[Header("GEMs")]
	public Text txt_Gem_1;
	public Text txt_Gem_2,txt_Gem_3;

	[Header("GECASH")]
	public Text txt_Cash_1;
	public Text txt_Cash_2,txt_Cash_3;

	public int iSelectedPage = 1;//1 - Store, 2 - Cash, 3 - Gems
	/// <summary>
	/// This is false from a recognised tap until the delayed handler runs. Names that match no
	/// branch leave it unchanged.
	/// </summary>
	bool isTouch = true;

	/// <summary>
	/// Shows the page of iSelectedPage with its selected tab and the other two tabs unselected,
	/// fills that page's labels and sets Prev/Next. It also re-enables input.
	/// </summary>
	public void SetSelectedPage () 
	{
		obj_Store.SetActive(iSelectedPage == 1);
		obj_Cash.SetActive(iSelectedPage == 2);
		obj_Gem.SetActive(iSelectedPage == 3);

		obj_StoreSelected.SetActive(iSelectedPage == 1);
		obj_CashSelected.SetActive(iSelectedPage == 2);
		obj_GemsSelected.SetActive(iSelectedPage == 3);

		obj_StoreUnselected.SetActive(iSelectedPage != 1);
		obj_CashUnselected.SetActive(iSelectedPage != 2);
		obj_GemsUnselected.SetActive(iSelectedPage != 3);

		if (iSelectedPage == 1) SetData_Store();
		else if (iSelectedPage == 2) SetData_Cash();
		else SetData_Gem();
		CheckForNextPrev();

		isTouch = true;
	}

	public void OnButtonClick(string btnName)
	{
		if(!isTouch)
			return;
		if (btnName == "Prev") {
			isTouch = false;
			// Invoke finds these methods by their string names, so renaming OnPrev, OnNext,
			// SetSelectedPage or OnClose without updating the strings stops the calls.
			Invoke ("OnPrev", 0.15f);
		} else if (btnName == "Next") {
			isTouch = false;
			Invoke ("OnNext", 0.15f);
		} else if (btnName == "Store") {
			isTouch = false;
			iSelectedPage = 1;
			Invoke ("SetSelectedPage", 0.15f);
		} else if (btnName == "Gem") {
			isTouch = false;
			iSelectedPage = 3;
			Invoke ("SetSelectedPage", 0.15f);
		} else if (btnName == "Cash") {
			isTouch = false;
			iSelectedPage = 2;
			Invoke ("SetSelectedPage", 0.15f);
		} else if (btnName == "Back") {
			// Back leaves isTouch false, since OnClose does not reset it.
			isTouch = false;
			Debug.Log("CLOSE");
			Invoke ("OnClose", 0.15f);
		}
	}

	void OnClose()
	{
		Debug.Log("CLOSEEEEEE");
		CommonUIHandler.Instance.CloseStorePage();
	}

	void OnPrev(){
		// At the lower bound SetSelectedPage is skipped, so input is re-enabled here.
		isTouch = true;
		if (iSelectedPage <= 1)
			return;
		--iSelectedPage;
		SetSelectedPage();
	}

	void OnNext(){
		// Same as OnPrev, at page 2.
		isTouch = true;
		// Next only moves from page 1 to page 2. From page 2 or 3 it just re-enables input and
		// returns.
		if (iSelectedPage >= 2)
			return;
		++iSelectedPage;
		SetSelectedPage();
	}

	/// <summary>
	/// Both arrows are shown first. Prev is then hidden on page 1 and Next on page 2, so page 3
	/// keeps both.
	/// </summary>
	void CheckForNextPrev()
	{
		obj_Prev.SetActive(true);
		obj_Next.SetActive(true);
		if (iSelectedPage == 1)
		{
			obj_Prev.SetActive(false);
		}
		else if (iSelectedPage == 2)
		{
			obj_Next.SetActive(false);
		}
	}

	void SetData_Store()
	{
		// The label is skipped if its reference is unassigned. Indices used: levels 2, levels plus
		// vehicles 3, vehicles 1, no-ads 0.
		if(txt_Levels_Buy) txt_Levels_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
		if(txt_LevelsVehicles_Buy) txt_LevelsVehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
		if(txt_Vehicles_Buy) txt_Vehicles_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
		if(txt_NoAds_Buy) txt_NoAds_Buy.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(0);
	}

	void SetData_Gem()
	{
		// The gem and cash pages both use indices 2, 3 and 1, in that order.
		if(txt_Gem_1) txt_Gem_1.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
		if(txt_Gem_2) txt_Gem_2.text ="" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
		if(txt_Gem_3) txt_Gem_3.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
	}

	void SetData_Cash()
	{
		if(txt_Cash_1) txt_Cash_1.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
		if(txt_Cash_2) txt_Cash_2.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(3);
		if(txt_Cash_3) txt_Cash_3.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
	}
}
