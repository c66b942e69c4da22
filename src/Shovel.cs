/*
 * Component that only carries a Weapon; the player's one has no tiers.
 */
using UnityEngine;

public class Shovel : MonoBehaviour
{
    public Weapon Weapon;
}
