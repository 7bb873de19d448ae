/*
 * Holds an ownership tag assigned from outside; until it is set, it reads PLAYER, the enum's zero
 * value.
 */
using UnityEngine;

public class ShielderPlate : MonoBehaviour
{
    private Allegiance.Ownership shieldParent;
    public void SetShieldParent(Allegiance.Ownership shield)
    {
        shieldParent = shield;
    }
    public Allegiance.Ownership GetOwnership()
    {
        return shieldParent;
    }
}
