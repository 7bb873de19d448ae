/*
 * Melee weapon that swings a cleaver on request and keeps its damage zone live until the animator
 * returns to idle; each frame it syncs its owner to the zone, health, and the enemy AI or
 * PlayerManager.
 */
using UnityEngine;

public class CleaverWeapon : BasicWeapon
{
    [SerializeField]
    private AudioSource cleave = null;
    private const string CLEAVE = "Cleave";
    private const string IDLE_CLEAVER = "IdleCleaver";
    [SerializeField]
    private CleaveZone cleaveZone = null;

    private Animator cleaverAnim;

    private CleaverAI enemyPsyche;

    protected override void Awake()
    {
        base.Awake();
        cleaverAnim = GetComponent<Animator>();
        enemyPsyche = GetComponent<CleaverAI>();
    }

    protected override void Update()
    {
        base.Update();
        // Zone ownership is copied every frame, so a change of owner retargets the zone's damage
        // with no further calls.
        cleaveZone.owner = owner;
        if (owner == Allegiance.Ownership.ENEMY)
        {
            enemyPsyche.enabled = true;
            health.owner = Allegiance.Ownership.ENEMY;
        }
        else if (owner == Allegiance.Ownership.PLAYER)
        {
            PlayerManager.I.unit = GetComponent<CleaverUnitController>();
            health.owner = Allegiance.Ownership.PLAYER;
        }
    }
    private void FixedUpdate()
    {
        // The zone stays on from Cleave until animator layer 0 reaches the idle state, which
        // bounds the hit window.
        if (cleaverAnim.GetCurrentAnimatorStateInfo(0).IsName(IDLE_CLEAVER))
        {
            CleaveZone(false);
        }
    }

    public void Cleave()
    {
        // A swing already in the Cleave state can't be restarted, so the sound and trigger don't
        // replay mid-swing.
        if (!cleaverAnim.GetCurrentAnimatorStateInfo(0).IsName(CLEAVE))
        {
            cleave.Play();
            cleaverAnim.SetTrigger(CLEAVE);
            CleaveZone(true);
        }
    }

    void CleaveZone(bool isOn)
    {
        cleaveZone.Hazard(isOn);
    }
}
