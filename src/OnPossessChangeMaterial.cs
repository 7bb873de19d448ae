/*
 * Swaps each listed renderer to matB on possession and to matA on depossession, and while this
 * object is the player's unit writes it into PossessionManager.possessed every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class OnPossessChangeMaterial : MonoBehaviour,
						   Event.ILocalAction<PossessEvent>,
						   Event.ILocalAction<DepossessEvent>
{
	[System.Serializable]
	public struct SkinChange
	{
		public Renderer renderer;
		public Material matA;
		public Material matB;
	}

	public List<SkinChange> changes;
	private Allegiance.Ownership owner;

	private void Start ()
	{
		owner = GetComponent<BasicWeapon>().owner;
	}

	public void OnEvent(PossessEvent arg)
	{
		changes.ForEach(s => s.renderer.material = s.matB);
	}

	public void OnEvent(DepossessEvent arg)
	{
		changes.ForEach(s => s.renderer.material = s.matA);
	}


	void Update()
    {
        // The null check must come first, since reading gameObject from a missing unit would
        // throw.
        if (Singleton<PlayerManager>.I.unit != null && gameObject == Singleton<PlayerManager>.I.unit.gameObject)
        {
            Singleton<PossessionManager>.I.possessed = gameObject;
        }
    }
}
