/*
 * Damaging zone whose layer and HealthDelta mask follow its owner each frame, and which is armed
 * or disarmed by toggling its collider.
 */
using UnityEngine;

public class CleaveZone : MonoBehaviour
{
    private const string PLAYER = "Player";
    private const string ENEMY = "Enemy";

    public Allegiance.Ownership owner;
    private Collider cleaveZone;
    private HealthDelta lethality;

    private void Awake()
    {
        cleaveZone = GetComponent<Collider>();
        lethality = GetComponent<HealthDelta>();
    }

    private void Update()
    {

        // A PLAYER zone sits on the Player layer and hurts only the Enemy layer, and the reverse
        // holds for ENEMY; NONE leaves both unchanged.
        if (owner == Allegiance.Ownership.PLAYER)
        {
            gameObject.layer = LayerMask.NameToLayer(PLAYER);
            lethality.affects = LayerMask.GetMask(ENEMY);
        }
        else if (owner == Allegiance.Ownership.ENEMY)
        {
            gameObject.layer = LayerMask.NameToLayer(ENEMY);
            lethality.affects = LayerMask.GetMask(PLAYER);
        }
    }
    public void Hazard(bool isOn)
    {
        cleaveZone.enabled = isOn;
    }
}
