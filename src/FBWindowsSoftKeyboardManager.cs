/*
 * Asks the Facebook SDK to open the soft keyboard and writes the outcome to the assigned logger. A
 * null or failed response is logged as an error; otherwise each result field is logged in turn.
 */
using UnityEngine;
using Facebook.Unity;
public class FBWindowsSoftKeyboardManager : MonoBehaviour
{
    public FBWindowsLogsManager Logger;

    public void SetSoftKeyboardOpenButton()
    {
        FB.SetSoftKeyboardOpen(true, "CALLBACK_VALUE", CallbackSetSoftKeyboardOpen);
    }

    void CallbackSetSoftKeyboardOpen(ISoftKeyboardOpenResult result)
    {
        if (result == null)
        {
            Logger.AppendError("Null Response");
            return;
        }
        if (result.Error != null) {
            Logger.AppendError(result.Error);
            return;
        }
        Logger.AppendResult("Open value: " + result.State);
        Logger.AppendResult("Height value set: " + result.HeightRatio);
        Logger.AppendResult("CallbackID value: " + result.CallbackID);
        Logger.AppendResult("RawResult value: " + result.RawResult);
        // The callback ID goes to the message log as well as to the results list.
        Logger.AppendMessage(result.CallbackID);
    }
}
