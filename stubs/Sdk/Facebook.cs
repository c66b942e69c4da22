// Stand-in for the Facebook SDK (Facebook.Unity) and its example log window: the soft keyboard call answers at once.
using System.Collections.Generic;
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
		public static bool SoftKeyboardOpen { get; private set; }

		public static void SetSoftKeyboardOpen(bool open, string callbackId, FacebookDelegate<ISoftKeyboardOpenResult> callback)
		{
			SoftKeyboardOpen = open;
			callback?.Invoke(new SoftKeyboardOpenResult(open, callbackId));
		}

		private class SoftKeyboardOpenResult : ISoftKeyboardOpenResult
		{
			public SoftKeyboardOpenResult(bool state, string callbackId)
			{
				State = state;
				CallbackID = callbackId;
				RawResult = "{\"open\":" + (state ? "true" : "false") + ",\"height_ratio\":0,\"callback_id\":\"" + callbackId + "\"}";
			}

			public string Error => null;
			public string RawResult { get; }
			public bool State { get; }
			public float HeightRatio => 0f;
			public string CallbackID { get; }
		}
	}
}

public class FBWindowsLogsManager : MonoBehaviour
{
	public readonly List<string> Lines = new List<string>();

	public void AppendResult(string text)
	{
		Append("Result: " + text);
	}

	public void AppendError(string text)
	{
		Append("Error: " + text);
	}

	public void AppendMessage(string text)
	{
		Append(text);
	}

	private void Append(string line)
	{
		Lines.Add(line);
		Debug.Log(line);
	}
}
