/*
 * Runs one unit on the battlefield. Update steers a CharacterController in two phases: it turns
 * toward a goal point or the next waypoint, then drives forward or backward, or it turns in place
 * toward a facing target when idle. Every few seconds newScanTarget fills a fixed-size table with
 * nearby enemies and whether each can be seen, and TargetScan reads that table once per mounted
 * turret to choose, aim and fire through components looked up by name. Damage lowers HP and a
 * control value that sets the fire delay and can trigger a retreat; both regenerate over time.
 * Start must finish finding its child markers and radars before the other methods use them.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class movementManager : MonoBehaviour
{
	/// <summary>
	/// Component name passed to GetComponent when this unit calls methods such as ShowForest or
	/// UnitType on other units' copies of this script.
	/// </summary>
	private string UnitScript;
	private object CameraSC;
	/// <summary>
	/// Subtracted from the vertical part of each move. It is huge next to moveFwdSpd, so every Move
	/// call drives the controller straight down onto whatever lies below it.
	/// </summary>
	private float gravity;
	private Vector3 moveDirection;
	private object VEstat;
	private CharacterController controller;
	private Transform DesMark;
	private Transform SelectMark;
	private Transform FrntRadar;
	private Transform BkRadar;
	private Transform Radar360;
	private Transform CloudDust;
	private Transform rngCircle;
	private Transform rngCircle2;
	private Transform dmgSmoke;
	private Transform coName;
	private Transform supplyStat;
	private Transform ACZoneDetector;
	/// <summary>
	/// Ground-plane goal for the turn-then-move phases; Update reloads it from WP or from the
	/// attack target on each frame while turning.
	/// </summary>
	private Vector3 posG;
	/// <summary>
	/// Point the unit turns toward in place while rotate2Rdy is set and it is not moving.
	/// </summary>
	private Vector3 posG2;
	/// <summary>
	/// The three flags form the movement state: rotate1Rdy turns toward posG, moveRdy drives toward
	/// it, and rotate2Rdy turns in place toward posG2. Clearing all three leaves the unit idle.
	/// </summary>
	private bool moveRdy;
	private bool rotate1Rdy;
	/// <summary>
	/// Final destination with y set to zero, kept so ShowDestinationMK can draw the marker even
	/// while intermediate waypoints are being followed.
	/// </summary>
	private Vector3 finalPosG;
	private bool rotate2Rdy;
	private object targetAngle;
	private object localTarget;
	/// <summary>
	/// Zeroed by SetPoint.
	/// </summary>
	private int Dis;
	private int NearGoalDis;
	public AnimationClip idleClip;
	public AnimationClip runClip;
	public bool ForestAction;
	public bool holdOn;
	private Vector3 holdOnPos;
	public float moveFwdSpd;
	private object basicMoveFwdSpd;
	public int rotateSpd;
	private float rotateSpd_dodge;
	private int angleBoundary;
	private int angleBoundary2;
	private object crrntSpd;
	private bool selected;
	private bool waiting;
	private bool grpMoveMode;
	/// <summary>
	/// This unit's offset from the group centre, set by CalMyRelativePos. SetWaypoint adds it to
	/// group waypoints so a formation keeps its shape.
	/// </summary>
	private Vector3 AgnstCP;
	private bool backMove;
	private float backSlow;
	/// <summary>
	/// Waypoint list used from index 1 upward. WPcount is the waypoint being approached and
	/// TotalWPcount is the last one filled, so TotalWPcount 0 means a direct move to posG.
	/// </summary>
	private Vector3[] WP;
	private int WPcount;
	private int TotalWPcount;
	private bool spreadNodeMove;
	private Vector3 posGdes;
	private Vector3 posG2des;
	public int unitType;
	public int unitSymbolType;
	private object ENEMYtag;
	private object FRIENDtag;
	private GameObject setAtkTarget;
	private int detectRng;
	public Transform TurretA;
	public int RngA;
	public int priorTgtA;
	public float angA;
	public bool angA_back;
	public int selectTgtA;
	public float stopandfire;
	public Transform TurretB;
	public int RngB;
	public int priorTgtB;
	public float angB;
	public bool angB_back;
	public int selectTgtB;
	public Transform TurretC;
	public int RngC;
	public int priorTgtC;
	public float angC;
	public bool angC_back;
	public int selectTgtC;
	public Transform TurretD;
	public int RngD;
	public int priorTgtD;
	public float angD;
	public bool angD_back;
	public int selectTgtD;
	private bool stopAndFire;
	public int customSearchRNG;
	private int searchRNG;
	private GameObject Atkr;
	private int nSTu;
	private int nSTp;
	/// <summary>
	/// Scan table of nSTu rows parallel to nSTuni. Column 1 holds the enemy's unit type, column 2
	/// is 1 when a line-of-sight ray reached it, and column 4 is its squared distance truncated to
	/// int.
	/// </summary>
	private int[,] nSTpara;
	private GameObject[] nSTuni;
	private bool chasingSetAtkTarget;
	private object forest;
	private object lastTimeFire;
	public bool onlyAI;
	private bool imMad;
	private GameObject closeNord;
	/// <summary>
	/// Chance from 0 to 1 that an AI unit hit by an enemy turns to attack that enemy; see
	/// CalIshouldMad.
	/// </summary>
	public float madProb;
	private Component octAI;
	private int teamID;
	public int unitTypeID;
	private int reportT;
	private int grpID;
	private bool contactTgt;
	public float maxHP;
	private float AutoHealLimit;
	private float HP;
	/// <summary>
	/// Control points, kept between 0 and HP. ctrlP is ctrl divided by HP and drives the fire
	/// delay, fleeing and the symbol display.
	/// </summary>
	private float ctrl;
	private float ctrlP;
	private float atkDelay;
	/// <summary>
	/// One entry per damage type, indexed by the dmgType passed to Damage. The x component scales
	/// HP damage and the y component scales control loss.
	/// </summary>
	public Vector3[] resistance;
	private float restoreHP;
	private float restoreCtrl;
	private float decCtrl;
	private object lastRstrHP;
	private object lastRstrCtrl;
	private object lastDecCtrl;
	/// <summary>
	/// Seconds that regeneration waits after each hit; applied by ResotrDelay.
	/// </summary>
	private int battleRestoreDealy;
	private bool Death;
	private bool LongRngRadarScanDone;
	private bool AddLongRngRadarScanDone;
	private bool doDodge;
	private float Xgo;
	private float Zgo;
	private string dodgeFlank;
	private bool flee;
	private GameObject ourLeader;
	private bool dontWaitMeAnymore;
	private Vector3 censorHigh;
	private int DesDisReach;
	private Vector3 upDisplay;
	private LineRenderer lineRenderer;
	public AudioClip IdleSound;
	public AudioClip RunSound;
	private bool showSelect;
	private object ShootMe;
	public GameObject deadEffect;
	public GameObject deadBody;
	public bool squad;
	public GameObject squadModel;
	public GameObject[] squadChild;
	private object lastTime;
	/// <summary>
	/// Seconds between target scans. Update scans once lastTime plus this value has passed.
	/// </summary>
	private float timeInterval;
	private GameObject SYMBOL;
	private Vector3 nextNordPos;
	public Transform mate;
	public Transform mate2;
	public Texture2D mateT_A;
	public Texture2D mateT_B;
	public int team;
	public bool teamLeader;
	public int supply;
	private bool needZone;
	private bool zoneRestore;
	public bool reSpawn;
	public int respawnDelay;
	private bool AIR;
	public bool classicAI;
	public bool shootME;
	
	/// <summary>
	/// Sets the defaults that the Inspector can override. HP and ctrl both start at maxHP, so ctrlP
	/// starts at 1. rotateSpd_dodge is computed here from the default rotateSpd: 60 × 0.0002 =
	/// 0.012, used as a fixed per-frame Slerp fraction while dodging. The scan table is sized 20
	/// rows by 5 columns.
	/// </summary>
	public movementManager()
	{
		UnitScript = "movementManager";
		gravity = 2E+08f;
		moveDirection = Vector3.forward;
		posG = Vector3.zero;
		posG2 = Vector3.zero;
		Dis = 2;
		NearGoalDis = 200;
		holdOnPos = Vector3.zero;
		moveFwdSpd = 10f;
		rotateSpd = 60;
		rotateSpd_dodge = rotateSpd * 0.0002f;
		angleBoundary = 1;
		angleBoundary2 = 7;
		AgnstCP = Vector3.zero;
		backSlow = 0.6f;
		WP = new Vector3[10];
		WPcount = 1;
		posGdes = Vector3.zero;
		posG2des = Vector3.zero;
		unitType = 2;
		unitSymbolType = 2;
		detectRng = 160;
		RngA = 100;
		priorTgtA = 2;
		angA = -1f;
		stopandfire = 0.66f;
		RngB = 50;
		priorTgtB = 2;
		angB = -1f;
		RngC = 50;
		priorTgtC = 2;
		angC = -1f;
		RngD = 50;
		priorTgtD = 2;
		angD = -1f;
		nSTu = 20;
		nSTp = 5;
		nSTpara = (int[,])System.Array.CreateInstance(typeof(int), nSTu, nSTp);
		nSTuni = new GameObject[nSTu];
		maxHP = 50f;
		HP = maxHP;
		ctrl = HP;
		ctrlP = ctrl / HP;
		atkDelay = 1f;
		resistance = new Vector3[4];
		restoreHP = 2.5f;
		restoreCtrl = 3f;
		decCtrl = 1f;
		battleRestoreDealy = 5;
		dodgeFlank = "no";
		censorHigh = new Vector3(0f, 3f, 0f);
		DesDisReach = 5;
		upDisplay = Vector3.up * 3f;
		squadChild = new GameObject[4];
		timeInterval = 2f;
		nextNordPos = Vector3.zero;
		team = 1;
		respawnDelay = 30;
		classicAI = true;
		shootME = true;
	}
	
	/// <summary>
	/// Runs as a coroutine. It first sets up visuals, radars, team tags and squad members, then
	/// waits before registering with the camera script and with the team AI, so those objects have
	/// time to start.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// Update sends its once-per-40-seconds request when lastTimeFire + 40 < Time.time, so -60
		// lets the first request go out immediately.
		lastTimeFire = -60;
		basicMoveFwdSpd = moveFwdSpd;
		transform.parent = null;
		transform.position += Vector3.up * 3f;
		waiting = false;
		// Pushing lastTime 5 s into the future delays the first scan until about 7 s after start:
		// 5 s here plus the 2 s timeInterval.
		lastTime = Time.time + 5f;
		lastDecCtrl = (lastRstrCtrl = (lastRstrHP = Time.time));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		HP = maxHP;
		ctrl = HP;
		if (idleClip != null)
		{
			animation.AddClip(idleClip, "idle");
		}
		if (runClip != null)
		{
			animation.AddClip(runClip, "run");
		}
		// Depends on a scene object named "PL" having a child "Camera" with a CameraRay component.
		// The boxed reference is used later for RegisterUnit and ONMOUSEUNIT.
		CameraSC = GameObject.Find("PL").transform.Find("Camera").GetComponent("CameraRay");
		if (IdleSound != null)
		{
			audio.clip = IdleSound;
			audio.Play();
		}
		rngCircle = transform.Find("UnitSet/RNG");
		if (teamLeader && !classicAI)
		{
			rngCircle2 = transform.Find("UnitSet/RNG2");
		}
		DesMark = transform.Find("UnitSet/destinationMaker");
		SelectMark = transform.Find("UnitSet/selected");
		FrntRadar = transform.Find("UnitSet/FrontRadar");
		BkRadar = transform.Find("UnitSet/BackRadar");
		Radar360 = transform.Find("UnitSet/Radar");
		dmgSmoke = transform.Find("damageSmoke");
		UnityRuntimeServices.Invoke(Radar360.GetComponent("RADAR2"), "RadarOn", new object[1]
		{
			false
		}, typeof(MonoBehaviour));
		ShootMe = GameObject.Find("SepAI").GetComponent("EventManager");
		// BLUE units stay under player control. Any other tag makes the unit AI-only and swaps the
		// enemy and friend tags.
		if (gameObject.tag == "BLUE")
		{
			ENEMYtag = "RED";
			FRIENDtag = "BLUE";
			DesMark.renderer.material.color = Color.blue;
			SelectMark.renderer.material.color = Color.blue;
		}
		else
		{
			onlyAI = true;
			ENEMYtag = "BLUE";
			FRIENDtag = "RED";
			DesMark.renderer.material.color = Color.red;
			SelectMark.renderer.material.color = Color.red;
			if (mate != null)
			{
				mate.renderer.material.mainTexture = mateT_B;
			}
			if (mate2 != null)
			{
				mate2.renderer.material.mainTexture = mateT_B;
			}
		}
		lineRenderer = (LineRenderer)GetComponent("LineRenderer");
		lineRenderer.SetColors(Color.blue, Color.blue);
		lineRenderer.SetWidth(0.3f, 0.3f);
		lineRenderer.renderer.enabled = false;
		VE("idle");
		// The search radius comes from customSearchRNG if it is set, otherwise from turret A's
		// range, otherwise from turret B's. For example, with no custom value and RngA 100, scans
		// use 100 and the range circle is drawn at 100.
		if (customSearchRNG != 0)
		{
			searchRNG = customSearchRNG;
			UnityRuntimeServices.Invoke(rngCircle.GetComponent("rngCircle"), "RngCircle", new object[1]
			{
				customSearchRNG
			}, typeof(MonoBehaviour));
		}
		else if (TurretA != null)
		{
			searchRNG = RngA;
			UnityRuntimeServices.Invoke(rngCircle.GetComponent("rngCircle"), "RngCircle", new object[1]
			{
				RngA
			}, typeof(MonoBehaviour));
		}
		else if (TurretB != null)
		{
			searchRNG = RngB;
			UnityRuntimeServices.Invoke(rngCircle.GetComponent("rngCircle"), "RngCircle", new object[1]
			{
				RngB
			}, typeof(MonoBehaviour));
		}
		rngCircle.gameObject.SetActive(false);
		if (teamLeader && !classicAI)
		{
			supplyStat = transform.Find("UnitSet/RNG2/supplyStat");
			coName = transform.Find("UnitSet/RNG2/coName");
			ACZoneDetector = transform.Find("ACZoneDetector");
			UnityRuntimeServices.Invoke(rngCircle2.GetComponent("rngCircle"), "RngCircle", new object[1]
			{
				150
			}, typeof(MonoBehaviour));
		}
		DesMark.gameObject.SetActive(false);
		// Creates four squad models around the unit, at offsets (1,0,1), (-1,0,1), (2,0,0) and
		// (-2,0,0), parented to it. ResizeSquad later hides them as HP falls.
		if (squad)
		{
			GameObject squadMember = (GameObject)Instantiate(squadModel, transform.position + new Vector3(1f, 0f, 1f), transform.rotation);
			squadMember.transform.parent = transform;
			squadChild[0] = squadMember.gameObject;
			squadMember = (GameObject)Instantiate(squadModel, transform.position + new Vector3(-1f, 0f, 1f), transform.rotation);
			squadMember.transform.parent = transform;
			squadChild[1] = squadMember.gameObject;
			squadMember = (GameObject)Instantiate(squadModel, transform.position + new Vector3(2f, 0f, 0f), transform.rotation);
			squadMember.transform.parent = transform;
			squadChild[2] = squadMember.gameObject;
			squadMember = (GameObject)Instantiate(squadModel, transform.position + new Vector3(-2f, 0f, 0f), transform.rotation);
			squadMember.transform.parent = transform;
			squadChild[3] = squadMember.gameObject;
		}
		SelectMark.renderer.enabled = true;
		SelectMark.gameObject.SetActive(false);
		// A single downward step at start, taken only when the controller is not already grounded.
		if (!controller.isGrounded)
		{
			moveDirection.y -= gravity * Time.deltaTime;
			moveDirection = transform.TransformDirection(moveDirection);
			controller.Move(moveDirection * Time.deltaTime);
		}
		// Teams 2 to 4 regenerate only inside a zone (needZone). Team leaders are exempt because
		// the check below overrides it.
		if (team == 2 || team == 3 || team == 4)
		{
			needZone = true;
		}
		if (teamLeader)
		{
			needZone = false;
		}
		yield return new WaitForSeconds(0.1f);
		UnityRuntimeServices.Invoke(CameraSC, "RegisterUnit", new object[2]
		{
			gameObject.tag,
			gameObject
		}, typeof(MonoBehaviour));
		yield return new WaitForSeconds(2f);
		// Leaders are renamed "AC" plus the team number. DEAD finds the respawn object by that
		// same name.
		if (teamLeader)
		{
			name = RuntimeServices.op_Addition("AC", team.ToString());
		}
		if (!classicAI)
		{
			if (!teamLeader && GameObject.Find(RuntimeServices.op_Addition("OctAI_", team)) != null)
			{
				UnityRuntimeServices.Invoke(GameObject.Find(RuntimeServices.op_Addition("OctAI_", team)).GetComponent("OctoberAI"), "RegiisterTeam", new object[1]
				{
					gameObject
				}, typeof(MonoBehaviour));
			}
			if (teamLeader)
			{
				UnityRuntimeServices.Invoke(rngCircle.GetComponent("rngCircle"), "changeWidth", new object[1]
				{
					1.5f
				}, typeof(MonoBehaviour));
			}
		}
		// Defaults the hold position to wherever the unit stands after the start-up waits, unless
		// HOLDONPOS already set one.
		if (holdOnPos == Vector3.zero)
		{
			holdOnPos = transform.position;
		}
	}
	
	/// <summary>
	/// Takes a string status. Only "idle" and "run" are stored in VEstat, which TargetScan checks
	/// before sending an AI unit to search. The other statuses only toggle the selection mark,
	/// destination mark, range circles and path line.
	/// </summary>
	public virtual void VE(object status)
	{
		if (RuntimeServices.EqualityOperator(status, "idle") || RuntimeServices.EqualityOperator(status, "run"))
		{
			VEstat = status;
		}
		if (RuntimeServices.EqualityOperator(status, "idle"))
		{
			if (idleClip != null)
			{
				animation.CrossFade("idle");
			}
			// The clip is swapped only when it differs, so repeated idle or run calls do not
			// restart the sound.
			if (IdleSound != null && audio.clip != IdleSound)
			{
				audio.clip = IdleSound;
				audio.Play();
			}
			if (squad)
			{
				SquadAnime("idle");
			}
		}
		else if (RuntimeServices.EqualityOperator(status, "run"))
		{
			if (runClip != null)
			{
				animation.CrossFade("run");
			}
			if (RunSound != null && audio.clip != RunSound)
			{
				audio.clip = RunSound;
				audio.Play();
			}
			if (squad)
			{
				SquadAnime("run");
			}
		}
		else if (RuntimeServices.EqualityOperator(status, "selected"))
		{
			SelectMark.gameObject.SetActive(true);
		}
		else if (RuntimeServices.EqualityOperator(status, "deselected"))
		{
			lineRenderer.SetVertexCount(0);
			SelectMark.gameObject.SetActive(false);
		}
		else if (RuntimeServices.EqualityOperator(status, "destinationMaker"))
		{
			lineRenderer.renderer.enabled = true;
			DesMark.gameObject.SetActive(true);
			rngCircle.gameObject.SetActive(true);
			// Places both range circles and the destination mark at posGdes, which SetPointSub or
			// ShowDestinationMK fills in before calling.
			rngCircle.transform.position = posGdes;
			if (teamLeader && !classicAI)
			{
				rngCircle2.transform.position = posGdes;
			}
			DesMark.transform.position = posGdes;
		}
		else if (RuntimeServices.EqualityOperator(status, "delDestinationMaker"))
		{
			if (teamLeader && !classicAI)
			{
				rngCircle2.transform.position = transform.position;
			}
			if (rngCircle != null)
			{
				rngCircle.gameObject.SetActive(false);
			}
			if (DesMark != null)
			{
				DesMark.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Does nothing but start DEAD once HP has dropped to zero. Otherwise each frame it runs the
	/// movement state machine, switches the run and idle visuals when speed changes, starts a
	/// target scan every timeInterval seconds, and regenerates HP and control once per second.
	/// </summary>
	public virtual void Update()
	{
		if (!(HP > 0f))
		{
			if (!Death)
			{
				StartCoroutine(DEAD());
			}
			return;
		}
		float spd = 0f;
		if (rotate1Rdy || moveRdy)
		{
			// While turning, the goal is the current waypoint if any are left, otherwise the
			// attack target's live position, so a chase tracks a target that is moving.
			if (rotate1Rdy && WPcount <= TotalWPcount)
			{
				posG = WP[WPcount];
			}
			else if (rotate1Rdy && setAtkTarget != null)
			{
				posG = setAtkTarget.transform.position;
			}
			Vector3 lookDir = new Vector3(posG.x - transform.position.x, 0f, posG.z - transform.position.z);
			// Counts as arrived inside DesDisReach (5, compared as a squared 25) or, while
			// dodging, inside a squared distance of NearGoalDis (200, about 14 units). On arrival
			// the unit moves to the next waypoint, unless it is following a spread node.
			if (lookDir.sqrMagnitude < (float)(DesDisReach * DesDisReach) || (doDodge && lookDir.sqrMagnitude < (float)NearGoalDis))
			{
				moveRdy = false;
				rotate1Rdy = false;
				if (WPcount < TotalWPcount && !spreadNodeMove)
				{
					WPcount++;
					rotate1Rdy = true;
				}
			}
			else
			{
				if (backMove)
				{
					// Reversing the look direction points the rear at the goal, so backward
					// driving closes the distance.
					lookDir = -lookDir;
				}
				Vector3 localDir = transform.InverseTransformPoint(transform.position + lookDir);
				// Unsigned bearing in degrees to the goal: 0 is straight ahead and 180 is straight
				// behind.
				float angle = Mathf.Abs(Mathf.Atan2(localDir.x, localDir.z) * Mathf.Rad2Deg);
				if (moveRdy && doDodge && (Xgo != 0f || Zgo != 0f))
				{
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(transform.TransformDirection(new Vector3(Xgo, 0f, Zgo))), rotateSpd_dodge);
				}
				else if (angle > (float)angleBoundary)
				{
					// A Slerp fraction of rotateSpd × dt / angle turns a roughly constant amount
					// per frame. At 60 fps, 60 × 0.0167 ≈ 1, so it turns about 1° of the remaining
					// angle each frame, about 60°/s, and stops once within angleBoundary (1°).
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookDir), (float)rotateSpd * Time.deltaTime / angle);
				}
				// Within angleBoundary2 (7°) the unit stops the turning phase and starts driving.
				// For a direct move with no waypoints, the long-range radar is asked once per leg
				// to check the path.
				if (rotate1Rdy && angle <= (float)angleBoundary2)
				{
					rotate1Rdy = false;
					moveRdy = true;
					if (!LongRngRadarScanDone && TotalWPcount == 0)
					{
						LongRngRadarScanDone = true;
						LongRngRadar(Vector3.Distance(posG, new Vector3(transform.position.x, 0f, transform.position.z)), posG);
					}
				}
				// Drives only when roughly lined up or when dodging, and never while waiting on a
				// friendly unit. Backward speed is moveFwdSpd × backSlow, for example 10 × 0.6 =
				// 6.
				if (moveRdy && !waiting && (doDodge || angle <= (float)angleBoundary2))
				{
					spd = ((!backMove) ? moveFwdSpd : (moveFwdSpd * backSlow));
					moveDirection = transform.TransformDirection(((!backMove) ? Vector3.forward : Vector3.back) * spd);
					moveDirection.y -= gravity * Time.deltaTime;
					controller.Move(moveDirection * Time.deltaTime);
				}
			}
		}
		else
		{
			// When idle, fleeing and dodging end, and the next long-range scan is re-armed.
			LongRngRadarScanDone = false;
			flee = false;
			doDodge = false;
			if (rotate2Rdy)
			{
				posG2des = new Vector3(posG2.x, transform.position.y, posG2.z);
				Vector3 localDir2 = transform.InverseTransformPoint(posG2des);
				float angle2 = Mathf.Abs(Mathf.Atan2(localDir2.x, localDir2.z) * Mathf.Rad2Deg);
				if (angle2 > (float)angleBoundary)
				{
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(posG2des - transform.position), (float)rotateSpd * Time.deltaTime / angle2);
				}
				else
				{
					rotate2Rdy = false;
				}
			}
		}
		// crrntSpd holds the previous frame's speed, so the run and idle visuals and the radar
		// switch only on the frame movement starts or stops.
		if (spd != 0f && !RuntimeServices.ToBool(crrntSpd))
		{
			VE("run");
			RadarON(true);
		}
		else if (spd == 0f && RuntimeServices.ToBool(crrntSpd))
		{
			VE("idle");
			RadarON(moveRdy);
		}
		crrntSpd = spd;
		// Periodic scan: newScanTarget refreshes the enemy table, then each mounted turret picks
		// from it. Turret A is the only one passed as primary, which lets it turn the hull.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastTime, timeInterval), Time.time)))
		{
			lastTime = Time.time;
			newScanTarget(searchRNG);
			if (nSTuni[0] == null)
			{
				stopAndFire = false;
			}
			if (setAtkTarget == null)
			{
				imMad = false;
			}
			if (TurretA != null)
			{
				TargetScan(RngA, priorTgtA, true, angA, angA_back, TurretA, selectTgtA);
			}
			if (TurretB != null)
			{
				TargetScan(RngB, priorTgtB, false, angB, angB_back, TurretB, selectTgtB);
			}
			if (TurretC != null)
			{
				TargetScan(RngC, priorTgtC, false, angC, angC_back, TurretC, selectTgtC);
			}
			if (TurretD != null)
			{
				TargetScan(RngD, priorTgtD, false, angD, angD_back, TurretD, selectTgtD);
			}
			if (SYMBOL != null)
			{
				UnityRuntimeServices.Invoke(SYMBOL.GetComponent("unitSymbol"), "MYHP", new object[1]
				{
					HP / maxHP
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(SYMBOL.GetComponent("unitSymbol"), "PanicP", new object[2]
				{
					ctrlP,
					zoneRestore
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(SYMBOL.GetComponent("unitSymbol"), "ForestP", new object[1]
				{
					RuntimeServices.EqualityOperator(forest, null) ? -1 : 0
				}, typeof(MonoBehaviour));
			}
			if (squad)
			{
				ResizeSquad();
			}
		}
		// Regeneration runs when no zone is needed or the unit is in a zone. Each step waits until
		// its timestamp passes, then adds one increment and re-arms 1 s later. HP is capped at
		// maxHP and ctrl at the current HP.
		if (!needZone || zoneRestore)
		{
			if (HP < maxHP && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", lastRstrHP, Time.time)))
			{
				HP += restoreHP;
				if (HP > maxHP)
				{
					HP = maxHP;
				}
				lastRstrHP = Time.time + 1f;
			}
			if (ctrl < HP && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", lastRstrCtrl, Time.time)))
			{
				ctrl += restoreCtrl;
				if (ctrl > HP)
				{
					ctrl = HP;
				}
				lastRstrCtrl = Time.time + 1f;
			}
			ctrlP = ctrl / HP;
		}
	}

	public virtual void LateUpdate()
	{
	}

	/// <summary>
	/// Starts a new move. It is accepted from a direct order, or from a group order only while this
	/// unit is in group-move mode. It restores the base speed, clears waypoints and the three
	/// movement flags, flattens both points to y 0, and starts the turning phase. Player units also
	/// drop their attack target. Selection and group mode end, and bk sets backward driving.
	/// </summary>
	public virtual void SetPoint(object pos, object pos2, object frmGrp, object bk)
	{
		moveFwdSpd = RuntimeServices.UnboxSingle(basicMoveFwdSpd);
		if ((RuntimeServices.ToBool(frmGrp) && grpMoveMode) || !RuntimeServices.ToBool(frmGrp))
		{
			WPcount = 1;
			TotalWPcount = 0;
			if (!onlyAI)
			{
				setAtkTarget = null;
			}
			backMove = false;
			moveRdy = false;
			rotate1Rdy = false;
			rotate2Rdy = false;
			Dis = 0;
			if (RuntimeServices.ToBool(frmGrp) && grpMoveMode)
			{
				posG = (finalPosG = (Vector3)pos);
				posG2 = (Vector3)pos2;
			}
			else
			{
				posG = (finalPosG = (Vector3)pos);
				posG2 = (Vector3)pos2;
			}
			posG.y = (posG2.y = 0f);
			finalPosG.y = 0f;
			VE("delDestinationMaker");
			rotate1Rdy = true;
			selected = false;
			grpMoveMode = false;
			backMove = RuntimeServices.UnboxBoolean(bk);
		}
	}

	/// <summary>
	/// Shows the destination preview at pos, under the same direct-or-group acceptance rule as
	/// SetPoint.
	/// </summary>
	public virtual void SetPointSub(object pos, object frmGrp)
	{
		if ((RuntimeServices.ToBool(frmGrp) && grpMoveMode) || !RuntimeServices.ToBool(frmGrp))
		{
			if (RuntimeServices.ToBool(frmGrp) && grpMoveMode)
			{
				posGdes = (Vector3)pos;
			}
			else
			{
				posGdes = (Vector3)pos;
			}
			VE("destinationMaker");
		}
	}

	public virtual void Selected(object frmGrp)
	{
		if ((RuntimeServices.ToBool(frmGrp) && grpMoveMode) || !RuntimeServices.ToBool(frmGrp))
		{
			selected = true;
		}
	}

	/// <summary>
	/// The argument turns group-move mode on or off. Group orders are only accepted while it is on.
	/// </summary>
	public virtual void AreaSelected(object i)
	{
		grpMoveMode = RuntimeServices.UnboxBoolean(i);
		selected = true;
	}

	/// <summary>
	/// Records the offset from the group's control point. For example, a unit at (10,0,5) with the
	/// centre at the origin gets (10,0,5), so a group waypoint at (100,0,100) becomes (110,0,105)
	/// for it.
	/// </summary>
	public virtual void CalMyRelativePos(object cntrlpos)
	{
		if (grpMoveMode)
		{
			AgnstCP = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position, cntrlpos);
		}
	}

	public virtual void DeSelected()
	{
		VE("delDestinationMaker");
		VE("deselected");
		grpMoveMode = false;
		selected = false;
	}

	/// <summary>
	/// Acts only on a selected unit. Unlike ForcedHalt it also drops the attack target.
	/// </summary>
	public virtual void Halt()
	{
		if (selected)
		{
			moveRdy = false;
			rotate1Rdy = false;
			rotate2Rdy = false;
			backMove = false;
			WPcount = 1;
			TotalWPcount = 0;
			grpMoveMode = false;
			selected = false;
			VE("delDestinationMaker");
			VE("deselected");
			VE("idle");
			setAtkTarget = null;
		}
	}

	/// <summary>
	/// Stops all movement and clears waypoints, selection and markers, but only when the unit is
	/// not fleeing, so a retreat already under way is not cancelled by other callers.
	/// </summary>
	public virtual void ForcedHalt()
	{
		if (!flee)
		{
			backMove = false;
			moveRdy = false;
			rotate1Rdy = false;
			rotate2Rdy = false;
			WPcount = 1;
			TotalWPcount = 0;
			grpMoveMode = false;
			selected = false;
			VE("delDestinationMaker");
			VE("deselected");
			VE("idle");
		}
	}

	/// <summary>
	/// Only the object slot and the visibility column are cleared. Type and distance are rewritten
	/// for every row refilled, and rows with no object are skipped by readers.
	/// </summary>
	public virtual void ResetTargetData()
	{
		for (int i = 0; i < nSTu; i++)
		{
			nSTuni[i] = null;
			nSTpara[i, 2] = 0;
		}
	}

	/// <summary>
	/// Fills the scan table from physics colliders on the given layer mask within r × 1.3
	/// (truncated to int). For example, a search range of 100 scans 130. Only colliders tagged with
	/// the enemy tag are kept, up to nSTu (20); the loop stops when the table is full. Without
	/// ForestAction the unit does not scan at all while it is in a forest, and it skips enemies
	/// that are in one.
	/// </summary>
	public virtual void newScanTarget(object r)
	{
		if ((!ForestAction && RuntimeServices.EqualityOperator(forest, null)) || ForestAction)
		{
			ResetTargetData();
			int scanRange = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply", r, 1.3f));
			Collider[] colliders = Physics.OverlapSphere(transform.position, scanRange, 256);
			int count = 0;
			object canSeeTarget = null;
			RaycastHit hit = default(RaycastHit);
			int count_see = 3;
			count = 0;
			for (int index = 0; index < colliders.Length; index++)
			{
				if (RuntimeServices.EqualityOperator(colliders[index].tag, ENEMYtag))
				{
					if (!ForestAction)
					{
						if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(colliders[index].gameObject.GetComponent(UnitScript), "ShowForest", new object[0], typeof(MonoBehaviour)), null))
						{
							if (count < nSTu)
							{
								nSTuni[count] = colliders[index].gameObject;
								nSTpara[count, 1] = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(colliders[index].GetComponent(UnitScript), "UnitType", new object[0], typeof(MonoBehaviour)));
								nSTpara[count, 4] = (int)(colliders[index].transform.position - transform.position).sqrMagnitude;
								// Visibility test: a ray from 3 units above this unit toward the
								// enemy, up to the scan range. It counts as visible only when the
								// first collider hit has the same name as the enemy. A ray that
								// hits nothing leaves the flag at 0 from the reset.
								canSeeTarget = Physics.Raycast(transform.position + Vector3.up * (float)count_see, (colliders[index].transform.position - transform.position).normalized, out hit, scanRange, -4613);
								if (RuntimeServices.ToBool(canSeeTarget))
								{
									if (hit.collider.name != null && hit.collider.name == colliders[index].name)
									{
										nSTpara[count, 2] = 1;
									}
									else
									{
										nSTpara[count, 2] = 0;
									}
								}
								count++;
							}
							else
							{
								break;
							}
						}
					}
					else if (count < nSTu)
					{
						nSTuni[count] = colliders[index].gameObject;
						nSTpara[count, 1] = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(colliders[index].GetComponent(UnitScript), "UnitType", new object[0], typeof(MonoBehaviour)));
						nSTpara[count, 4] = (int)(colliders[index].transform.position - transform.position).sqrMagnitude;
						canSeeTarget = Physics.Raycast(transform.position + Vector3.up * (float)count_see, (colliders[index].transform.position - transform.position).normalized, out hit, scanRange, -6661);
						if (RuntimeServices.ToBool(canSeeTarget))
						{
							if (hit.collider.name != null && hit.collider.name == colliders[index].name)
							{
								nSTpara[count, 2] = 1;
							}
							else
							{
								nSTpara[count, 2] = 0;
							}
						}
						count++;
					}
					else
					{
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks a target for one turret from the scan table. RNG is the turret range, compared squared
	/// (for RNG 100: 10000 to fire, 11000 to aim, 13000 to turn the hull). PRIORITY is a preferred
	/// unit type. PrimaryWep marks the hull weapon. Ang is a facing cone, with ab flipping it
	/// rearward. selectTgt chooses the nearest (0), the farthest (1) or either at random (2). The
	/// method then fires, aims, turns the hull or starts an AI search.
	/// </summary>
	public virtual void TargetScan(object RNG, object PRIORITY, object PrimaryWep, object Ang, object ab, object turret, object selectTgt)
	{
		object actualPriority = PrimaryWep;
		object VisualField = Ang;
		object turretObj = turret;
		bool turretBack = false;
		object preciseGet = null;
		object targetDist_nearest = null;
		object n1 = null;
		bool priorityFound = false;
		int i = 0;
		object dist = null;
		object tgtType = null;
		object TurretrotDone = null;
		int selINco = 0;
		selINco = RuntimeServices.UnboxInt32(selectTgt);
		object targetTr = null;
		object needRotate = null;
		preciseGet = false;
		int fq = 0;
		turretBack = RuntimeServices.UnboxBoolean(ab);
		object rngsq = null;
		object rngsq2 = null;
		object rngsq3 = null;
		rngsq3 = RuntimeServices.InvokeBinaryOperator("op_Multiply", RNG, RNG);
		rngsq = RuntimeServices.InvokeBinaryOperator("op_Multiply", rngsq3, 1.3f);
		rngsq2 = RuntimeServices.InvokeBinaryOperator("op_Multiply", rngsq3, 1.1f);
		float BestNearest = float.PositiveInfinity;
		float BestNearest2 = float.PositiveInfinity;
		float BestFarthest = float.PositiveInfinity;
		// Mode 2 draws a fresh 50/50 choice between nearest and farthest on every scan.
		if (selINco == 2)
		{
			if (!(UnityEngine.Random.value >= 0.5f))
			{
				selINco = 0;
			}
			else
			{
				selINco = 1;
			}
		}
		// For farthest-first the running best starts at 0, so any larger distance replaces it.
		// Nearest-first starts at infinity.
		if (selINco == 1)
		{
			BestFarthest = 0f;
		}
		for (i = 0; i < nSTu; ++i)
		{
			if (nSTuni[i] != null)
			{
				dist = nSTpara[i, 4];
				TurretrotDone = true;
				// The cone test applies only to non-primary turrets with Ang ≤ 1. x is the
				// sideways part of the unit direction to the target (−1 to 1), so |x| < Ang keeps
				// targets within the cone's width. The z test then keeps the front half, or the
				// rear half when ab is set; at Ang 1 it allows 0.3 of overlap past the side.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", VisualField, 1)) && !RuntimeServices.ToBool(actualPriority))
				{
					needRotate = transform.InverseTransformPoint(nSTuni[i].transform.position).normalized;
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.Invoke(typeof(Mathf), "Abs", new object[1]
					{
						RuntimeServices.GetProperty(needRotate, "x")
					}, typeof(MonoBehaviour)), VisualField)))
					{
						if (RuntimeServices.EqualityOperator(VisualField, 1))
						{
							if ((!turretBack && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(needRotate, "z"), -0.3f))) || (turretBack && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(needRotate, "z"), 0.3f))))
							{
								TurretrotDone = true;
							}
							else
							{
								TurretrotDone = false;
							}
						}
						else if ((!turretBack && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(needRotate, "z"), 0))) || (turretBack && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(needRotate, "z"), 0))))
						{
							TurretrotDone = true;
						}
						else
						{
							TurretrotDone = false;
						}
					}
					else
					{
						TurretrotDone = false;
					}
				}
				if (RuntimeServices.ToBool(TurretrotDone))
				{
					// fq counts every enemy inside firing range, seen or not. It is later used to
					// decide whether to send the crowd request.
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", dist, rngsq3)))
					{
						fq++;
						if (nSTpara[i, 2] == 1)
						{
							Debug.DrawLine(transform.position + Vector3.up, nSTuni[i].transform.position, Color.yellow);
							dist = (nSTuni[i].transform.position - transform.position).sqrMagnitude;
							tgtType = nSTpara[i, 1];
							// The ordered attack target, once visible and in range, beats every
							// other choice. The unit stops moving so it can engage, and the loop
							// ends.
							if (setAtkTarget != null && nSTuni[i].gameObject == setAtkTarget)
							{
								if (selINco == 0)
								{
									BestFarthest = 0f;
								}
								else
								{
									BestFarthest = float.PositiveInfinity;
								}
								targetTr = nSTuni[i];
								preciseGet = true;
								moveRdy = false;
								rotate1Rdy = false;
								rotate2Rdy = false;
								VE("idle");
								WPcount = 1;
								TotalWPcount = 0;
								break;
							}
							else
							{
								// The first visible enemy of the priority type is taken straight
								// away. After that only other priority-type enemies can replace
								// it, by the nearest or farthest rule. Until one is found, any
								// visible enemy competes by distance.
								if (RuntimeServices.EqualityOperator(tgtType, PRIORITY) && !priorityFound)
								{
									priorityFound = true;
									BestFarthest = RuntimeServices.UnboxSingle(dist);
									targetTr = nSTuni[i];
									preciseGet = true;
								}
								if (!priorityFound)
								{
									switch (selINco)
									{
										case 0:
											if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", BestFarthest, dist)))
											{
												BestFarthest = RuntimeServices.UnboxSingle(dist);
												targetTr = nSTuni[i];
												preciseGet = true;
											}
											break;
										case 1:
											if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", BestFarthest, dist)))
											{
												BestFarthest = RuntimeServices.UnboxSingle(dist);
												targetTr = nSTuni[i];
												preciseGet = true;
											}
											break;
									}
								}
								else
								{
									switch (selINco)
									{
										case 0:
											if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", BestFarthest, dist)) && RuntimeServices.EqualityOperator(tgtType, PRIORITY))
											{
												BestFarthest = RuntimeServices.UnboxSingle(dist);
												targetTr = nSTuni[i];
												preciseGet = true;
											}
											break;
										case 1:
											if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", BestFarthest, dist)) && RuntimeServices.EqualityOperator(tgtType, PRIORITY))
											{
												BestFarthest = RuntimeServices.UnboxSingle(dist);
												targetTr = nSTuni[i];
												preciseGet = true;
											}
											break;
									}
								}
							}
						}
						else
						{
							preciseGet = false;
						}
					}
					// Aim-only fallback: the nearest enemy inside 1.1 × range² considered while
					// preciseGet is false. The turret may point at it but does not fire.
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", dist, rngsq2)) && !RuntimeServices.ToBool(preciseGet) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", BestNearest2, dist)))
					{
						BestNearest2 = RuntimeServices.UnboxSingle(dist);
						targetDist_nearest = nSTuni[i];
					}
					// Hull-turn candidate, used only when the unit is not moving. It prefers the
					// firing target, then the aim target; failing both, it takes the nearest enemy
					// inside 1.3 × range². Setting BestNearest to 0 stops later rows from
					// replacing the first two kinds.
					if (!rotate1Rdy && !moveRdy)
					{
						if (!RuntimeServices.EqualityOperator(targetTr, null))
						{
							BestNearest = 0f;
							n1 = targetTr;
						}
						else if (!RuntimeServices.EqualityOperator(targetDist_nearest, null))
						{
							n1 = targetDist_nearest;
							BestNearest = 0f;
						}
						else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", dist, rngsq)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", dist, BestNearest)))
						{
							BestNearest = RuntimeServices.UnboxSingle(dist);
							n1 = nSTuni[i];
						}
					}
				}
			}
		}
		bool noPriInRng = true;
		GameObject mostNearestTgt;
		// For the primary turret with a cone, a chosen target outside the forward cone is not
		// fired on. An idle unit turns the hull toward it instead.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", VisualField, 1)) && RuntimeServices.ToBool(actualPriority))
		{
			mostNearestTgt = null;
			if (!RuntimeServices.EqualityOperator(targetTr, null))
			{
				object candidate = targetTr;
				if (!(targetTr is GameObject))
				{
					candidate = RuntimeServices.Coerce(candidate, typeof(GameObject));
				}
				mostNearestTgt = (GameObject)candidate;
			}
			else if (!RuntimeServices.EqualityOperator(targetDist_nearest, null))
			{
				object candidate = targetDist_nearest;
				if (!(targetDist_nearest is GameObject))
				{
					candidate = RuntimeServices.Coerce(candidate, typeof(GameObject));
				}
				mostNearestTgt = (GameObject)candidate;
			}
			else if (!RuntimeServices.EqualityOperator(n1, null))
			{
				object candidate = n1;
				if (!(n1 is GameObject))
				{
					candidate = RuntimeServices.Coerce(candidate, typeof(GameObject));
				}
				mostNearestTgt = (GameObject)candidate;
			}
			else
			{
				mostNearestTgt = null;
			}
			if (mostNearestTgt != null)
			{
				needRotate = transform.InverseTransformPoint(mostNearestTgt.transform.position).normalized;
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(needRotate, "x"), RuntimeServices.InvokeUnaryOperator("op_UnaryNegation", VisualField))) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(needRotate, "x"), VisualField)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(needRotate, "z"), 0)))
				{
					noPriInRng = true;
				}
				else
				{
					noPriInRng = false;
					if (!rotate1Rdy && !moveRdy)
					{
						posG2 = mostNearestTgt.transform.position;
						posG = transform.position;
						rotate2Rdy = true;
					}
				}
			}
		}
		if (noPriInRng)
		{
			// Firing path, taken when a firing target exists and the loop left TurretrotDone true.
			// The fire delay is refreshed from ctrlP first.
			if (!RuntimeServices.EqualityOperator(targetTr, null) && RuntimeServices.ToBool(TurretrotDone))
			{
				Debug.DrawLine(transform.position + Vector3.up, (Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(targetTr, "transform"), "position"), Color.red);
				UpdateFireRate();
				if (onlyAI && !backMove)
				{
					if ((!ForestAction && RuntimeServices.EqualityOperator(forest, null)) || ForestAction)
					{
						Debug.Log("stp Fire");
						// An AI unit not backing up halts to fire with probability stopandfire
						// (0.66 by default). Backing up is excluded so a retreat is not stopped.
						if (!(UnityEngine.Random.value >= stopandfire))
						{
							stopAndFire = true;
							moveRdy = false;
							rotate1Rdy = false;
							rotate2Rdy = false;
							VE("idle");
							WPcount = 1;
							TotalWPcount = 0;
						}
					}
				}
				// Requests go to the event manager only while control is above 60% and the turret
				// reports its next shot within 1. The code-5 request goes at most once every 40 s;
				// between those, code 2 is sent when more than three enemies are in range.
				if (shootME && !RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", ctrlP, 0.6f)) && !RuntimeServices.EqualityOperator(targetTr, null) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(turretObj, "GetComponent", new object[1] { "Turret" }, typeof(MonoBehaviour)), "NextFireTime", new object[0], typeof(MonoBehaviour)), 1)))
				{
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastTimeFire, 40), Time.time)))
					{
						UnityRuntimeServices.Invoke(ShootMe, "Request", new object[10]
						{
							5,
							gameObject,
							2.5f,
							targetTr,
							2.5f,
							null,
							0,
							null,
							0,
							team
						}, typeof(MonoBehaviour));
						lastTimeFire = Time.time;
					}
					else if (fq > 3)
					{
						UnityRuntimeServices.Invoke(ShootMe, "Request", new object[10]
						{
							2,
							gameObject,
							2.5f,
							targetTr,
							2.5f,
							null,
							0,
							null,
							0,
							team
						}, typeof(MonoBehaviour));
					}
				}
				// Hands the turret the target, the current fire delay and the squared distance to
				// the target.
				UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(turretObj, "GetComponent", new object[1]
				{
					"Turret"
				}, typeof(MonoBehaviour)), "AtkTarget", new object[3]
				{
					targetTr,
					atkDelay,
					RuntimeServices.GetProperty(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(targetTr, "transform"), "position"), transform.position), "sqrMagnitude")
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(SYMBOL.GetComponent("unitSymbol"), "InAction", new object[0], typeof(MonoBehaviour));
				if (RuntimeServices.ToBool(actualPriority) && !RuntimeServices.EqualityOperator(n1, null))
				{
					posG2 = (Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(n1, "transform"), "position");
					posG = transform.position;
					rotate2Rdy = true;
				}
			}
			else if (!RuntimeServices.EqualityOperator(targetDist_nearest, null))
			{
				// Aim-only: the turret stops firing and tracks the nearest enemy just outside
				// firing range.
				UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(turretObj, "GetComponent", new object[1]
				{
					"Turret"
				}, typeof(MonoBehaviour)), "StopFire", new object[0], typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(turretObj, "GetComponent", new object[1]
				{
					"Turret"
				}, typeof(MonoBehaviour)), "AimTarget", new object[1]
				{
					targetDist_nearest
				}, typeof(MonoBehaviour));
				if (RuntimeServices.ToBool(actualPriority) && !RuntimeServices.EqualityOperator(n1, null))
				{
					posG2 = (Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(n1, "transform"), "position");
					posG = transform.position;
					rotate2Rdy = true;
				}
			}
			else if (RuntimeServices.ToBool(actualPriority) && !RuntimeServices.EqualityOperator(n1, null))
			{
				UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(turretObj, "GetComponent", new object[1]
				{
					"Turret"
				}, typeof(MonoBehaviour)), "StopFire", new object[0], typeof(MonoBehaviour));
				posG2 = (Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(n1, "transform"), "position");
				posG = transform.position;
				rotate2Rdy = true;
			}
			else if (onlyAI && RuntimeServices.EqualityOperator(VEstat, "idle") && setAtkTarget == null && !waiting && !spreadNodeMove)
			{
				StartCoroutine(SearchNord());
			}
		}
		// Fire stops whenever neither a firing nor an aiming target was found.
		if (RuntimeServices.EqualityOperator(targetDist_nearest, null) && RuntimeServices.EqualityOperator(targetTr, null))
		{
			UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(turretObj, "GetComponent", new object[1]
			{
				"Turret"
			}, typeof(MonoBehaviour)), "StopFire", new object[0], typeof(MonoBehaviour));
		}
		// Chasing: if an ordered target exists but is not the one being engaged, the primary
		// turret puts the unit back into the turning phase. Update then steers toward the target's
		// current position. AI units resume the chase only when no target was picked at all.
		if (!onlyAI && RuntimeServices.ToBool(actualPriority) && setAtkTarget != null && !flee && (RuntimeServices.EqualityOperator(targetTr, null) || !RuntimeServices.EqualityOperator(targetTr, setAtkTarget)))
		{
			rotate1Rdy = true;
		}
		else if (onlyAI && RuntimeServices.ToBool(actualPriority) && setAtkTarget != null && RuntimeServices.EqualityOperator(targetTr, null) && !flee)
		{
			rotate1Rdy = true;
		}

		// AI units without ForestAction give up a target that is in a forest, or while they are in
		// one themselves. The chance is 25% per TargetScan call, so with one turret scanning every
		// 2 s a chase lasts about 8 s on average.
		if (onlyAI && setAtkTarget != null && !ForestAction)
		{
			if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(setAtkTarget.gameObject.GetComponent(UnitScript), "ShowForest", new object[0], typeof(MonoBehaviour)), null) || !RuntimeServices.EqualityOperator(forest, null))
			{
				if (!(UnityEngine.Random.value >= 0.25f))
				{
					setAtkTarget = null;
				}
			}
		}
	}

	/// <summary>
	/// Orders an attack on tgt, for a selected unit or any AI unit that is not fleeing. The current
	/// move is cancelled, both goals are set to the target at the unit's own height, the long-range
	/// radar is pointed along the path, and turning starts. Update and TargetScan keep following
	/// the target from there.
	/// </summary>
	public virtual void Target(GameObject tgt)
	{
		object distance = null;
		if (tgt != null && (selected || onlyAI) && !flee)
		{
			ForcedHalt();
			setAtkTarget = tgt;
			finalPosG = (posG = setAtkTarget.transform.position);
			posG2 = setAtkTarget.transform.position;
			posG.y = (posG2.y = transform.position.y);
			finalPosG.y = transform.position.y;
			VE("delDestinationMaker");
			distance = Vector3.Distance(posG, new Vector3(transform.position.x, 0f, transform.position.z));
			LongRngRadar(distance, posG);
			rotate1Rdy = true;
			selected = false;
			grpMoveMode = false;
		}
	}

	/// <summary>
	/// Applies a hit. Regeneration is delayed first, then the attacker is recorded for reports and
	/// revenge. Hits are scaled by direction and resistance, and reduced in a forest. HP and
	/// control are clamped, the smoke and symbol displays are updated, an AI unit may
	/// counter-attack, and control under 20% starts a retreat. Hits of zero or less are ignored.
	/// </summary>
	public virtual void Damage(object dmgType, object dmg, object panic, object hitPos, object AtkrObj)
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", dmg, 0)))
		{
			ResotrDelay();
			object angle = null;
			object rDmg = null;
			object rPanic = null;
			object i = null;
			if (RuntimeServices.EqualityOperator(AtkrObj, null))
			{
				// The attacker is kept only when it carries the enemy tag and is not named
				// "FB(Clone)". Otherwise the previous Atkr stays.
				Atkr = null;
			}
			else if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(AtkrObj, "tag"), ENEMYtag) && !RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(AtkrObj, "name"), "FB(Clone)"))
			{
				object attacker = AtkrObj;
				if (!(AtkrObj is GameObject))
				{
					attacker = RuntimeServices.Coerce(attacker, typeof(GameObject));
				}
				Atkr = (GameObject)attacker;
			}
			i = dmgType;
			if (!RuntimeServices.EqualityOperator(AtkrObj, null))
			{
				localTarget = transform.InverseTransformPoint((Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(AtkrObj, "transform"), "position")).normalized;
				angle = Mathf.Atan2(RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(localTarget, "x")), RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(localTarget, "z"))) * Mathf.Rad2Deg;
				angle = UnityRuntimeServices.Invoke(typeof(Mathf), "Abs", new object[1]
				{
					angle
				}, typeof(MonoBehaviour));
				// Damage grows with the attacker's bearing: dmg × (2 × angle + 180) / 180 ×
				// resistance.x. A front hit (0°) is ×1, a side hit (90°) ×2 and a rear hit (180°)
				// ×3. For example, 10 damage from the side with resistance 1 gives 20.
				rDmg = RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", dmg, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Multiply", angle, 2), 180)), 180), resistance[RuntimeServices.UnboxInt32(i)].x);
			}
			else
			{
				rDmg = RuntimeServices.InvokeBinaryOperator("op_Multiply", dmg, resistance[RuntimeServices.UnboxInt32(i)].x);
			}
			rPanic = RuntimeServices.InvokeBinaryOperator("op_Multiply", panic, resistance[RuntimeServices.UnboxInt32(i)].y);
			if (!RuntimeServices.EqualityOperator(forest, null))
			{
				// Being in a forest cuts damage to 67% and control loss to 75%.
				rDmg = RuntimeServices.InvokeBinaryOperator("op_Multiply", rDmg, 0.67f);
				rPanic = RuntimeServices.InvokeBinaryOperator("op_Multiply", rPanic, 0.75f);
			}
			HP = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", HP, rDmg));
			if (!(HP > 0))
			{
				HP = 0;
				ctrl = 0f;
			}
			ctrl = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", ctrl, rPanic));
			// Control never exceeds the HP left and never goes below zero.
			if (!(ctrl <= HP))
			{
				ctrl = HP;
			}
			if (!(ctrl > 0))
			{
				ctrl = 0f;
			}
			ctrlP = ctrl / HP;
			if (dmgSmoke != null)
			{
				UnityRuntimeServices.Invoke(dmgSmoke.GetComponent("damageSmoke"), "SmokeChange", new object[1]
				{
					HP / maxHP
				}, typeof(MonoBehaviour));
			}
			if (onlyAI && !imMad && !flee)
			{
				CalIshouldMad(Atkr);
			}
			if (!RuntimeServices.EqualityOperator(rDmg, 0))
			{
				UnityRuntimeServices.Invoke(SYMBOL.GetComponent("unitSymbol"), "MYHP", new object[1]
				{
					HP / maxHP
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(SYMBOL.GetComponent("unitSymbol"), "InAction", new object[0], typeof(MonoBehaviour));
			}
			if (HP > 0f && !(ctrlP >= 0.2f) && !flee && Atkr != null)
			{
				TheyAreEverywhere(Atkr.transform.position);
			}
		}
	}

	/// <summary>
	/// Moves both regeneration timestamps battleRestoreDealy (5) seconds ahead, so no HP or control
	/// comes back until 5 s after the latest hit.
	/// </summary>
	public virtual void ResotrDelay()
	{
		lastRstrCtrl = (lastRstrHP = Time.time + (float)battleRestoreDealy);
	}

	/// <summary>
	/// Maps control to turret delay: below 20% gives 100, below 40% gives 8, below 60% gives 5,
	/// below 80% gives 2, otherwise 1. For example, ctrlP 0.5 gives a delay of 5.
	/// </summary>
	public virtual void UpdateFireRate()
	{
		if (!(ctrlP >= 0.2f))
		{
			atkDelay = 100f;
		}
		else if (!(ctrlP >= 0.4f))
		{
			atkDelay = 8f;
		}
		else if (!(ctrlP >= 0.6f))
		{
			atkDelay = 5f;
		}
		else if (!(ctrlP >= 0.8f))
		{
			atkDelay = 2f;
		}
		else
		{
			atkDelay = 1f;
		}
	}

	/// <summary>
	/// Removes decCtrl (1) from control, clamps at zero and refreshes ctrlP. It does nothing once
	/// control is at zero.
	/// </summary>
	public virtual void DecreaseCtrl()
	{
		if (!(ctrl <= 0))
		{
			ctrl -= decCtrl;
			if (!(ctrl >= 0))
			{
				ctrl = 0f;
			}
			ctrlP = ctrl / HP;
		}
	}

	/// <summary>
	/// Panic retreat. The unit is marked as fleeing, a code-4 request is sent, and it heads 100
	/// units straight away from pos, or to its leader if it has one, driving backward so it keeps
	/// facing the threat. For example, at the origin with a threat at (10,0,0) it backs to
	/// (-100,0,0). Flee ends when Update finds the unit idle.
	/// </summary>
	public virtual void TheyAreEverywhere(object pos)
	{
		object posDesDefinite = null;
		int DesDis = 100;
		flee = true;
		if (shootME)
		{
			UnityRuntimeServices.Invoke(ShootMe, "Request", new object[10]
			{
				4,
				gameObject,
				3,
				null,
				0,
				null,
				0,
				null,
				0,
				team
			}, typeof(MonoBehaviour));
		}
		ForcedHalt();
		if (ourLeader == null)
		{
			posDesDefinite = RuntimeServices.InvokeBinaryOperator("op_Addition", transform.position, RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position, pos), "normalized"), DesDis));
		}
		else
		{
			posDesDefinite = ourLeader.transform.position;
		}
		SetPoint(posDesDefinite, posDesDefinite, false, true);
		DeSelected();
	}

	/// <summary>
	/// Called when something blocks the path. If the blocker is a friendly unit that is turning or
	/// waiting, and has not set its own DontWaitMeAnymore, this unit waits idle instead. Setting
	/// dontWaitMeAnymore here means units blocked by this one will not wait on it in turn. When
	/// dodging, the 360° radar is asked for a clear angle.
	/// </summary>
	public virtual void DoDodge(object dodge, object obstacleRange, object obstacle)
	{
		doDodge = RuntimeServices.UnboxBoolean(dodge);
		waiting = false;
		dontWaitMeAnymore = true;
		if (!RuntimeServices.EqualityOperator(obstacle, null))
		{
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(obstacle, "tag"), ENEMYtag))
			{
				doDodge = RuntimeServices.UnboxBoolean(dodge);
			}
			else if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(obstacle, "tag"), FRIENDtag) && (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(obstacle, "GetComponent", new object[1]
			{
				UnitScript
			}, typeof(MonoBehaviour)), "Rotate1", new object[0], typeof(MonoBehaviour))) || RuntimeServices.ToBool(UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(obstacle, "GetComponent", new object[1]
			{
				UnitScript
			}, typeof(MonoBehaviour)), "Waiting", new object[0], typeof(MonoBehaviour)))) && !RuntimeServices.ToBool(UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(obstacle, "GetComponent", new object[1]
			{
				UnitScript
			}, typeof(MonoBehaviour)), "DontWaitMeAnymore", new object[0], typeof(MonoBehaviour))))
			{
				Debug.Log("wating");
				waiting = true;
				VE("idle");
				transform.Translate(Vector3.zero);
				transform.Rotate(Vector3.zero);
			}
		}
		if (doDodge)
		{
			UnityRuntimeServices.Invoke(Radar360.GetComponent("RADAR2"), "CalBestAngle", new object[2]
			{
				obstacleRange,
				null
			}, typeof(MonoBehaviour));
		}
	}

	/// <summary>
	/// Stores a local-space steering direction. Update turns toward it at the dodge rate while
	/// moving and dodging.
	/// </summary>
	public virtual void CalDoDodge(object Xpos, object Zpos)
	{
		Xgo = RuntimeServices.UnboxSingle(Xpos);
		Zgo = RuntimeServices.UnboxSingle(Zpos);
	}

	/// <summary>
	/// Enables the radar on the side the unit is driving toward, front or back, and switches both
	/// off when the argument is false.
	/// </summary>
	public virtual void RadarON(object i)
	{
		if (RuntimeServices.ToBool(i))
		{
			if (!backMove)
			{
				UnityRuntimeServices.Invoke(BkRadar.GetComponent("FrontRadar"), "RadarOn", new object[1]
				{
					false
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(FrntRadar.GetComponent("FrontRadar"), "RadarOn", new object[1]
				{
					true
				}, typeof(MonoBehaviour));
			}
			else
			{
				UnityRuntimeServices.Invoke(BkRadar.GetComponent("FrontRadar"), "RadarOn", new object[1]
				{
					true
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(FrntRadar.GetComponent("FrontRadar"), "RadarOn", new object[1]
				{
					false
				}, typeof(MonoBehaviour));
			}
		}
		else
		{
			UnityRuntimeServices.Invoke(BkRadar.GetComponent("FrontRadar"), "RadarOn", new object[1]
			{
				false
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(FrntRadar.GetComponent("FrontRadar"), "RadarOn", new object[1]
			{
				false
			}, typeof(MonoBehaviour));
		}
	}

	/// <summary>
	/// Appends a waypoint. The count is increased before the write, so the first waypoint lands at
	/// index 1. The array doubles when the new index reaches its length; for example, the tenth
	/// waypoint grows it from 10 to 20. Group waypoints are shifted by this unit's formation
	/// offset.
	/// </summary>
	public virtual void SetWaypoint(object pos, object frmGrp, object bk)
	{
		TotalWPcount++;
		if (TotalWPcount >= WP.Length)
		{
			System.Array.Resize(ref WP, WP.Length * 2);
		}
		if (RuntimeServices.ToBool(frmGrp) && grpMoveMode)
		{
			WP[TotalWPcount] = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", pos, AgnstCP);
		}
		else
		{
			WP[TotalWPcount] = (Vector3)pos;
		}
	}

	public virtual void LongRngRadar(object distance, object destination)
	{
		if (!backMove)
		{
			UnityRuntimeServices.Invoke(FrntRadar.GetComponent("FrontRadar"), "LongRngRadar", new object[2]
			{
				distance,
				destination
			}, typeof(MonoBehaviour));
		}
		else
		{
			UnityRuntimeServices.Invoke(BkRadar.GetComponent("FrontRadar"), "LongRngRadar", new object[2]
			{
				distance,
				destination
			}, typeof(MonoBehaviour));
		}
	}

	/// <summary>
	/// Inserts a detour: the beacon first, then the previous goal posG, and restarts turning.
	/// </summary>
	public virtual void BeaconManageReport1(object buildingName, object beacon)
	{
		ForcedHalt();
		SetWaypoint(beacon, false, backMove);
		SetWaypoint(posG, grpMoveMode, backMove);
		rotate1Rdy = true;
	}

	/// <summary>
	/// Re-routes through one or two beacons and then back to the intended goal. With a single
	/// beacon object, the goal is taken from the last queued waypoint before ForcedHalt clears the
	/// list. With no beacon the unit just stops.
	/// </summary>
	public virtual void BeaconManageReport2(object buildingName, object beacon, object nextBeacon)
	{
		if (!RuntimeServices.EqualityOperator(nextBeacon, null))
		{
			ForcedHalt();
			SetWaypoint(beacon, false, backMove);
			SetWaypoint(nextBeacon, false, backMove);
			SetWaypoint(posG, grpMoveMode, backMove);
			rotate1Rdy = true;
		}
		else if (!RuntimeServices.EqualityOperator(beacon, null))
		{
			if (TotalWPcount > 0)
			{
				posG = WP[TotalWPcount];
			}
			ForcedHalt();
			WPcount = 1;
			TotalWPcount = 0;
			SetWaypoint(RuntimeServices.GetProperty(RuntimeServices.GetProperty(beacon, "transform"), "position"), false, backMove);
			SetWaypoint(posG, grpMoveMode, backMove);
			rotate1Rdy = true;
		}
		else
		{
			ForcedHalt();
		}
	}

	/// <summary>
	/// Reports the hovered unit to the camera script and shows its selection mark and range circle
	/// at its own position, unless it is already selected, in which case the order markers stay.
	/// </summary>
	public virtual void OnMouseOver()
	{
		UnityRuntimeServices.Invoke(CameraSC, "ONMOUSEUNIT", new object[1]
		{
			gameObject
		}, typeof(MonoBehaviour));
		showSelect = true;
		if (!selected)
		{
			VE("selected");
			rngCircle.gameObject.SetActive(true);
			rngCircle.transform.position = transform.position;
		}
	}

	public virtual void OnMouseEnter()
	{
	}

	public virtual void OnMouseExit()
	{
		// A single null argument tells the camera script that no unit is hovered.
		UnityRuntimeServices.Invoke(CameraSC, "ONMOUSEUNIT", new object[1], typeof(MonoBehaviour));
		showSelect = false;
		if (!selected)
		{
			rngCircle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Predicts where the unit will be after sec seconds of straight travel along its current
	/// facing, at its own height. For example, at speed 10 for 2 s it is 20 units ahead, or 12
	/// behind when backing at ×0.6. A unit that is not driving, or is waiting, returns its current
	/// position.
	/// </summary>
	public virtual Vector3 FuturePos(object sec)
	{
		if (moveRdy && !waiting)
		{
			Vector3 realPos = default(Vector3);
			if (backMove)
			{
				realPos = transform.TransformPoint((Vector3)RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", Vector3.back * moveFwdSpd, sec), backSlow));
			}
			else
			{
				realPos = transform.TransformPoint((Vector3)RuntimeServices.InvokeBinaryOperator("op_Multiply", Vector3.forward * moveFwdSpd, sec));
			}
			realPos.y = transform.position.y;
			Debug.DrawLine(transform.position, realPos, Color.yellow);
			return realPos;
		}
		return transform.position;
	}

	/// <summary>
	/// Stores the team AI component found on i and this unit's ID within that team. SendReport uses
	/// both.
	/// </summary>
	public virtual void OctAI(object i, object n)
	{
		object comp = UnityRuntimeServices.Invoke(i, "GetComponent", new object[1]
		{
			"OctoberAI"
		}, typeof(MonoBehaviour));
		octAI = (Component)((!(comp is Component)) ? RuntimeServices.Coerce(comp, typeof(Component)) : comp);
		teamID = RuntimeServices.UnboxInt32(n);
	}

	/// <summary>
	/// Small accessors used by other units, the AI and the UI through dynamic calls.
	/// </summary>
	public virtual int ShowTeamID()
	{
		return teamID;
	}

	public virtual void groupID(int s)
	{
		grpID = s;
	}

	public virtual bool ForestActionCheck()
	{
		return ForestAction;
	}

	public virtual int UnitType()
	{
		return unitType;
	}

	public virtual object VEStat()
	{
		return VEstat;
	}

	public virtual bool Waiting()
	{
		return waiting;
	}

	public virtual bool FLEE()
	{
		return flee;
	}

	public virtual void AddSupply(int i)
	{
		supply += i;
	}

	public virtual float ReturnCtrlP()
	{
		return ctrlP;
	}

	public virtual int teamNum()
	{
		return team;
	}

	public virtual void teamSetNum(object i)
	{
		team = RuntimeServices.UnboxInt32(i);
	}

	public virtual int ShowSupply()
	{
		return supply;
	}

	public virtual bool teamL()
	{
		return teamLeader;
	}

	/// <summary>
	/// Inside a zone both HP and control regenerate at rp per second. Outside, the constructor's
	/// defaults of 2.5 and 3 come back.
	/// </summary>
	public virtual void Zone(object i, float rp)
	{
		zoneRestore = RuntimeServices.UnboxBoolean(i);
		if (RuntimeServices.ToBool(i))
		{
			restoreHP = rp;
			restoreCtrl = rp;
		}
		else
		{
			restoreHP = 2.5f;
			restoreCtrl = 3f;
		}
	}

	/// <summary>
	/// Formats health as "HP%(control%)"; for example, 25 of 50 HP with ctrlP 0.8 gives "50(80)".
	/// </summary>
	public virtual string HPDis()
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Mathf.Round(HP / maxHP * 100f)), "("), Mathf.Round(ctrlP * 100f)), ")");
	}

	public virtual bool Rotate1()
	{
		return rotate1Rdy;
	}

	public virtual bool MoveRDY()
	{
		return moveRdy;
	}

	public virtual GameObject rtrnSymbol()
	{
		return SYMBOL;
	}

	public virtual bool AirReturn()
	{
		return AIR;
	}

	public virtual bool DontWaitMeAnymore()
	{
		return dontWaitMeAnymore;
	}

	public virtual bool ShowSelected()
	{
		return selected;
	}

	public virtual void OurLeader(object o)
	{
		ourLeader = (GameObject)((!(o is GameObject)) ? RuntimeServices.Coerce(o, typeof(GameObject)) : o);
	}

	public virtual GameObject ReturnOurL()
	{
		return ourLeader;
	}

	public virtual bool ShowSelected2()
	{
		return showSelect;
	}

	public virtual object ReturnSpd()
	{
		return basicMoveFwdSpd;
	}

	/// <summary>
	/// Overrides the current speed only for units whose base speed is nonzero. The next SetPoint
	/// restores the base speed.
	/// </summary>
	public virtual void ChangeSpd(object v)
	{
		if (!RuntimeServices.EqualityOperator(basicMoveFwdSpd, 0))
		{
			moveFwdSpd = RuntimeServices.UnboxSingle(v);
		}
	}

	public virtual int ShowUnitTypeID()
	{
		return unitTypeID;
	}

	public virtual bool ShowSelected3()
	{
		return showSelect || selected;
	}

	public virtual void registerSymbol(object sym)
	{
		SYMBOL = (GameObject)((!(sym is GameObject)) ? RuntimeServices.Coerce(sym, typeof(GameObject)) : sym);
	}

	public virtual void UIcolor(Color clr)
	{
		DesMark.renderer.material.color = clr;
		SelectMark.renderer.material.color = clr;
		lineRenderer.SetColors(clr, clr);
	}

	public virtual int unitSymbol()
	{
		return unitSymbolType;
	}

	public virtual void Forest(GameObject i)
	{
		forest = i;
	}

	public virtual object ShowForest()
	{
		return forest;
	}

	public virtual bool Squad()
	{
		return squad;
	}

	public virtual void MakeRotate1RdyTrue()
	{
		rotate1Rdy = true;
	}

	/// <summary>
	/// Ends the current leg and heads for the second waypoint, starting with the turning phase.
	/// </summary>
	public virtual void MakeMoveRdyTrue()
	{
		rotate1Rdy = false;
		moveRdy = false;
		WPcount = 2;
		rotate1Rdy = true;
		moveRdy = false;
	}

	public virtual void SpreadNodeMoving(object i)
	{
		spreadNodeMove = RuntimeServices.UnboxBoolean(i);
	}

	public virtual void StopChase()
	{
		setAtkTarget = null;
	}

	/// <summary>
	/// Scans run once lastTime + timeInterval has passed, so a future value here postpones the next
	/// scan.
	/// </summary>
	public virtual void LastTiming(float i)
	{
		lastTime = i;
	}

	/// <summary>
	/// For a unit that is moving and not selected, shows the destination mark at the final goal. It
	/// draws a two-point line in local space from the unit to 3 units above that goal.
	/// </summary>
	public virtual void ShowDestinationMK()
	{
		if (!selected && (rotate1Rdy || moveRdy))
		{
			posGdes = finalPosG;
			posGdes.y = transform.position.y;
			VE("destinationMaker");
			lineRenderer.SetVertexCount(2);
			lineRenderer.SetPosition(0, transform.InverseTransformPoint(transform.position));
			lineRenderer.SetPosition(1, transform.InverseTransformPoint(posGdes + upDisplay));
		}
	}

	public virtual void RegisterTeamMate(GameObject i)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("team", team), " register: "), i.name));
	}

	/// <summary>
	/// Accepts only values from 0 to 1 inclusive. Anything else is logged and ignored.
	/// </summary>
	public virtual void ChangemadProb(float i)
	{
		if (!(i < 0) && !(i > 1))
		{
			madProb = i;
		}
		else
		{
			Debug.Log("madP is out of range");
		}
	}

	/// <summary>
	/// AI patrol step, run after one physics step. A unit on hold returns to holdOnPos once it is
	/// more than 5 units away (squared 25). Otherwise it heads to a node given through nextNord;
	/// nextNordPos.x of 0 counts as none. Failing that, it picks the nearest collider tagged
	/// "STEALTH" whose name starts with "N".
	/// </summary>
	public virtual IEnumerator SearchNord()
	{
		yield return typeof(WaitForFixedUpdate);
		if (classicAI && onlyAI && !flee && !stopAndFire)
		{
			if (!holdOn)
			{
				Debug.Log("search nord");
				closeNord = null;
				if (nextNordPos.x != 0)
				{
					SetPoint(nextNordPos, nextNordPos, false, false);
				}
				else
				{
					Collider[] hC = Physics.OverlapSphere(transform.position, 50000f);
					float mindis = float.PositiveInfinity;
					for (int i = 0; i < hC.Length; i++)
					{
						if (hC[i].tag == "STEALTH" && hC[i].name.Substring(0, 1) == "N")
						{
							float dis = (hC[i].transform.position - transform.position).sqrMagnitude;
							if (mindis > dis)
							{
								mindis = dis;
								closeNord = hC[i].gameObject;
							}
						}
					}
					if (closeNord != null)
					{
						// Farther than 8 units (squared 64) the unit moves to the node. Closer, it
						// calls the node's OnTriggerEnter directly with its own collider, through
						// the "nord" or "nordSpread" component.
						if (mindis > 64f)
						{
							SetPoint(closeNord.transform.position, closeNord.transform.position, false, false);
						}
						else if (closeNord.GetComponent("nord") != null)
						{
							UnityRuntimeServices.Invoke(closeNord.GetComponent("nord"), "OnTriggerEnter", new object[1]
							{
								this.collider
							}, typeof(MonoBehaviour));
						}
						else
						{
							UnityRuntimeServices.Invoke(closeNord.GetComponent("nordSpread"), "OnTriggerEnter", new object[1]
							{
								this.collider
							}, typeof(MonoBehaviour));
						}
					}
				}
			}
			else if (!((holdOnPos - transform.position).sqrMagnitude <= 25f))
			{
				SetPoint(holdOnPos, holdOnPos, false, false);
			}
		}
	}

	public virtual void IMakeUMad(object atkrObj)
	{
		if (onlyAI)
		{
			CalIshouldMad(atkrObj);
		}
	}

	/// <summary>
	/// Counter-attack check. An AI unit with no current target, not already angry and not fleeing
	/// attacks its attacker with probability madProb. This needs ForestAction, or an attacker that
	/// is not in a forest.
	/// </summary>
	public virtual void CalIshouldMad(object atkrObj)
	{
		if (!RuntimeServices.EqualityOperator(atkrObj, null) && setAtkTarget == null && !imMad && !flee && (ForestAction || RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(atkrObj, "GetComponent", new object[1]
		{
			UnitScript
		}, typeof(MonoBehaviour)), "ShowForest", new object[0], typeof(MonoBehaviour)), null)) && !(UnityEngine.Random.value > madProb))
		{
			imMad = true;
			object attacker = atkrObj;
			if (!(atkrObj is GameObject))
			{
				attacker = RuntimeServices.Coerce(attacker, typeof(GameObject));
			}
			Target((GameObject)attacker);
		}
	}

	public virtual void HOLDON(object i)
	{
		holdOn = RuntimeServices.UnboxBoolean(i);
	}

	public virtual void HOLDONPOS(object i)
	{
		holdOnPos = (Vector3)i;
	}

	/// <summary>
	/// Passes the fire order to each squad member that is currently active.
	/// </summary>
	public virtual void TurretonFire(object TGT, object s)
	{
		for (int i = 0; i < 4; i++)
		{
			if (squadChild[i].activeSelf)
			{
				UnityRuntimeServices.Invoke(squadChild[i].GetComponent("squad"), "StartFire", new object[2]
				{
					TGT,
					s
				}, typeof(MonoBehaviour));
			}
		}
	}

	/// <summary>
	/// Hides squad members from index 0 upward as HP falls. Above 80% none are hidden, above 60%
	/// one, above 40% two, above 20% three, otherwise all four. For example, half HP hides members
	/// 0 and 1.
	/// </summary>
	public virtual void ResizeSquad()
	{
		float hpRatio = HP / maxHP;
		object hiddenCount = null;
		if (!(hpRatio <= 0.8f))
		{
			hiddenCount = 0;
		}
		else if (!(hpRatio <= 0.6f))
		{
			hiddenCount = 1;
		}
		else if (!(hpRatio <= 0.4f))
		{
			hiddenCount = 2;
		}
		else if (!(hpRatio <= 0.2f))
		{
			hiddenCount = 3;
		}
		else
		{
			hiddenCount = 4;
		}
		for (int i = 0; i < 4; i++)
		{
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, hiddenCount)))
			{
				squadChild[i].SetActiveRecursively(false);
			}
			else
			{
				squadChild[i].SetActiveRecursively(true);
			}
		}
	}

	public virtual void SquadAnime(string i)
	{
		for (int j = 0; j < 4; j++)
		{
			if (squadChild[j] != null)
			{
				UnityRuntimeServices.Invoke(squadChild[j].GetComponent("squad"), "PlayAnime", new object[1]
				{
					i
				}, typeof(MonoBehaviour));
			}
		}
	}

	/// <summary>
	/// Runs once per unit, guarded by Death. It tells children to evacuate, spawns the effect, asks
	/// the "AC" object of its team for a respawn (BLUE units only), and announces a leader's loss.
	/// After 1 s it detaches any flying camera so it outlives the unit, then leaves a wreck and
	/// destroys itself.
	/// </summary>
	public virtual IEnumerator DEAD()
	{
		if (!Death)
		{
			Death = true;
			gameObject.BroadcastMessage("EVACUATE", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForFixedUpdate();
			if (deadEffect != null)
			{
				Instantiate(deadEffect, transform.position, transform.rotation);
			}
			if (reSpawn && gameObject.tag == "BLUE")
			{
				GameObject AC = GameObject.Find(RuntimeServices.op_Addition("AC", team));
				if (AC != null)
				{
					Debug.Log("sent respawn request");
					UnityRuntimeServices.Invoke(AC.GetComponent("Respawn"), "reSpawn", new object[2]
					{
						unitSymbolType,
						respawnDelay
					}, typeof(MonoBehaviour));
				}
				else
				{
					Debug.Log("im dead inf and i cant find HQ to respawn");
				}
			}
			if (teamLeader)
			{
				if (shootME)
				{
					UnityRuntimeServices.Invoke(ShootMe, "Request", new object[10]
					{
						3,
						gameObject,
						3,
						null,
						0,
						null,
						0,
						null,
						0,
						team
					}, typeof(MonoBehaviour));
				}
				if (gameObject.tag == "BLUE")
				{
					UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[2]
					{
						"指揮車の破壊！ ",
						2
					}, typeof(MonoBehaviour));
				}
			}
			yield return new WaitForSeconds(1f);
			if (transform.Find("FlyingCamera") != null)
			{
				transform.Find("FlyingCamera").transform.parent = null;
			}
			else if (transform.Find("gunCamera/FlyingCamera") != null)
			{
				transform.Find("gunCamera/FlyingCamera").transform.parent = null;
			}
			else if (transform.Find("Turret/gunCamera/FlyingCamera") != null)
			{
				transform.Find("Turret/gunCamera/FlyingCamera").transform.parent = null;
			}
			if (deadBody != null)
			{
				Instantiate(deadBody, transform.position, transform.rotation);
			}
			ForcedHalt();
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Sends the team AI a compact status: HP and control in tenths (0 to 10), moving 2 or not 1,
	/// target locked 2 or not 1, the attacker's type ID, group, target contact and zone state (1
	/// inside, 2 outside). Atkr and contactTgt are cleared afterwards, so each report only reflects
	/// events since the last one.
	/// </summary>
	public virtual void SendReport()
	{
		if (octAI != null)
		{
			float hpf = Mathf.Round(HP / maxHP * 10f);
			int move = 1;
			int tgtInRng = 0;
			int atkr_type = 0;
			int zoneState = 0;
			if (flee || !moveRdy)
			{
				move = 1;
			}
			else if (moveRdy)
			{
				move = 2;
			}
			int tgtLock = 1;
			if (setAtkTarget == null)
			{
				tgtLock = 1;
			}
			else
			{
				tgtLock = 2;
			}
			if (Atkr != null && onlyAI)
			{
				atkr_type = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(Atkr.GetComponent(UnitScript), "ShowUnitTypeID", new object[0], typeof(MonoBehaviour)));
			}
			else
			{
				atkr_type = 0;
			}
			if (contactTgt)
			{
				tgtInRng = 1;
			}
			else
			{
				tgtInRng = 0;
			}
			if (zoneRestore)
			{
				zoneState = 1;
			}
			else
			{
				zoneState = 2;
			}
			UnityRuntimeServices.Invoke(octAI, "NewReport", new object[10]
			{
				teamID,
				unitTypeID,
				hpf,
				Mathf.Round(ctrlP * 10f),
				move,
				tgtLock,
				atkr_type,
				grpID,
				tgtInRng,
				zoneState
			}, typeof(MonoBehaviour));
			Atkr = null;
			contactTgt = false;
		}
	}

	/// <summary>
	/// Turns 70% of the remaining angle toward the level direction of artPos on each call, so
	/// repeated calls close in on it.
	/// </summary>
	public virtual void HowtzerPrepare(Vector3 artPos)
	{
		Vector3 artPos2 = artPos;
		artPos2.y = transform.position.y;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(artPos2 - transform.position), 0.7f);
	}

	/// <summary>
	/// Fires turret A's howitzer once per call.
	/// </summary>
	public virtual void HowtzerFire(object fireCount, object fireInterval)
	{
		UnityRuntimeServices.Invoke(TurretA.GetComponent("Turret"), "FireHowtizer", new object[0], typeof(MonoBehaviour));
	}

	public virtual void FireSmoke(Vector3 pos)
	{
		Component smokeFire = gameObject.GetComponent("smokeFire");
		if (smokeFire != null)
		{
			UnityRuntimeServices.Invoke(smokeFire, "FireS", new object[1]
			{
				pos
			}, typeof(MonoBehaviour));
		}
	}

	public virtual int ReturnRngA()
	{
		return RngA;
	}

	public virtual void SuspendScan()
	{
	}

	/// <summary>
	/// Stores the next patrol node for SearchNord, which ignores it while its x is 0.
	/// </summary>
	public virtual void nextNord(object pos)
	{
		nextNordPos = (Vector3)pos;
	}

	public virtual void Main()
	{
	}
}
