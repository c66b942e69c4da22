/*
 * Drives the privacy-policy UI. On Start it picks the test or release popup, open and close toggle
 * the whole canvas, and two link methods open fixed URLs through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyUI : MonoBehaviour
{
	private void Start()
	{
		SelectCorrectPopup();
	}

	private void SelectCorrectPopup()
	{
		// Exactly one popup ends up active. When isRelease is true, releasePopup shows and
		// testPopup hides; when false, the reverse happens.
		testPopup.SetActive(!isRelease);
		releasePopup.SetActive(isRelease);
	}

	public void OpenPrivacyPolicyPopUP()
	{
		canvas.SetActive(true);
	}

	private void OnValidate()
	{
	}

	public void ClosePrivacyPolicyPopUP()
	{
		canvas.SetActive(false);
	}

	public void GOTOPrivacyPolicyLink()
	{
		Application.OpenURL(PRIVACY_POLICY);
	}

	public void GoToTermsOfService()
	{
		Application.OpenURL(TERMS_OF_SERVICE);
	}

	public const string PRIVACY_POLICY = "https://studio.example/privacy.html";

	public const string TERMS_OF_SERVICE = "https://studio.example/privacy.html";

	[SerializeField]
	private GameObject canvas;

	[SerializeField]
	private Image panel;

	[SerializeField]
	private RectTransform privacyPolicyPopup;

	/// <summary>
	/// Read only when SelectCorrectPopup runs, so changing it afterwards leaves the shown popup
	/// unchanged.
	/// </summary>
	[SerializeField]
	private bool isRelease;

	[SerializeField]
	private GameObject testPopup;

	[SerializeField]
	private GameObject releasePopup;
}
