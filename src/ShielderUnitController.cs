/*
 * A unit controller that looks up the ShielderWeapon on its own object at Awake.
 */
using UnityEngine;

public class ShielderUnitController : BasicUnitController
{
    private ShielderWeapon weapon;

    private void Awake()
    {
        weapon = GetComponent<ShielderWeapon>();
    }
}
