// Stand-in for the Facebook SDK (Facebook.Unity) and its example log window: the soft keyboard request is logged; no answer comes back.
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ISoftKeyboardOpenResult : IResult
	{
		bool State { get; }
		float HeightRatio { get; }
		string CallbackID { get; }
	}

	public static class FB
	{
		public static void SetSoftKeyboardOpen(bool open, string callbackId, FacebookDelegate<ISoftKeyboardOpenResult> callback)
		{
			Debug.Log("FB.SetSoftKeyboardOpen " + open + " " + callbackId);
		}
	}
}

public class FBWindowsLogsManager : MonoBehaviour
{
	public void AppendResult(string text)
	{
		Debug.Log("Result: " + text);
	}

	public void AppendError(string text)
	{
		Debug.Log("Error: " + text);
	}

	public void AppendMessage(string text)
	{
		Debug.Log(text);
	}
}
