// Stand-in for UniWebView: its manager component, which the game removes on Android.
using UnityEngine;

public class UniWebViewManager : MonoBehaviour
{
}
