/*
 * Serializable hero entry whose only data is whether that hero is active.
 */
using System;

[Serializable]
public class HeroSpec
{
    public bool isActive;
}
