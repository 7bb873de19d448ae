using UnityEngine;

/// <summary>
/// Behaviour of an enemy unit (instead of a player unit).
/// 
/// Each enemy unit must have one of these and this serves as
/// the base class for all unit behaviours.
/// 
/// Dynamically generated targets for routing direction travel
/// and aiming.
/// 
/// This is not meant to be a fully separated, and as such, a general
/// "brain" component underlying all AI systems.
/// </summary>
public class EnemyBehaviour : MonoBehaviour
{
	[SerializeField, HideInInspector]
	protected UnitController _unit;
	public UnitController unit
	{
		get
		{
			// Lazily fetched so subclasses can use unit before it is serialized.
			if (!_unit)
				_unit = GetComponent<UnitController>();
			return _unit;
		}
	}

	[SerializeField, HideInInspector]
	protected Transform _follow;
	public Transform follow
	{
		get
		{
			if (!_follow)
				_follow = new GameObject(name + " - Follow").transform;
			return _follow;
		}
	}

	public void DestroyFollowTarget ()
	{
		if (_follow)
			Destroy(_follow.gameObject);
	}

	[SerializeField, HideInInspector]
	protected Transform _look;
	public Transform look
	{
		get
		{
			if (!_look)
				_look = new GameObject(name + " - Look").transform;
			return _look;
		}
	}

	public void DestroyLookTarget ()
	{
		if (_look)
			Destroy(_look.gameObject);
	}

	/// <summary>
	/// False when there is no UnitController, so a missing unit never counts as the player.
	/// </summary>
	public bool isPlayerControlled =>
		unit && Singleton<PlayerManager>.I.unit == unit;

	/// <summary>
	/// Subclasses overriding this must call the base so the follow and look objects are destroyed.
	/// </summary>
	protected virtual void OnDestroy ()
	{
		if (_follow)
			Destroy(_follow.gameObject);
		if (_look)
			Destroy(_look.gameObject);
	}

}
