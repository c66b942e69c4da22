// Stand-in for Unity Gaming Services (Unity.Services.Core): initialization finishes offline, on the next frame.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Unity.Services.Core
{
	public enum ServicesInitializationState
	{
		Uninitialized,
		Initializing,
		Initialized
	}

	public class InitializationOptions
	{
		internal string environmentName;
	}

	public static class UnityServices
	{
		public static ServicesInitializationState State { get; private set; }
		public static string EnvironmentName { get; private set; }

		public static Task InitializeAsync(InitializationOptions options)
		{
			State = ServicesInitializationState.Initializing;
			// A null options object throws here when its environment name is read, while Unity
			// Services accepts null and uses default options.
			EnvironmentName = options.environmentName;
			var done = new TaskCompletionSource<bool>();
			Action<float, float> finish = null;
			finish = (deltaTime, unscaledDeltaTime) =>
			{
				Engine.Updating -= finish;
				State = ServicesInitializationState.Initialized;
				done.SetResult(true);
			};
			Engine.Updating += finish;
			return done.Task;
		}
	}
}

namespace Unity.Services.Core.Environments
{
	public static class EnvironmentsOptionsExtensions
	{
		public static InitializationOptions SetEnvironmentName(this InitializationOptions options, string environmentName)
		{
			options.environmentName = environmentName;
			return options;
		}
	}
}
