/*
 * Steers a unit on the NavMesh toward one transform and turns it to face another, about the
 * vertical axis only, while PlayerManager.I.unit is set.
 */
using UnityEngine;
using UnityEngine.AI;

public class BasicUnitController : UnitController
{
    protected NavMeshAgent _nav;
    [SerializeField] private Transform target;
    [SerializeField] private Transform focus;
    public override Transform lookTarget
    {
        get { return focus; }
        set { focus = value;}
    }
    public override Transform moveTarget
    {
        get { return target; }
        set { target = value;}
    }

    protected virtual void Start()
    {
        _nav = GetComponent<NavMeshAgent>();
    }
    protected virtual void Update()
    {
        // While PlayerManager has no unit set, the unit neither moves nor turns.
        if (PlayerManager.I.unit != null)
        {
            if (moveTarget)
            {
                // The destination is refreshed every frame, so a moving target is followed.
                _nav.SetDestination(moveTarget.position);
            }
            if (focus)
            {
                transform.LookAt(focus);
                // LookAt can tilt the body toward a higher or lower target; keeping only the yaw
                // angle keeps the unit upright.
                Vector3 forward = transform.rotation.eulerAngles;
                forward.x = 0; forward.z = 0;
                transform.rotation = Quaternion.Euler(forward);
            }
        }
    }

    public override void Attack(){return;}
}
