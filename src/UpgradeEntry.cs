/*
 * Serializable price of one upgrade step; building upgrade assets hold lists of these.
 */
using System;

[Serializable]
public class UpgradeEntry
{
    public int Price;
}
