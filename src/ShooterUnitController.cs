using UnityEngine;

/// <summary>
/// Controls the shooting weapon of a unit
/// </summary>
public class ShooterUnitController : BasicUnitController
{
    public ShooterWeapon weapon;

    private void Awake()
    {
        // Replaces any weapon set in the Inspector. Shoot needs it on this GameObject.
        weapon = GetComponent<ShooterWeapon>();
    }

    public override void Attack()
    {
        weapon.Shoot();
    }
}
