/*
 * Shield weapon that each frame passes its owner to its force field and applies it to health and
 * to either ShielderAI or PlayerManager.
 */
using UnityEngine;

public class ShielderWeapon : BasicWeapon
{
    [SerializeField]
    private ForceField forceField = null;

    private ShielderAI enemyPsyche;

    protected override void Awake()
    {
        base.Awake();
        enemyPsyche = GetComponent<ShielderAI>();
    }

    protected override void Update()
    {
        base.Update();
        forceField.owner = owner;
        // Without a ShielderAI component, the enemy branch is skipped and health.owner is left as
        // it was.
        if (owner == Allegiance.Ownership.ENEMY && enemyPsyche != null)
        {
            enemyPsyche.enabled = true;
            health.owner = Allegiance.Ownership.ENEMY;
        }
        else if (owner == Allegiance.Ownership.PLAYER)
        {
            PlayerManager.I.unit = GetComponent<ShielderUnitController>();
            health.owner = Allegiance.Ownership.PLAYER;
        }
    }
}
