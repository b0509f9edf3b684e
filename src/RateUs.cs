/*
 * Opens the store page built from ConfigureSocial's game name, then records and saves that the
 * player has rated.
 */
using UnityEngine;

public class RateUs : MonoBehaviour 
{
	public void ShowRateUsDialog()
	{
	}

	public void HideRateUsDialog()
	{

	}

	public void Rate()
	{
		Application.OpenURL("market://details?id=" + ConfigureSocial.Instance.gameName);
		GameAnalytics.GetInstance().hasRated = true;
		DataManager.GetInstance().Save();
	}
}
