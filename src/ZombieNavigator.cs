/*
 * A RAIN behavior that gets the parent's RAINAgent agent at init and, while Space is held, moves
 * it by the frame's delta time; Act always returns true.
 */
using System;
using RAIN.Core;
using UnityEngine;

[Serializable]
public class ZombieNavigator : AIBehavior
{
	private Agent ag;

	public override void InitBehavior(Agent actor)
	{
		var parent = transform.parent;
		ag = ((RAINAgent)parent.GetComponent(typeof(RAINAgent))).Agent;
	}

	public override void Update()
	{
		if (Input.GetKey(KeyCode.Space))
		{
			ag.Move(Time.deltaTime);
			print("MOVE !");
		}
	}

	public override bool Act(Agent actor, float deltaTime)
	{
		return true;
	}
}
