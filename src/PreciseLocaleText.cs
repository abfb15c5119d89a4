using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is only used for the example scenes. It simply prints the locale information
/// to the screen.
/// </summary>
public class PreciseLocaleText : MonoBehaviour
{
	/// <summary>
	/// Runs once at Start, so a locale change afterwards is not shown. Needs a UI Text component on
	/// this object.
	/// </summary>
	void Start ()
	{
		GetComponent<Text>().text = string.Format ("LANGUAGE ID: {0} \nLANGUAGE: {1} \n REGION: {2} \n CURRENCY CODE: {3} \n CURRENCY SYMBOL: {4}" ,
		                                           PreciseLocale.GetLanguageID (),
		                                           PreciseLocale.GetLanguage (),
		                                           PreciseLocale.GetRegion (),
		                                           PreciseLocale.GetCurrencyCode(),
		                                           PreciseLocale.GetCurrencySymbol());
	}

}
