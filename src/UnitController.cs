/*
 * Contract for controllable units: an attack action plus look and move targets.
 */
using UnityEngine;

public abstract class UnitController : MonoBehaviour
{
    public abstract void Attack();
    public abstract Transform lookTarget { get; set; }
    public abstract Transform moveTarget { get; set; }
}
