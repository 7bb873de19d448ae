/*
 * Payload sent to a newly possessed object, naming the previous one.
 */
using UnityEngine;

[System.Serializable]
public struct PossessEvent
{
    public GameObject oldPossessed;
    public GameObject possessed;
}
