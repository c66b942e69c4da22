/*
 * Registers itself as the static Instance on Awake, then on Start opens the privacy policy popup
 * once, which IsShown then reports.
 */
using UnityEngine;

public class GDPRService : MonoBehaviour
{
	private void Awake()
	{
		Instance = this;
	}

	public bool IsShown()
	{
		return isConsentDialogShown;
	}

	private void Start()
	{
		CheckToOpen();
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnMaxSdkInitialised(MaxSdkBase.SdkConfiguration sdkConfiguration)
	{
	}

	private void CheckToOpen()
	{
		if (!isConsentDialogShown)
		{
			// Stays true once set, even after the popup closes.
			isConsentDialogShown = true;
			privacyPolicyUI.OpenPrivacyPolicyPopUP();
		}
	}

	public static GDPRService Instance;

	public static string PRIVACY_POLICY;

	[SerializeField]
	private PrivacyPolicyUI privacyPolicyUI;

	private bool isConsentDialogShown;
}
