/*
 * Checks the small rules the game builds on: Ticker timing, Singleton lookup and creation, event
 * delivery order, Pool's delayed delete and the AllowedLayer test on LayerMask. Ticker and
 * LayerMask need no scene; the others load Empty first so static engine state is reset.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void TickerTicksOncePerCallKeepsTheLeftoverAndWaitsOutDelays()
	{
		var ticks = 0;
		var ticker = new Ticker(1, 1);
		ticker.onTick.AddListener(() => ticks++);
		// 1.5 fires nothing and 0.8 more fires once, carrying 0.3 over; after a delay of 2, 2.5
		// fires nothing and 3.2 fires only once, leaving tick at 3.
		ticker.Tick(1.5f);
		Assert.Equal(0, ticks);
		ticker.Tick(0.8f);
		Assert.Equal(1, ticks);
		Assert.Equal(0.3f, ticker.tick, 4);
		ticker.DelayTick(2);
		ticker.Tick(2.5f);
		Assert.Equal(1, ticks);
		ticker.Tick(3.2f);
		Assert.Equal(2, ticks);
		Assert.Equal(3f, ticker.tick, 4);
	}

	[Fact]
	public void SingletonFindsItsObjectOrMakesOne()
	{
		Game.Load("Empty");
		var placed = new GameObject("Placed").AddComponent<PossessionManager>();
		Assert.Same(placed, Singleton<PossessionManager>.I);
		Assert.False(Singleton<DelayedAction>.HasInstance);
		var made = Singleton<DelayedAction>.I;
		Assert.True(made);
		Assert.Equal(nameof(DelayedAction), made.name);
		Assert.Same(made, Singleton<DelayedAction>.I);
	}

	class Listener : MonoBehaviour, Event.ILocalAction<string>
	{
		public static readonly List<string> heard = new List<string>();
		/// <summary>
		/// Records the receiving object's name with each event, so delivery order can be compared.
		/// </summary>
		public void OnEvent(string arg) => heard.Add(name + ":" + arg);
	}

	[Fact]
	public void EventsReachLocalHandlersThenGlobalOnes()
	{
		Game.Load("Empty");
		Listener.heard.Clear();
		var parent = new GameObject("parent");
		parent.AddComponent<Listener>();
		var child = new GameObject("child");
		child.transform.parent = parent.transform;
		var childListener = child.AddComponent<Listener>();
		var grandchild = new GameObject("grandchild");
		grandchild.transform.parent = child.transform;
		Event.Action<string> global = arg => Listener.heard.Add("global:" + arg);
		Event.Of<string>.OnGlobalEvent += global;

		// Execute reaches the target alone, so the grandchild hears nothing; ExecuteHierarchy
		// stops at the nearest enabled listener, the child for c and the parent for d once the
		// child is off; of these calls only ExecuteAll reached the global handler.
		Event.Of<string>.Execute(child, "a");
		Event.Of<string>.Execute(grandchild, "b");
		Event.Of<string>.ExecuteHierarchy(grandchild, "c");
		childListener.enabled = false;
		Event.Of<string>.ExecuteHierarchy(grandchild, "d");
		Event.Of<string>.ExecuteAll(parent, "e");
		Event.Of<string>.OnGlobalEvent -= global;

		Assert.Equal(new[] { "child:a", "child:c", "parent:d", "parent:e", "global:e" }, Listener.heard);
	}

	[Fact]
	public void PoolDeletesAfterTheDelayThroughDelayedAction()
	{
		Game.Load("Empty");
		var obj = new GameObject("Doomed");
		// Deleted after 1 s: still there at 0.9 s, gone by 1.1 s.
		Pool.Del(obj, 1);
		Game.Seconds(0.9f);
		Assert.True(obj);
		Game.Seconds(0.2f);
		Assert.True(obj == null);
	}

	[Fact]
	public void AllowedLayerIsTrueOnlyForLayersInTheMask()
	{
		// Enemy is bit 2 and Environment bit 3, so the mask is 12; Player is bit 1, outside it.
		LayerMask mask = LayerMask.GetMask("Enemy", "Environment");
		Assert.True(mask.AllowedLayer(LayerMask.NameToLayer("Enemy")));
		Assert.True(mask.AllowedLayer(LayerMask.NameToLayer("Environment")));
		Assert.False(mask.AllowedLayer(LayerMask.NameToLayer("Player")));
	}
}
