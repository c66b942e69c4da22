/*
 * Initializes Unity Gaming Services in the production environment, and exposes IsLoading so
 * callers can poll until initialization finishes.
 */
using UnityEngine;
using Unity.Services.Core;
using Unity.Services.Core.Environments;

public class GamingServices : MonoBehaviour
{
    [HideInInspector]
    public bool IsLoading;
    private const string k_Environment = "production";

    public void Initialize()
    {
        if (UnityServices.State != ServicesInitializationState.Initialized)
        {
            IsLoading = true;
            var options = new InitializationOptions().SetEnvironmentName(k_Environment);

            // ContinueWith clears the flag whether the task succeeded or failed.
            UnityServices.InitializeAsync(options).ContinueWith(task => IsLoading = false);
        }
        else
        {
            IsLoading = false;
        }
    }
}
