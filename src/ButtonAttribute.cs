using System;

/// <summary>Shows a method as a button in the inspector; no effect at run time.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class ButtonAttribute : Attribute
{
}
