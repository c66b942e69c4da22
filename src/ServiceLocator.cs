using UnityEngine;

/// <summary>
/// Finds the scene's instance of a service component.
/// </summary>
public class ServiceLocator
{
	public static ServiceLocator Instance = new ServiceLocator();

	public T GetService<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}
}
