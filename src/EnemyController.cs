/*
 * Drives a computer opponent through coroutines started from Start: one wanders left and right,
 * one picks and fires shots at the player, and from aiLevel 1 up a third dodges the player's skill
 * shots. They coordinate through FreeAction, which reads the shared isDodge flag and the shooter's
 * Shooting state, so movement and new attacks pause while a shot or dodge is under way. The
 * player's static skill-shot event only raises playerShotTrigger, which DoDodge polls and clears.
 * Difficulty comes from the stored AI rank, read in Start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using Lean.Pool;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour
{
	private Player cachedPlayer;

	/// <summary>
	/// Found by scene search once and cached; it searches again only while no Player is cached or
	/// the cached one has been destroyed.
	/// </summary>
	public Player CurrentPlayer {
		get {
			if (cachedPlayer == null) {
				cachedPlayer = FindObjectOfType<Player> ();
			}
			return cachedPlayer;
		}
	}

	private CharacterShooter shooter;
	private CharacterMove characterMove;
	private FlashSkill flashSkill;
	private Health health;

	void Awake ()
	{
		// Runs in Awake, ahead of Start, which reads PlayerModel.instance.
		PlayerModel.Create ();

		characterMove = GetComponent<CharacterMove> ();
		health = GetComponent<Health> ();
		shooter = GetComponent<CharacterShooter> ();
		flashSkill = GetComponent<FlashSkill> ();
	}

	private bool IsAlive ()
	{
		return health != null && !health.IsDie.Value;
	}

	private int aiLevel;

	void Start ()
	{
        // Integer division buckets the clamped rank 0..27 into levels 0..4: ranks 0-5 give 0, 6-11
        // give 1, 12-17 give 2, 18-23 give 3, and 24-27 give 4.
        aiLevel = Mathf.Clamp(PlayerModel.instance.Data.aiRankLevel, 0, 27) / 6;
        Debug.Log("Ai level : " + aiLevel);
        // Higher levels shorten the flash cooldown, from 11 seconds at level 0 to 7 at level 4.
        GetComponent<FlashSkill> ().maxCooldownTime = 11f - aiLevel;
        
        // This is a static event, so it is removed in OnDestroy to stop it from calling into a
        // destroyed enemy.
        Player.OnPlayerActiveSkillShoot += OnPlayerActiveSkillShoot;
		StartAILogic ();
	}

	void OnDestroy () 
	{
        Player.OnPlayerActiveSkillShoot -= OnPlayerActiveSkillShoot;
	}

	private bool playerShotTrigger;

	public bool CheckPlayerShootTrigger(){
		return playerShotTrigger;
	}

	public void ResetPlayerShootTrigger(){
		playerShotTrigger = false;
	}

	private void OnPlayerActiveSkillShoot(){
		playerShotTrigger = true;
	}

	public void StartAILogic ()
	{
		StartCoroutine (DoMoveAround ());
		StartCoroutine (DoAttack ());

		// Level 0 opponents never dodge.
		if (aiLevel >= 1) {
			StartCoroutine (DoDodge ());
		}
	}

	private bool moveRight;

	private bool isDodge;

	/// <summary>
	/// Movement and attack wait on this, so they don't interrupt a shot in progress or a dodge.
	/// </summary>
	private bool FreeAction ()
	{
		return !shooter.Shooting && !isDodge;
	}

	private bool IsPlayerAlive ()
	{
		return CurrentPlayer != null && !CurrentPlayer.IsDead ();
	}

	/// <summary>
	/// Predicts where the player's current skill shot, flying straight from the player along
	/// ShootDirection, crosses this enemy's z. Example: player at the origin, enemy at z 10,
	/// direction (1,0,2) gives ratio 0.5, x 5 and hit position (5,0,10). The hit position is
	/// returned through position even when the result is false.
	/// </summary>
	public bool CanBeHit (out Vector3 position)
	{
		CharacterShooter playerShooter = CurrentPlayer.GetComponent<CharacterShooter> ();

		if (playerShooter != null) {

			GameObject bullet = playerShooter.skillPrefab;
			float speed = bullet.GetComponent<ForwardMove> ().speed;

			Vector3 shootDirection = playerShooter.ShootDirection;

			float ratio =  shootDirection.x / shootDirection.z;

			float distance = (transform.position.z - CurrentPlayer.transform.position.z);

			float x = distance * ratio;

			Vector3 hitPosition = new Vector3 (x + CurrentPlayer.transform.position.x, 0, transform.position.z);

			// Time until the bullet reaches that point: the shooter's delay plus flight distance
			// divided by bullet speed.
			float time = playerShooter.DelayTime + (hitPosition - CurrentPlayer.transform.position).magnitude / speed;

			Vector3 dir = hitPosition - transform.position;

			position = hitPosition;

			// A moving enemy counts as hit only if its last move direction points toward the hit
			// point and its position after that time lands within 1.5 units of it; an enemy
			// standing still counts as hit within 2 units.
			if (characterMove.IsMovingThisFrame || characterMove.IsMovedLastFrame) {

				CharacterMove.MoveDirection lastMove = characterMove.LastDirection;

				Vector3 speedAfterAccTime = (lastMove == CharacterMove.MoveDirection.right ? transform.right : -transform.right) * characterMove.Speed * time + transform.position;

				bool result = Vector3.Dot (dir, lastMove == CharacterMove.MoveDirection.right ? transform.right : -transform.right) > 0
				                          && (speedAfterAccTime - hitPosition).magnitude < 1.5f;
			
				return result;

			} else {
				return (transform.position - hitPosition).magnitude < 2f;
			}
		}

		position = Vector3.zero;

		return false;
	}

	public IEnumerator DoDodge ()
	{
		while (true) {
			// Polled every frame. The trigger is only cleared once all four conditions hold, so a
			// shot seen while the enemy is busy stays pending until it is free.
			if (IsAlive () && IsPlayerAlive () && FreeAction () && CheckPlayerShootTrigger ()) {
				Vector3 hitPosition;
				if (CanBeHit (out hitPosition) && flashSkill.Available ()) {
					isDodge = true;
					// Steps sideways away from the predicted hit point and flashes 0.1 seconds
					// later; isDodge stays set for another 0.5 seconds, which holds off movement
					// and attacks.
					Vector3 dir = transform.position - hitPosition;
					if (Vector3.Dot (transform.right, dir) > 0) {
						characterMove.MoveRight ();
					} else {
						characterMove.MoveLeft ();
					}

					yield return new WaitForSeconds (0.1f);

					flashSkill.Active ();

					yield return new WaitForSeconds (0.5f);

					isDodge = false;
				}
				// Cleared whether or not a dodge happened, so each skill shot is judged once.
				ResetPlayerShootTrigger ();
			}
			yield return null;
		}
	}

	public IEnumerator DoAttack()
	{
        Debug.Log("Do attack");
		// Four-second grace period before the first shot.
		yield return new WaitForSeconds (4f);

		float case1Mass = 0.5f;
		float case2Mass = 1f;
		float case3Mass = 1f;
		float case4Mass = 1f;
		float case5Mass = 1f;
		
		while (true) {
			// Waits until the skill is off cooldown and no shot or dodge is running.
			yield return new WaitUntil (() => shooter.Available () && FreeAction ());

			if (IsAlive () && IsPlayerAlive ()) {

				// set mass
				if (aiLevel == 0) {
					case1Mass = 1f;
					case2Mass = 0.5f;
					case3Mass = 0f;
					case4Mass = 0f;
					case5Mass = 0f;
				} else if (aiLevel == 1) {
					case1Mass = 0.5f;
					case2Mass = 1f;
					case3Mass = 0.2f;
					case4Mass = 0f;
					case5Mass = 0f;
				} else if (aiLevel == 2) {
					case1Mass = 1f;
					case2Mass = 1f;
					case3Mass = 1f;
					case4Mass = 0f;
					case5Mass = 0f;
				} else if (aiLevel == 3) {
					case1Mass = 0.5f;
					case2Mass = 1f;
					case3Mass = 1f;
					case4Mass = 1f;
					case5Mass = 0f;
				} else {
					case1Mass = 0f;
					case2Mass = 1f;
					case3Mass = 1f;
					case4Mass = 1f;
					case5Mass = 1f;
				}
				
				// The masses are weights: their running sums give each case a band inside
				// 0..totalMass. For aiLevel 1, masses 0.5, 1 and 0.2 give bands ending at 0.5, 1.5
				// and 1.7, so a roll of 1.6 picks case 3. A zero-weight case gets an empty band
				// and is never chosen.
				float totalMass = case1Mass + case2Mass + case3Mass + case4Mass + case5Mass;
				
				float case1Max = case1Mass;
				float case2Max = case1Max + case2Mass;
				float case3Max = case2Max + case3Mass;
				float case4Max = case3Max + case4Mass;
				float case5Max = case4Max + case5Mass;
				
				float ran = UnityEngine.Random.Range (0, totalMass);

				if (ran < case1Max) {
					Debug.Log ("Attack case 1");

					// Case 1 fires at a random x on the line z 0 and ignores the player.
					Vector3 des = new Vector3 (UnityEngine.Random.Range (-6.9f, 6.9f), 0, 0);
					shooter.SetTarget (des);
					shooter.Active ();
				} else if (ran < case2Max) {
					Debug.Log ("Attack case 2");

					if (CurrentPlayer != null) {
						// Case 2 aims at where the player stands now.
						Vector3 des = CurrentPlayer.transform.position;
						shooter.SetTarget (des);
						shooter.Active ();
					}
				} else if (ran < case3Max) {
					Debug.Log ("Attack case 3");
					if (CurrentPlayer != null) {
						
						float speed = shooter.skillPrefab.GetComponent<ForwardMove> ().speed;
						
						CharacterMove playerMove = CurrentPlayer.GetComponent<CharacterMove> ();
						Vector3 trackVelocity = playerMove.GetTrackVelocity ();

						// Lead time is flight distance over bullet speed, plus the cast delay and
						// 0.1 seconds of margin; the target is the player's position advanced by
						// its tracked velocity for that long.
						float time = (CurrentPlayer.transform.position - this.transform.position).magnitude / speed + shooter.DelayTime + 0.1f;

						Vector3 destination = CurrentPlayer.transform.position + time * trackVelocity;

						shooter.SetTarget (destination);
						shooter.Active ();
					}

				} else if (ran < case4Max) {
					Debug.Log ("Attack case 4");
					
					if (CurrentPlayer != null) {
						CharacterMove playerMove = CurrentPlayer.GetComponent<CharacterMove> ();

						if (playerMove.IsMovedLastFrame || playerMove.IsMovingThisFrame) {

							float speed = shooter.skillPrefab.GetComponent<ForwardMove> ().speed;

							// Case 4 leads the player along its last move direction at full move
							// speed; a player standing still is aimed at directly.
							Vector3 velocity = playerMove.Speed * (playerMove.LastDirection == CharacterMove.MoveDirection.right
							                   ? CurrentPlayer.transform.right : -CurrentPlayer.transform.right);

							float time = (CurrentPlayer.transform.position - this.transform.position).magnitude / speed + shooter.DelayTime + 0.1f;

							Vector3 destination = CurrentPlayer.transform.position + time * velocity;

							shooter.SetTarget (destination);
							shooter.Active ();
						} else {
							
							Vector3 destination = CurrentPlayer.transform.position;
							shooter.SetTarget (destination);
							shooter.Active ();
						}
					}
				} else if (ran < case5Max) {
					Debug.Log ("Attack case 5");
					
					if (CurrentPlayer != null) {
						
						CharacterMove playerMove = CurrentPlayer.GetComponent<CharacterMove> ();

						if (playerMove.IsMovedLastFrame || playerMove.IsMovingThisFrame) {

							float speed = shooter.skillPrefab.GetComponent<ForwardMove> ().speed;

							// Case 5 aims the opposite way from the player's last move, to catch a
							// reversal; a player standing still gets a shot 0.74 units to a random
							// side.
							Vector3 velocity = playerMove.Speed * (playerMove.LastDirection == CharacterMove.MoveDirection.right
							                   ? -CurrentPlayer.transform.right : CurrentPlayer.transform.right);

							float time = (CurrentPlayer.transform.position - this.transform.position).magnitude / speed + shooter.DelayTime + 0.1f;

							Vector3 destination = CurrentPlayer.transform.position + time * velocity;

							shooter.SetTarget (destination);
							shooter.Active ();
						} else {
							
							Vector3 direction = UnityEngine.Random.Range (0, 2) == 0
							                   ? CurrentPlayer.transform.right : -CurrentPlayer.transform.right;

							Vector3 destination = CurrentPlayer.transform.position + direction * 0.74f;

							shooter.SetTarget (destination);
							shooter.Active ();
						}
					}
				}

				// Yields one frame after each attempt before waiting on the shooter again.
				yield return null;
			}
		}
	}

	public IEnumerator DoMoveAround ()
	{
        Debug.Log("Do move around");
        yield return new WaitForSeconds (2f);
		
		while (true) {
			
			// 20% chance to idle for 0.5 to 1 seconds before choosing a direction.
			bool shouldStop = UnityEngine.Random.Range (0f, 1f) < 0.2f;
			float sstopTime = UnityEngine.Random.Range (0.5f, 1f);
			
			if (shouldStop) {
				float stopTime = 0f;
				while (stopTime < sstopTime) {
					stopTime += Time.deltaTime;
					yield return null;
				}
			}

			//random move direction
			if (characterMove.IsCanMove (CharacterMove.MoveDirection.left) && characterMove.IsCanMove (CharacterMove.MoveDirection.right)) {
				// Picks a random side when both are open, otherwise the only open side.
				moveRight = UnityEngine.Random.Range (0f, 1f) < 0.5f;
			} else if (characterMove.IsCanMove (CharacterMove.MoveDirection.left)) {
				moveRight = false;
			} else if (characterMove.IsCanMove (CharacterMove.MoveDirection.right)) {
				moveRight = true;
			} else {
				yield return null;
			}

			// Move time only counts frames where the enemy is free and alive, so shots and dodges
			// pause the run rather than use it up; reaching a blocked side ends the run early.
			float timeMove = UnityEngine.Random.Range (0.5f, 5f);
			float passedTime = 0f;
			while (passedTime < timeMove) {
				if (FreeAction () && IsAlive ()) {

					if (moveRight && characterMove.IsCanMove (CharacterMove.MoveDirection.right)) {
						characterMove.MoveRight ();
					} else if (!moveRight && characterMove.IsCanMove (CharacterMove.MoveDirection.left)) {
						characterMove.MoveLeft ();
					} else {
						break;
					}

					passedTime += Time.deltaTime;
				}
				yield return null;
			}
			yield return null;
		}
	}

}
