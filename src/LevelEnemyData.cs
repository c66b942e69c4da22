/*
 * Holds one level's count of each enemy unit type plus a tower health value, and sums the unit
 * counts.
 */
using System;

[Serializable]
public class LevelEnemyData {
    public int swordmenCount;
    public int archerCount;
    public int horsemenCount;
    public int spearmenCount;
    public int spearHorsemenCount;
    public int griffinRiderCount;
    public int giantCount;
    public int pyromancerCount;
    public int ballistaCount;
    public int towerHealth;

    /// <summary>
    /// Leaves towerHealth out of the sum; for example, 3 swordmen and 2 archers give 5.
    /// </summary>
    public int GetTotal() {
        return swordmenCount + archerCount + horsemenCount + spearmenCount + spearHorsemenCount + griffinRiderCount + giantCount + pyromancerCount + ballistaCount;
    }
}
