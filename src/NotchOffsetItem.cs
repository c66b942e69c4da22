/*
 * Serializable entry pairing an object name with an isSides flag, listed by NotchOffsetManager.
 */
using System;

[Serializable]
public class NotchOffsetItem
{
    public string objectName;
    public bool isSides;
}
