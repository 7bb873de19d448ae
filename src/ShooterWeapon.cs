/*
 * Ranged weapon that fires one bullet per shot animation and each frame applies its owner to
 * health and to either ShooterAI or PlayerManager.
 */
using UnityEngine;

public class ShooterWeapon : BasicWeapon
{
    [SerializeField]
    private AudioSource shoot;
    /// <summary>
    /// Serves as both the animator trigger and the state name that blocks repeat shots.
    /// </summary>
    public const string SHOOT = "Shoot";
    [SerializeField]
    private BulletBehaviour bulletPrefab;
    [SerializeField]
    private Transform bulletOutletPoint;
    private Animator shooterAnim;

    private ShooterAI enemyPsyche;

    protected override void Awake()
    {
        base.Awake();
        shooterAnim = GetComponent<Animator>();
        enemyPsyche = GetComponent<ShooterAI>();
    }

    protected override void Update()
    {
        base.Update();
        if (owner == Allegiance.Ownership.ENEMY)
        {
            enemyPsyche.enabled = true;
            health.owner = Allegiance.Ownership.ENEMY;
        }
        else if (owner == Allegiance.Ownership.PLAYER)
        {
            PlayerManager.I.unit = GetComponent<ShooterUnitController>();
            health.owner = Allegiance.Ownership.PLAYER;
        }
    }
    public void Shoot()
    {
        // While layer 0 is already in the Shoot state, calls do nothing, so the fire rate is
        // bounded by the animation.
        if (!shooterAnim.GetCurrentAnimatorStateInfo(0).IsName(SHOOT))
        {
            shoot.Play();
            shooterAnim.SetTrigger(SHOOT);
            BulletBehaviour currentBullet = Instantiate(
                bulletPrefab,
                bulletOutletPoint.position,
                bulletOutletPoint.transform.rotation);
            // The bullet copies the shooter's owner at spawn, so later owner changes don't reach
            // bullets already fired.
            currentBullet.owner = owner;
        }
    }
}
