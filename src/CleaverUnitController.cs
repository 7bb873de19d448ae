/*
 * A unit controller whose attack hands off to the CleaverWeapon on the same object.
 */
using UnityEngine;

public class CleaverUnitController : BasicUnitController
{
    public CleaverWeapon weapon;

    private void Awake()
    {
        weapon = GetComponent<CleaverWeapon>();
    }

    public override void Attack()
    {
        weapon.Cleave();
    }
}
