/*
 * Returns, as a new array, the inspector-set animals whose isActive is false; the array is empty
 * when none match.
 */
using System;
using UnityEngine;

public class AnimalManager : MonoBehaviour
{
    public static AnimalManager Instance;

    [SerializeField] private MyanimalAi[] animals;

    private void Awake()
    {
        Instance = this;
    }

    public MyanimalAi[] GetTrappedAnimalsLeft()
    {
        return Array.FindAll(animals, animal => !animal.isActive);
    }
}
