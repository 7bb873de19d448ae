/*
 * Payload sent to an object losing possession, naming its replacement.
 */
using UnityEngine;

[System.Serializable]
public struct DepossessEvent
{
    public GameObject newPossessed;
    public GameObject depossessed;
}
