/*
 * Pairs an integer damage amount with an owner GameObject, copied by value.
 */
using UnityEngine;

public struct DamagePackage
{
    public int Damage;
    /// <summary>
    /// Null in a default-constructed package.
    /// </summary>
    public GameObject Owner;
}
