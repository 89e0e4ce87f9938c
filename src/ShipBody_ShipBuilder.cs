/*
 * Keeps a ship's fixtures in a 2D grid and keeps a separate list of the thrusters among them; that
 * list changes only when grid cells are added or destroyed. setThrustersPowerDirection reads the
 * last digit of each thruster's blockInt to give it one linear direction. It uses the thruster's
 * offset from the rigidbody's centre of mass to give it a rotation direction, and then measures
 * movement. calculateDirectionalMovementStats takes over physics stepping and fires each of the
 * six thruster groups for one 0.02 s step. It sends each resulting velocity to the ship stats text
 * area, resets the body between runs and restores FixedUpdate stepping.
 * CreateNewShipFixtures2DArray must run before any fixture is added.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipBody_ShipBuilder : MonoBehaviour
{

	[SerializeField]
	private Rigidbody2D rb2D;

	private ShipFixture_ShipBuilder[,] shipFixtures2DArray;

	[SerializeField]
	private List<ShipFixture_ShipBuilder> list_ShipFixture_ShipBuilder_Thrusters;

	/// <summary>
	/// The list is recreated here, so any thrusters assigned in the inspector are dropped and the
	/// list only holds what addShipFixture_in_index adds later.
	/// </summary>
	void Awake()
	{

		list_ShipFixture_ShipBuilder_Thrusters = new List<ShipFixture_ShipBuilder>();

	}

	/// <summary>
	/// Every flag is cleared first, so each thruster ends with at most one linear flag and at most
	/// one rotation flag.
	/// </summary>
	public void setThrustersPowerDirection()
	{

		for (int i = 0; i < list_ShipFixture_ShipBuilder_Thrusters.Count; i++)
		{

			list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerForward = false;
			list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerReverse = false;
			list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerStrafeRight = false;
			list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerStrafeLeft = false;
			list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerRotateRight = false;
			list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerRotateLeft = false;

			// The last decimal digit of blockInt is the facing: 0 forward, 1 strafe right, 2
			// reverse, 3 strafe left. Any other digit sets no linear flag. For example, blockInt
			// 23 gives 23 % 10 = 3, which is strafe left.
			if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 0)
			{
				list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerForward = true;
			}
			else if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 1)
			{
				list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerStrafeRight = true;
			}
			else if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 2)
			{
				list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerReverse = true;
			}
			else if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 3)
			{
				list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerStrafeLeft = true;
			}

			// The offset is recomputed on every call because the centre of mass moves as fixtures
			// are added or removed. It subtracts the rigidbody's centerOfMass from the thruster's
			// local position.
			list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.x = list_ShipFixture_ShipBuilder_Thrusters[i].transform.localPosition.x - rb2D.centerOfMass.x;
			list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.y = list_ShipFixture_ShipBuilder_Thrusters[i].transform.localPosition.y - rb2D.centerOfMass.y;

			// A thruster turns the ship only if it sits more than 0.1 off centre on the axis
			// across its push. For example, a forward thruster at x = -0.5 pushes up on the left
			// side: the torque is (-0.5)(1) = -0.5, which is clockwise, so it gets rotate right. A
			// thruster within ±0.1 gets neither rotation flag.
			if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 0 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.x < -.1f
				|| list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 1 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.y > .1f
				|| list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 2 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.x > .1f
				|| list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 3 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.y < -.1f

				)
			{
				list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerRotateRight = true;
			}
			else if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 0 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.x > .1f
				|| list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 1 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.y < -.1f
				|| list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 2 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.x < -.1f
				|| list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 3 && list_ShipFixture_ShipBuilder_Thrusters[i].thrusterPositionFromCenterOfMass.y > .1f

				)
			{
				list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerRotateLeft = true;
			}


		}

		// The stats are refreshed here so they always match the flags just set.
		calculateDirectionalMovementStats();


	}

	public void calculateDirectionalMovementStats()
	{

		// isLogged is a constant false local, so the Debug.Log lines run only if this value is
		// edited.
		bool isLogged = false;

		// In Script mode physics advances only through Physics2D.Simulate, so every step below is
		// a single, explicit 0.02 s step of the whole 2D world.
		Physics2D.simulationMode = SimulationMode2D.Script;
		Physics2D.Simulate(0.02f);

		// AddForceAtPosition forces build up until the next Simulate consumes them, so each
		// velocity read below is the result of exactly one step under that direction's thrust.
		ApplyThrusterPowerInDirection(ThrusterPowerDirection.Forward);
		Physics2D.Simulate(0.02f);

		if (isLogged)
			Debug.Log("Forward - Linear velocity: " + rb2D.velocity.ToString() + ", angular velocity: " + rb2D.angularVelocity.ToString());

		GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().getShipBuilder_ShipStatsTextArea().setDirectionalMovementStats_Forward(rb2D.velocity, rb2D.angularVelocity);

		// Each direction begins from zero velocity at the origin with no rotation, so one run's
		// motion does not carry into the next.
		reset_RigidBody2D_position_and_rotation_and_velocity();
		Physics2D.Simulate(0.02f);

		ApplyThrusterPowerInDirection(ThrusterPowerDirection.Reverse);
		Physics2D.Simulate(0.02f);

		if (isLogged)
			Debug.Log("Reverse - Linear velocity: " + rb2D.velocity.ToString() + ", angular velocity: " + rb2D.angularVelocity.ToString());

		GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().getShipBuilder_ShipStatsTextArea().setDirectionalMovementStats_Reverse(rb2D.velocity, rb2D.angularVelocity);

		reset_RigidBody2D_position_and_rotation_and_velocity();
		Physics2D.Simulate(0.02f);

		ApplyThrusterPowerInDirection(ThrusterPowerDirection.StrafeRight);
		Physics2D.Simulate(0.02f);

		if (isLogged)
			Debug.Log("StrafeRight - Linear velocity: " + rb2D.velocity.ToString() + ", angular velocity: " + rb2D.angularVelocity.ToString());

		GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().getShipBuilder_ShipStatsTextArea().setDirectionalMovementStats_StrafeRight(rb2D.velocity, rb2D.angularVelocity);

		reset_RigidBody2D_position_and_rotation_and_velocity();
		Physics2D.Simulate(0.02f);

		ApplyThrusterPowerInDirection(ThrusterPowerDirection.StrafeLeft);
		Physics2D.Simulate(0.02f);

		if (isLogged)
			Debug.Log("StrafeLeft - Linear velocity: " + rb2D.velocity.ToString() + ", angular velocity: " + rb2D.angularVelocity.ToString());

		GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().getShipBuilder_ShipStatsTextArea().setDirectionalMovementStats_StrafeLeft(rb2D.velocity, rb2D.angularVelocity);

		reset_RigidBody2D_position_and_rotation_and_velocity();
		Physics2D.Simulate(0.02f);

		ApplyThrusterPowerInDirection(ThrusterPowerDirection.RotateRight);
		Physics2D.Simulate(0.02f);

		if (isLogged)
			Debug.Log("RotateRight - Linear velocity: " + rb2D.velocity.ToString() + ", angular velocity: " + rb2D.angularVelocity.ToString());

		GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().getShipBuilder_ShipStatsTextArea().setDirectionalMovementStats_RotateRight(rb2D.velocity, rb2D.angularVelocity);

		reset_RigidBody2D_position_and_rotation_and_velocity();
		Physics2D.Simulate(0.02f);

		ApplyThrusterPowerInDirection(ThrusterPowerDirection.RotateLeft);
		Physics2D.Simulate(0.02f);

		if (isLogged)
			Debug.Log("RotateLeft - Linear velocity: " + rb2D.velocity.ToString() + ", angular velocity: " + rb2D.angularVelocity.ToString());

		GameMaster.GM.getShipBuilderManager().getShipBuilder_BuildingGridManager().getShipBuilder_ShipStatsTextArea().setDirectionalMovementStats_RotateLeft(rb2D.velocity, rb2D.angularVelocity);

		reset_RigidBody2D_position_and_rotation_and_velocity();
		// Physics goes back to automatic stepping only after the last reset, so the body is at
		// rest when normal simulation resumes.
		Physics2D.simulationMode = SimulationMode2D.FixedUpdate;

	}


	/// <summary>
	/// Only velocity and pose are reset; forces already added but not yet simulated are left
	/// untouched.
	/// </summary>
	public void reset_RigidBody2D_position_and_rotation_and_velocity()
	{

		rb2D.velocity = Vector2.zero;
		rb2D.angularVelocity = 0.0f;
		transform.eulerAngles = Vector3.zero;
		transform.position = new Vector2(0.0f, 0.0f);

	}

	/// <summary>
	/// A new array discards the old references without destroying their objects, so
	/// destroy_all_current_ShipFixtures should run first. addShipFixture_in_index fills the first
	/// dimension from its y argument.
	/// </summary>
	public void CreateNewShipFixtures2DArray(int lengthX, int lengthY)
	{

		shipFixtures2DArray = new ShipFixture_ShipBuilder[lengthX, lengthY];

	}

	public ShipFixture_ShipBuilder[,] getShipFixtures2DArray()
	{

		return shipFixtures2DArray;

	}

	/// <summary>
	/// The grid stores the cell as [y, x]. Thrusters also join the list that the power and stats
	/// methods iterate.
	/// </summary>
	public void addShipFixture_in_index(ShipFixture_ShipBuilder shipFixture_ShipBuilder, int y, int x)
	{

		shipFixtures2DArray[y, x] = shipFixture_ShipBuilder;

		if (shipFixture_ShipBuilder.isThruster)
		{
			list_ShipFixture_ShipBuilder_Thrusters.Add(shipFixture_ShipBuilder);
		}

	}

	/// <summary>
	/// The cell must hold a fixture, otherwise reading isThruster throws. The thruster is taken out
	/// of the list before its GameObject is destroyed and the cell is cleared.
	/// </summary>
	public void destroyShipFixture_in_index(int y, int x)
	{

		if (shipFixtures2DArray[y, x].isThruster)
		{
			list_ShipFixture_ShipBuilder_Thrusters.Remove(shipFixtures2DArray[y, x]);
		}

		Destroy(shipFixtures2DArray[y, x].gameObject);

		shipFixtures2DArray[y, x] = null;

	}

	/// <summary>
	/// The null check covers the case where no grid has been created yet. i and j are passed as y
	/// and x, which matches how cells are stored.
	/// </summary>
	public void destroy_all_current_ShipFixtures()
	{

		if (getShipFixtures2DArray() != null)
		{

			for (short i = 0; i < getShipFixtures2DArray().GetLength(0); i++)
			{
				for (short j = 0; j < getShipFixtures2DArray().GetLength(1); j++)
				{
					if (getShipFixtures2DArray()[i, j] != null)
					{

						destroyShipFixture_in_index(i, j);

					}
				}
			}

		}

	}

	/// <summary>
	/// These are the six test runs made in calculateDirectionalMovementStats and the six flags set
	/// in setThrustersPowerDirection.
	/// </summary>
	public enum ThrusterPowerDirection
	{
		Forward,
		Reverse,
		StrafeRight,
		StrafeLeft,
		RotateRight,
		RotateLeft
	}

	/// <summary>
	/// Thrusters without the flag for the requested direction are skipped. Each remaining thruster
	/// pushes along its own facing at its world position, so an off-centre thruster adds torque as
	/// well as linear force.
	/// </summary>
	public void ApplyThrusterPowerInDirection(ThrusterPowerDirection thrusterPowerDirection)
	{

		for(int i = 0; i < list_ShipFixture_ShipBuilder_Thrusters.Count; i++)
		{

			if(thrusterPowerDirection == ThrusterPowerDirection.Forward && !list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerForward)
			{
				continue;
			}
			else if (thrusterPowerDirection == ThrusterPowerDirection.Reverse && !list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerReverse)
			{
				continue;
			}
			else if (thrusterPowerDirection == ThrusterPowerDirection.StrafeRight && !list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerStrafeRight)
			{
				continue;
			}
			else if (thrusterPowerDirection == ThrusterPowerDirection.StrafeLeft && !list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerStrafeLeft)
			{
				continue;
			}
			else if (thrusterPowerDirection == ThrusterPowerDirection.RotateRight && !list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerRotateRight)
			{
				continue;
			}
			else if (thrusterPowerDirection == ThrusterPowerDirection.RotateLeft && !list_ShipFixture_ShipBuilder_Thrusters[i].isCanPowerRotateLeft)
			{
				continue;
			}

			// The digits above the last one choose the power level. For example, blockInt 21 gives
			// getThrusterPower(2) and a push along transform.right.
			float thrusterPower = BlockSettings.getThrusterPower(list_ShipFixture_ShipBuilder_Thrusters[i].blockInt / 10);

			if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 0)
			{

				rb2D.AddForceAtPosition(transform.up * thrusterPower, list_ShipFixture_ShipBuilder_Thrusters[i].transform.position);

			}
			else if(list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 1)
			{

				rb2D.AddForceAtPosition(transform.right * thrusterPower, list_ShipFixture_ShipBuilder_Thrusters[i].transform.position);

			}
			else if (list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 2)
			{

				rb2D.AddForceAtPosition(-transform.up * thrusterPower, list_ShipFixture_ShipBuilder_Thrusters[i].transform.position);

			}
			else if(list_ShipFixture_ShipBuilder_Thrusters[i].blockInt % 10 == 3)
			{

				// A blockInt whose last digit is 4 to 9 passes the flag checks only if it has a
				// rotation flag, and it gets no force here.
				rb2D.AddForceAtPosition(-transform.right * thrusterPower, list_ShipFixture_ShipBuilder_Thrusters[i].transform.position);

			}



		}

	}


}
