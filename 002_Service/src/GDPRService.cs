using UnityEngine;

public class GDPRService : MonoBehaviour
{
	private void Awake()
	{
	}

	/// <summary>
	/// Always returns false, so a caller never sees the consent dialog as already shown.
	/// </summary>
	public bool IsShown()
	{
		return false;
	}

	private void Start()
	{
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
	}

	public static GDPRService Instance;

	public static string PRIVACY_POLICY;

	[SerializeField]
	private PrivacyPolicyUI privacyPolicyUI;

	private bool isConsentDialogShown;
}
