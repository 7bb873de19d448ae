/*
 * Serializable event payload holding a Health reference.
 */
using UnityEngine;

[System.Serializable]
public struct DeathEvent
{
    public Health health;
}
