/*
 * An asset that holds maximum and current fuel, read and written by the player controller, the
 * fuel bar and refuelling.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Objects/Engine Fuel")]
public class EngineFuel : ScriptableObject
{
    public float maxFuel;
    public float currentFuel;
}
