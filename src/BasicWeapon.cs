/*
 * Each frame, moves the weapon object and its first child onto the Player or Enemy physics layer
 * that matches its owner, and caches Health for subclasses.
 */
using UnityEngine;

public class BasicWeapon : MonoBehaviour
{
    public const string PLAYER = "Player";
    public const string ENEMY = "Enemy";
    
    public Allegiance.Ownership owner;
    
    protected Health health;
    
    protected virtual void Awake()
    {
        health = GetComponent<Health>();
    }
    
    protected virtual void Update()
    {
        switch (owner)
        {
            case Allegiance.Ownership.PLAYER:
                gameObject.layer = LayerMask.NameToLayer(PLAYER);
                // The first child gets the same layer so parent and child always share the owner's
                // layer.
                gameObject.transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer(PLAYER);
                break;
            case Allegiance.Ownership.ENEMY:
                gameObject.layer = LayerMask.NameToLayer(ENEMY);
                gameObject.transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer(ENEMY);
                break;
            default:
                // Any other owner value leaves both layers unchanged and sets owner to NONE.
                owner = Allegiance.Ownership.NONE;
                break;
        }
    }
}
