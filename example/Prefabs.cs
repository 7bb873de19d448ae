using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The game's prefabs, built in code with blank placeholder art. They are templates: only their
/// copies wake and run.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// The tests compare the body's material with these fields by reference, so each must stay one
	/// shared instance.
	/// </summary>
	public static readonly Material plain = new Material { name = "Plain" };
	public static readonly Material possessed = new Material { name = "Possessed" };
	/// <summary>
	/// Static initializers run in the order written. The materials, bullet and corpse must come
	/// before the units that read them, or those reads give null.
	/// </summary>
	public static readonly GameObject bullet = MakeBullet();
	public static readonly GameObject wisp = MakeWisp();
	public static readonly GameObject corpse = MakeCorpse();
	public static readonly GameObject shooter = MakeShooter();
	public static readonly GameObject cleaver = MakeCleaver();
	public static readonly GameObject shielder = MakeShielder();

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default)
	{
		var child = new GameObject(name);
		// The parent is set first. In Unity's model, setting parent keeps the world position, so a
		// localPosition set beforehand would not stay relative to the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static GameObject MakeBullet()
	{
		var bullet = new GameObject("Bullet") { isPrefab = true };
		bullet.AddComponent<Collider>().radius = 0.2f;
		bullet.AddComponent<HealthDelta>().delta = -10;
		bullet.AddComponent<BulletBehaviour>();
		return bullet;
	}

	static GameObject MakeWisp()
	{
		var wisp = new GameObject("Wisp") { isPrefab = true };
		wisp.AddComponent<Rigidbody>();
		wisp.AddComponent<Collider>().radius = 0.5f;
		wisp.AddComponent<PossessBullet>();
		return wisp;
	}

	static GameObject MakeCorpse()
	{
		var corpse = new GameObject("Corpse") { isPrefab = true };
		var explosion = corpse.AddComponent<CorpseExplosion>();
		explosion.rigidbodies = new List<Rigidbody>();
		for (var i = 0; i < 4; i++)
		{
			// The parts sit a quarter turn apart, 0.5 from the center: (0,0,0.5), (0.5,0,0),
			// (0,0,-0.5), (-0.5,0,0).
			var part = Child(corpse, "Part " + i, Quaternion.Euler(new Vector3(0, 90 * i, 0)) * new Vector3(0, 0, 0.5f));
			explosion.rigidbodies.Add(part.AddComponent<Rigidbody>());
		}
		return corpse;
	}

	/// <summary>
	/// What every unit has: a body, navigation, an animator, health, possession and death handling.
	/// </summary>
	static GameObject Unit(string name, string defaultState)
	{
		var unit = new GameObject(name) { isPrefab = true };
		unit.AddComponent<Collider>().radius = 1;
		unit.AddComponent<NavMeshAgent>();
		unit.AddComponent<Animator>().defaultState = defaultState;
		unit.AddComponent<Health>();
		var renderer = unit.AddComponent<Renderer>();
		renderer.material = plain;
		unit.AddComponent<OnPossessAllowPlayerControl>();
		unit.AddComponent<OnPossessChangeMaterial>().changes = new List<OnPossessChangeMaterial.SkinChange>
		{
			new OnPossessChangeMaterial.SkinChange { renderer = renderer, matA = plain, matB = possessed }
		};
		unit.AddComponent<OnPossessFocusCamera>();
		var onDeath = unit.AddComponent<OnDeathMakeCorpse>().Set("death", unit.AddComponent<AudioSource>());
		onDeath.corpsePrefab = corpse;
		// The health test expects the corpse to be gone 3 seconds after death.
		onDeath.corpseLifespan = 3;
		return unit;
	}

	static GameObject MakeShooter()
	{
		var unit = Unit("Shooter", "Idle");
		var outlet = Child(unit, "Outlet", new Vector3(0, 0, 1.5f));
		// The shooter test holds the button for 0.2 s and expects exactly one bullet.
		unit.GetComponent<Animator>().stateLength = 0.3f;
		unit.AddComponent<ShooterWeapon>()
			.Set("shoot", unit.AddComponent<AudioSource>())
			.Set("bulletPrefab", bullet.GetComponent<BulletBehaviour>())
			.Set("bulletOutletPoint", outlet.transform);
		unit.AddComponent<ShooterUnitController>();
		unit.AddComponent<ShooterAI>();
		return unit;
	}

	static GameObject MakeCleaver()
	{
		var unit = Unit("Cleaver", "IdleCleaver");
		var zone = Child(unit, "CleaveZone", new Vector3(0, 0, 1.5f));
		var reach = zone.AddComponent<Collider>();
		reach.radius = 1.5f;
		reach.isTrigger = true;
		// The reach starts disabled. The cleaver test sees it on during a swing and off once idle,
		// so it only hurts mid-swing.
		reach.enabled = false;
		zone.AddComponent<HealthDelta>().delta = -25;
		unit.AddComponent<CleaverWeapon>()
			.Set("cleave", unit.AddComponent<AudioSource>())
			.Set("cleaveZone", zone.AddComponent<CleaveZone>());
		unit.AddComponent<CleaverUnitController>();
		unit.AddComponent<CleaverAI>();
		return unit;
	}

	static GameObject MakeShielder()
	{
		var unit = Unit("Shielder", "Idle");
		var field = Child(unit, "ForceField");
		var reach = field.AddComponent<Collider>();
		reach.radius = 2.5f;
		reach.isTrigger = true;
		unit.AddComponent<ShielderWeapon>()
			.Set("forceField", field.AddComponent<ForceField>().Set("deflect", field.AddComponent<AudioSource>()));
		unit.AddComponent<ShielderUnitController>();
		unit.AddComponent<ShielderAI>();
		return unit;
	}
}
