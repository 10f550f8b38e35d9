/*
 * Team-level AI that drives a squad of units by calling their movementManager components by name
 * at runtime. In a frame where 5 seconds have passed, Update asks every member for a report and
 * averages their positions, and LateUpdate turns the teamStat rows filled through NewReport into
 * per-group averages. It then runs the current strategy, chosen through StrCommand, and the
 * tactics of groups 1 and 2. Group 0 is the whole team led by teamList[0]; FundGroup splits the
 * other members into groups 1 and 2 by weapon power. A split group moves through the shared
 * Formation object, waits until no member reports moving, then attacks, retreats when its averages
 * drop, and can call the other group to cover. With notTeamAI set, the component only registers
 * itself with NovemberAI and does nothing each frame.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class OctoberAI : MonoBehaviour {
	/// <summary>
	/// When false, LateUpdate still rebuilds the group averages but skips Strategy and GrpManage,
	/// so no orders are issued.
	/// </summary>
	public bool AIctrl = true;
	/// <summary>
	/// A value above 5 puts this team on the RED tag with BLUE as the enemy; 5 or less gives the
	/// reverse. It is also passed to RegisterAI.
	/// </summary>
	public int myID;
	public bool notTeamAI = false;
	private string fTag;
	private string eTag;
	private GameObject teamLeader;
	/// <summary>
	/// Bound for the team loops. The constructor sizes teamList, teamStat and unitList from it,
	/// while grpList columns are fixed at 15.
	/// </summary>
	public int unitNum = 15;
	/// <summary>
	/// Slot 0 is the leader and must already be set when Start runs; RegiisterTeam fills slots 1
	/// and up. A unit's slot is the team ID sent to it through OctAI.
	/// </summary>
	public GameObject[] teamList;
	/// <summary>
	/// One row per team slot, nine columns as written by NewReport: 0 unit type, 1 HP, 2 Ctrl, 3
	/// moving state, 4 target, 5 attacker, 6 group, 7 contact, 8 supply.
	/// </summary>
	public int[,] teamStat;

	/// <summary>
	/// Scratch list for MoveListedUnit, filled by FollowGrpLeader and Defence at the same column
	/// index the unit has in grpList.
	/// </summary>
	private GameObject[] unitList;
	private GameObject[] AtkrList = new GameObject[10];
	private int panicCount = 0;
	public GameObject testTGT;
	public GameObject FormationBox;
	/// <summary>
	/// Average position of the team members, rebuilt from zero by each RequestReport, then halved
	/// toward oriCVP by CVMove.
	/// </summary>
	private Vector3 TCP = Vector3.zero;
	/// <summary>
	/// Leader position captured by the last accepted StrCommand; CVMove and CVBack steer the leader
	/// relative to it.
	/// </summary>
	private Vector3 oriCVP;
	/// <summary>
	/// Shared 5-second timer for Update and LateUpdate; only LateUpdate moves it forward.
	/// </summary>
	private float lastTime;
	private TextMesh Tstat;
	private String crrntTactic;
	private float teamHP;
	private float teamCtrl;
	private int teamSize;
	/// <summary>
	/// Result of the last CloseUnit call. Strategy reads it right after that call returns non-null.
	/// </summary>
	private GameObject closeU;
	/// <summary>
	/// Set by Strategy on first enemy contact and not cleared in this class; while it is true,
	/// StrCommand ignores new orders.
	/// </summary>
	private Boolean engage = false;
	private object Sply;
	//grp
	private int grpNum = 3;
	/// <summary>
	/// Per-group figures rebuilt by NewShowReport. After the fold-in step, index 0 holds the whole
	/// team.
	/// </summary>
	private float[] grpHP = new float[3];
	private float[] grpCtrl = new float[3];
	private int[] grpCount = new int[3];
	private int[] grpSize = new int[3];
	/// <summary>
	/// Highest unit type ID found in each group, which the fire checks and follow logic treat as
	/// that group's range level.
	/// </summary>
	private int[] grpRng = new int[3];
	/// <summary>
	/// Raised when a group starts retreating. While it is set, NewGrpTask sends any idle split
	/// group to attack testTGT.
	/// </summary>
	private Boolean coverReq = false;
	/// <summary>
	/// Blocks a second StartNewTactic while one is still waiting for its units to arrive; cleared
	/// in TacticExcute.
	/// </summary>
	private Boolean tacWait = false;
	/// <summary>
	/// Tactic code per group as read by GrpTactics: 0 idle, 1 attack, 2 full attack, 3 retreat.
	/// </summary>
	private int[] grpTac = new int[3];
	private GameObject[] grpTgt = new GameObject[3];
	private Vector3[] grpPos = new Vector3[3];
	/// <summary>
	/// Row 0 lists every member, rows 1 and 2 are filled by FundGroup. A member's column is used as
	/// its teamStat row, so columns must match teamList slots.
	/// </summary>
	private GameObject[,] grpList = new GameObject[3,15];

	/// <summary>
	/// Indexed by unit type ID, the value in teamStat column 0, so type IDs must stay within 0–9.
	/// </summary>
	public int[] weaponPower = new int[10];
	private int strID;
	private int preStrID;
	/// <summary>
	/// Vector3.zero means no position was given, since StrCommand only copies a non-zero pos.
	/// </summary>
	private Vector3 strPos;
	private GameObject strTgtA;
	private GameObject strTgtB;
	private string MMs = "movementManager";

	/// <summary>
	/// Field initializers run before this body, so unitNum is 15 here and the three arrays are
	/// sized at construction.
	/// </summary>
	public OctoberAI(){
		teamList = new GameObject[unitNum];
		teamStat = new int[unitNum,9];
		unitList = new GameObject[unitNum];
	}
	
	/// <summary>
	/// The leader is taken from teamList[0], so it must be assigned before Start. RegisterAI
	/// receives the leader, or this object itself when notTeamAI is set.
	/// </summary>
	public virtual void Start(){
		if(!notTeamAI){
			TCP = Vector3.zero;
			if(myID > 5){
				fTag = "RED";
				eTag = "BLUE";
			}
			else{
				fTag = "BLUE";
				eTag = "RED";
			}
			// The leader is also group 0's first column, and AddGrpList starts its search at
			// column 1 to keep it there.
			teamLeader = grpList[0,0] = teamList[0];
			UnityRuntimeServices.Invoke(GameObject.Find("NovAI").GetComponent("NovemberAI"), "RegisterAI", new System.Object[]{gameObject,myID,teamList[0]}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(teamList[0].GetComponent(MMs), "OctAI", new System.Object[]{gameObject,0}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(teamList[0].GetComponent(MMs), "OurLeader", new System.Object[]{teamList[0]}, typeof(MonoBehaviour));
			// Status text shown on the leader; Strategy and TacticExcute write to it, so the
			// leader needs the UnitSet/RNG2/stat child.
			Tstat = (TextMesh)teamLeader.transform.Find("UnitSet/RNG2/stat").GetComponent(typeof(TextMesh));
		 	lastTime = Time.time;
		}
		else{
			UnityRuntimeServices.Invoke(GameObject.Find("NovAI").GetComponent("NovemberAI"), "RegisterAI", new System.Object[]{gameObject,myID,gameObject}, typeof(MonoBehaviour));
		}
	}

	/// <summary>
	/// Puts the unit in the first empty slot from 1 up, tells it its slot and the leader, then adds
	/// it to group 0.
	/// </summary>
	public virtual void RegiisterTeam(GameObject unit){
		for(int i = 1; i < unitNum; i++){
			if(teamList[i] == null){
				teamList[i] = unit;
				UnityRuntimeServices.Invoke(teamList[i].GetComponent(MMs), "OctAI", new System.Object[]{gameObject,i}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(teamList[i].GetComponent(MMs), "OurLeader", new System.Object[]{teamList[0]}, typeof(MonoBehaviour));
				break;
			}
		}
		AddGrpList(unit);
	}

	/// <summary>
	/// Uses the first free column from 1 in row 0. When registrations arrive one by one in order,
	/// this column equals the teamList slot chosen in RegiisterTeam.
	/// </summary>
	public virtual void AddGrpList(object unit){
		for(int i = 1; i < unitNum; i++){
			if(grpList[0,i] == null){
				grpList[0,i] = (GameObject)unit;
				break;
			}
		}
	}

 
	/// <summary>
	/// Runs in the same frame as the LateUpdate that acts on the reports, because only LateUpdate
	/// resets lastTime. The report request therefore always comes before NewShowReport reads
	/// teamStat.
	/// </summary>
	public virtual void Update(){
		if(!notTeamAI){
			if(Time.time > (lastTime + 5)){
				RequestReport();
			}
		}
	}

	public virtual void LateUpdate(){
		if(!notTeamAI){
			if(Time.time > (lastTime + 5)){
				lastTime = Time.time;
				NewShowReport();
				if(AIctrl){
					Strategy();
					GrpManage();
				}
			}
		}
	}

	/// <summary>
	/// Hands one group to the Formation object and sends it toward pos, then deselects each member.
	/// backMove is passed straight to LetsGO2.
	/// </summary>
	public virtual void MoveGroupUnit(object grpID, Vector3 pos, object backMove){
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "ResetUnitList", new System.Object[]{}, typeof(MonoBehaviour));
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "AddUnitList2", new System.Object[]{grpList[RuntimeServices.UnboxInt32(grpID),i]}, typeof(MonoBehaviour));
			}
		}
		FormationBox.transform.position = pos;
		// The formation's CP is set to the leader's position only for the LetsGO2 call, then set
		// back to zero.
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "CPset", new System.Object[]{teamLeader.transform.position}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "LetsGO2", new System.Object[]{backMove}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "CPset", new System.Object[]{Vector3.zero}, typeof(MonoBehaviour));
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID),i].GetComponent(MMs), "DeSelected", new System.Object[]{}, typeof(MonoBehaviour));
			}
		}
	}

	/// <summary>
	/// Same sequence as MoveGroupUnit, but it moves whatever is currently in unitList.
	/// </summary>
	public virtual void MoveListedUnit(Vector3 pos, object backMove){
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "ResetUnitList", new System.Object[]{}, typeof(MonoBehaviour));
		for(int i = 0; i < unitNum; i++){
			if(unitList[i] != null){
				UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "AddUnitList2", new System.Object[]{unitList[i]}, typeof(MonoBehaviour));
			}
		}
		FormationBox.transform.position = pos;
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "CPset", new System.Object[]{teamLeader.transform.position}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "LetsGO2", new System.Object[]{backMove}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "CPset", new System.Object[]{Vector3.zero}, typeof(MonoBehaviour));
		for (int i = 0; i < unitNum; i++) {
			if(unitList[i] != null){
				UnityRuntimeServices.Invoke(unitList[i].GetComponent(MMs), "DeSelected", new System.Object[]{}, typeof(MonoBehaviour));
			}
		}		
	}

	/// <summary>
	/// Sums the members' positions and divides by their count. For example, units at (0,0,0) and
	/// (10,0,4) give TCP = (5,0,2).
	/// </summary>
	public virtual void RequestReport(){
		int uc = 0;
		TCP = Vector3.zero;
		for(int i = 0; i < unitNum; i++){
			if(teamList[i] != null){
				UnityRuntimeServices.Invoke(teamList[i].GetComponent(MMs), "SendReport", new System.Object[]{}, typeof(MonoBehaviour));
				TCP.x = TCP.x + teamList[i].transform.position.x;
				TCP.y = TCP.y + teamList[i].transform.position.y;
				TCP.z = TCP.z + teamList[i].transform.position.z;
				uc++;
			}
		}
		TCP.x = TCP.x / uc;
		TCP.y = TCP.y / uc;
		TCP.z = TCP.z / uc;
		// Stored boxed; ReturnTeamStat later unboxes it as a float.
		Sply = UnityRuntimeServices.Invoke(teamList[0].GetComponent(MMs), "ShowSupply", new System.Object[]{}, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Writes one teamStat row for slot t_ID. Each argument must unbox to an int, and t_ID must be
	/// below unitNum.
	/// </summary>
	public virtual void NewReport (object t_ID, object uType, object HP, object Ctrl, object Moving, object tgt, object atkr, object grp,object contac, object spply){
		teamStat[RuntimeServices.UnboxInt32(t_ID), 0] = RuntimeServices.UnboxInt32(uType);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 1] = RuntimeServices.UnboxInt32(HP);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 2] = RuntimeServices.UnboxInt32(Ctrl);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 3] = RuntimeServices.UnboxInt32(Moving);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 4] = RuntimeServices.UnboxInt32(tgt);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 5] = RuntimeServices.UnboxInt32(atkr);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 6] = RuntimeServices.UnboxInt32(grp);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 7] = RuntimeServices.UnboxInt32(contac);
		teamStat[RuntimeServices.UnboxInt32(t_ID), 8] = RuntimeServices.UnboxInt32(spply);
	}

	/// <summary>
	/// Rebuilds the per-group totals from teamStat, adds groups 1 and 2 into group 0, then turns HP
	/// and Ctrl into averages divided by 10.
	/// </summary>
	public virtual void NewShowReport(){
		int pgID;
		for(int i = 0; i < grpNum; i++){
			grpCount[i] = 0;
			grpHP[i] = 0;
			grpCtrl[i] = 0;
			grpSize[i] = 0;
			grpRng[i] = 0;

		}
		for(int i = 0; i < unitNum; i++){
			if(teamList[i] != null){
				// Column 6 is used as an index into the three-entry group arrays, so it must be 0,
				// 1 or 2.
				pgID = teamStat[i,6];
				grpCount[pgID] = grpCount[pgID] + 1;
				grpHP[pgID] = grpHP[pgID] + teamStat[i,1];
				grpCtrl[pgID] = grpCtrl[pgID] + teamStat[i,2];
				grpSize[pgID] = grpSize[pgID] + weaponPower[teamStat[i,0]];
				if(teamStat[i,0] > grpRng[pgID]){
					grpRng[pgID] = teamStat[i,0];
				}
			}
			else{
				// Empty slots get their row zeroed, so stale reports from removed units are not
				// counted later.
				for(int j = 0; j < 9; j++){
					teamStat[i,j] = 0;
				}
			}
		}
		// After this loop group 0 holds the whole team's count, HP, Ctrl and weapon power.
		// grpRng[0] still covers only units reporting group 0.
		for(int i = 1; i < grpNum; i++){
			grpCount[0] = grpCount[0] + grpCount[i];
			grpHP[0] = grpHP[0] + grpHP[i];
			grpCtrl[0] = grpCtrl[0] + grpCtrl[i];
			grpSize[0] = grpSize[0] + grpSize[i];
		}
		// For example, two members with HP 8 and 6 give (14/2)/10 = 0.7. A group with no members
		// gets 0/0, which is NaN for floats, and every comparison against NaN is false.
		for(int i = 0; i < grpNum; i++){
			grpHP[i] = (grpHP[i] / grpCount[i]) / 10;
			grpCtrl[i] = (grpCtrl[i] / grpCount[i]) / 10;
		}
	}

	/// <summary>
	/// Runs every 5 seconds under AIctrl. strID only changes through StrCommand.
	/// </summary>
	public virtual void Strategy(){
		switch(strID){
			case 0:
				// Looks for the nearest enemy-tagged collider within 350 of the leader. On contact
				// it halts group 0 and switches to strategy 3, aimed at that enemy's leader from
				// ReturnOurL.
				if(CloseUnit(engage?(object)false:teamLeader,350,false) != null){
					Debug.Log("enemy detect"+UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(closeU.GetComponent(MMs), "ReturnOurL", new System.Object[]{}, typeof(MonoBehaviour)), "name"));//test
					Halt(0);
					StrCommand(3,Vector3.zero, (GameObject)UnityRuntimeServices.Invoke(closeU.GetComponent(MMs), "ReturnOurL", new System.Object[]{}, typeof(MonoBehaviour)), null);
					// Set after StrCommand, because StrCommand ignores calls once engage is true.
					engage = true;
					Tstat.text = "engage";
				}
			break;
			case 1:
				if(!engage){
					// Keeps re-sending group 0 toward strPos each cycle until contact is made.
					MoveGroupUnit(0,strPos,false);
				}
				if(!engage && CloseUnit(teamLeader,350,false) != null){
					Debug.Log("enemy detect"+UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(closeU.GetComponent(MMs), "ReturnOurL", new System.Object[]{}, typeof(MonoBehaviour)), "name"));//test
					Halt(0);
					StrCommand(3,Vector3.zero, (GameObject)UnityRuntimeServices.Invoke(closeU.GetComponent(MMs), "ReturnOurL", new System.Object[]{}, typeof(MonoBehaviour)), null);
					engage = true;
					Tstat.text = "engage";
				}
			break;
			case 2:
				//Attack
				break;
			case 3:
				//full int
				Tstat.text = "str3";
				// Starts a split attack only while team-wide HP and Ctrl averages are both above
				// 0.8. CVMove runs on every cycle either way.
				if(grpHP[0] > 0.8f && grpCtrl[0] > 0.8f){
					StartCoroutine(StartNewTactic(1,90,strTgtA,Vector3.zero));
				}
				CVMove();
				break;			
			case 4:
				//Intercept
				break;			
			case 5:
				//Defence
				Defence();
				break;			
			case 6:
				//Solo
				break;			
		}//end-switch
	}

	/// <summary>
	/// Runs only when both split groups are idle and no split is pending. It forms the groups
	/// within WPlimit, moves group 1 to 30 and group 2 to 15 toward the target, and waits 6 seconds
	/// before the arrival check.
	/// </summary>
	public virtual IEnumerator StartNewTactic(object tacID,object WPlimit,object obj,object pos){
		if(grpTac[1] == 0 && grpTac[2] == 0 && !tacWait){
			// Strategy repeats every 5 seconds, shorter than the 6-second wait below, so this flag
			// keeps the next cycle from starting a second split.
			tacWait = true;
			FundGroup(WPlimit);
			Debug.Log(name+" tgt is "+UnityRuntimeServices.GetProperty(obj, "name"));
			LineUp(1,(Vector3)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(obj, "transform"), "position"),30,false);
			LineUp(2,(Vector3)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(obj, "transform"), "position"),15,false);
			yield return new WaitForSeconds(6);
			// Only group 1 is checked here, so only group 1 receives the tactic through
			// TacticExcute.
			CheckUnitMoveDone(1,tacID,obj,pos);
		}
	}

	/// <summary>
	/// Called once the group has arrived. It applies the tactic, clears tacWait, and records the
	/// tactic and any target or position for GrpTactics.
	/// </summary>
	public virtual void TacticExcute(object grpID,object tacID,object obj,object pos){
		// Shows the group tactics as they were before this call updates them.
		Tstat.text = "grp1:"+grpTac[1]+" grp2:"+grpTac[2];
		tacWait = false;
		switch(RuntimeServices.UnboxInt32(tacID)){
			case 1:
				//Attack
				Attack(grpID,obj);
				break;
			case 2:
				//FullAtack
				break;
		}
		grpTac[RuntimeServices.UnboxInt32(grpID)] = RuntimeServices.UnboxInt32(tacID);
		if(obj != null){
			grpTgt[RuntimeServices.UnboxInt32(grpID)] = (GameObject)obj;
		}
		if(pos != null){
			grpPos[RuntimeServices.UnboxInt32(grpID)] = (Vector3)pos;
		}
	}

	public virtual void FullAttack(){}

	public virtual void Attack(object grpID,object obj){
		AttackTarget(grpID,obj);
	}

	/// <summary>
	/// Copies group 0's members except the leader into unitList and moves them 30 toward strTgtA
	/// with backMove set.
	/// </summary>
	public virtual void Defence(){
		for(int i = 1; i < unitNum; i++){
			if(grpList[0,i] != null){
				unitList[i] = grpList[0,i];
			}
		}
		LineUp_list(strTgtA.transform.position,30,true);		
	}

	public virtual void Intercept(){}

	/// <summary>
	/// Handles only groups 1 and 2, in that order. If group 1 starts retreating and sets coverReq,
	/// an idle group 2 is sent to cover in the same pass.
	/// </summary>
	public virtual void GrpManage(){
		for(int i = 1; i < grpNum; i++){
			if(grpTac[i] != 0){
				GrpTactics(i,grpTac[i]);
			}else{
				NewGrpTask(i);
			}
		}
	}

	/// <summary>
	/// An idle group is given work only while some group is retreating. It attacks testTGT and is
	/// marked as tactic 2.
	/// </summary>
	public virtual void NewGrpTask(object grpID){
		if(coverReq){
			Attack(grpID,testTGT);
			grpTac[RuntimeServices.UnboxInt32(grpID)] = 2;
		}
	}

	/// <summary>
	/// The third argument of AttackGroup is the retreat threshold: 0.6 for attack and 0.9 for full
	/// attack. Codes 4 and 5 do nothing.
	/// </summary>
	public virtual void GrpTactics(object grpID,object tacID){
		Debug.Log("checkGrpTac");
		switch(RuntimeServices.UnboxInt32(tacID)){
			case 1:
				//attack
				AttackGroup(grpID,tacID,0.6f);
			break;
			case 2:
				//FullAtack
				AttackGroup(grpID,tacID,0.9f);
			break;
			case 3:
				//Retreat
				RetreatGroup(grpID);
				break;
			case 4:
				//recover
				break;
			case 5:
				//defence
				break;
		}

	}

	/// <summary>
	/// Reacts to the fire check first. On contact it stops the shorter-range units and regroups
	/// them on the range leader; under fire the whole group targets grpTgt; with no fire it only
	/// regroups.
	/// </summary>
	public virtual void AttackGroup(object grpID,object tacID,object retreat){
		int gf = 0;
		gf = GrpFireRportCheck(grpID);
		if(gf == 1){
			HaltUnderRngUnit(grpID,grpRng[RuntimeServices.UnboxInt32(grpID)]);
			FollowGrpLeader(grpID);
		}else if(gf == 2){
			AttackTarget(grpID,grpTgt[RuntimeServices.UnboxInt32(grpID)]);
		}else if(gf == 0){
			FollowGrpLeader(grpID);
		}
		// For example, grpHP 0.55 with threshold 0.6 triggers retreat. The group drops its chase,
		// moves 30 toward testTGT with backMove set, becomes tactic 3, and raises coverReq.
		if(grpHP[RuntimeServices.UnboxInt32(grpID)] < RuntimeServices.UnboxSingle(retreat) || grpCtrl[RuntimeServices.UnboxInt32(grpID)] < RuntimeServices.UnboxSingle(retreat)){
			Debug.Log("grp"+grpID+" retreat!");
			CancelAttack(grpID);
			LineUp(grpID,testTGT.transform.position,30,true);
			grpTac[RuntimeServices.UnboxInt32(grpID)] = 3;
			coverReq = true;
		}
	}
	/// <summary>
	/// Re-issues the move each cycle until both averages are above 0.8. It then sets the group idle
	/// and clears coverReq, which also stops the other group's cover tasks.
	/// </summary>
	public virtual void RetreatGroup(object grpID){
		LineUp(grpID,testTGT.transform.position,30,true);
		if(grpHP[RuntimeServices.UnboxInt32(grpID)]>0.8f && grpCtrl[RuntimeServices.UnboxInt32(grpID)]>0.8f ){
				Debug.Log("grp"+grpID+"end of retreat");
				coverReq = false;
				grpTac[RuntimeServices.UnboxInt32(grpID)] = 0;
		}

	}

	public virtual void RecoverGroup(object grpID){}

	//check
	public virtual int GrpFireRportCheck(object grpID){
		// Result codes: 0 no fire, 1 enemy contact, 2 under fire. A 2 ends the loop at once, so it
		// wins over a 1 seen earlier.
		int bfn = 0;//0=nofire,1=enemycontact,2=getfire
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				// Members at the group's range level report contact, or report fire when the
				// attacker value in column 5 is non-zero and below the group range.
				if(teamStat[i,0]  == grpRng[RuntimeServices.UnboxInt32(grpID)]){
					//fire report check-enemy contact
					if(teamStat[i,7] != 0){
						bfn = 1;
						Debug.Log("grp"+grpID+" enemy contact!");
					}
					//fire report check-get fire
					if(teamStat[i,5] != 0 && teamStat[i,5] < grpRng[RuntimeServices.UnboxInt32(grpID)]){
						bfn = 2;
						Debug.Log("grp"+grpID+" get fire");
						break;
					}
				}
				else{
					// A shorter-range member counts as under fire when its attacker value is at
					// least its own type ID. For example, type 1 with attacker 2 gives 2.
					if(teamStat[i,5] >= teamStat[i,0]){
						bfn = 2;
						Debug.Log("grp"+grpID+" get fire");
						break;
					}
				}
				
			}
		}
		return bfn;
	}

	/// <summary>
	/// Target point is rng along the flat XZ direction from the leader to tgtPos, keeping the
	/// leader's height. For example, leader (0,5,0), target (30,0,40), rng 30 gives direction
	/// (0.6,0,0.8) and point (18,5,24).
	/// </summary>
	public virtual void LineUp(object grpID,Vector3 tgtPos,object rng,object back){
		float x = tgtPos.x - teamLeader.transform.position.x;
		float z = tgtPos.z - teamLeader.transform.position.z;
		Vector3 movP = teamLeader.transform.position + ( new Vector3(x,0,z).normalized * RuntimeServices.UnboxSingle(rng) );
		MoveGroupUnit(grpID,movP,back);
	}

	public virtual void LineUp_list(Vector3 tgtPos,object rng,object back){
		float x = tgtPos.x - teamLeader.transform.position.x;
		float z = tgtPos.z - teamLeader.transform.position.z;
		Vector3 movP = teamLeader.transform.position + ( new Vector3(x,0,z).normalized * RuntimeServices.UnboxSingle(rng) );
		MoveListedUnit(movP,back);
	}

	public virtual void AttackTarget(object grpID,object TGT){
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID),i].GetComponent(MMs), "Target", new System.Object[]{TGT}, typeof(MonoBehaviour));
			}
		}
	}

	public virtual void CancelAttack(object grpID){
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID),i].GetComponent(MMs), "StopChase", new System.Object[]{}, typeof(MonoBehaviour));
			}
		}
	}

	/// <summary>
	/// Applies only to the given group's members; Strategy uses it with group 0, the whole team.
	/// </summary>
	public virtual void Halt(object grpID){
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID),i].GetComponent(MMs), "ForcedHalt", new System.Object[]{}, typeof(MonoBehaviour));
			}
		}
	}
	/// <summary>
	/// Stops only members whose type ID is below rngLimit, so units at the group's range level keep
	/// moving.
	/// </summary>
	public virtual void HaltUnderRngUnit(object grpID,object rngLimit){
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null && teamStat[i,0] < RuntimeServices.UnboxInt32(rngLimit)){
				UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID),i].GetComponent(MMs), "StopChase", new System.Object[]{}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID),i].GetComponent(MMs), "ForcedHalt", new System.Object[]{}, typeof(MonoBehaviour));
			}
		}		
	}

	/// <summary>
	/// Collects the members below the group's range level into unitList and moves them to the
	/// position of the range-level member. If several are at that level, the last one in column
	/// order leads.
	/// </summary>
	public virtual void FollowGrpLeader(object grpID){
		GameObject grpLeader = null;
		ResetUnitList();
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				if(teamStat[i,0] < grpRng[RuntimeServices.UnboxInt32(grpID)]){//other unitlist
					unitList[i] = grpList[RuntimeServices.UnboxInt32(grpID),i];
				}else{//max rng leader
					grpLeader = grpList[RuntimeServices.UnboxInt32(grpID),i];
				}
			}
		}
		if(grpLeader != null){
			MoveListedUnit(grpLeader.transform.position,false);
		}
	}

	/// <summary>
	/// Takes each member's slot from ShowTeamID and treats moving state 2 as still moving. It then
	/// either executes the tactic or schedules another check 6 seconds later, repeating until all
	/// members have arrived.
	/// </summary>
	public virtual void CheckUnitMoveDone(object grpID,object tacID, object obj ,object pos){
		Boolean allDone = true;
		int uID;
		for(int i = 0; i < unitNum; i++){
			if(grpList[RuntimeServices.UnboxInt32(grpID),i] != null){
				uID = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID),i].GetComponent(MMs), "ShowTeamID", new System.Object[]{}, typeof(MonoBehaviour)));
				if(teamStat[uID,3] == 2){
					allDone = false;
					break;
				}
			}
		}
		
		if(allDone){
			Debug.Log(name+" grp"+grpID+" move done");
			TacticExcute(grpID,tacID,obj,pos);
		}else{
			Debug.Log(name+" grp"+grpID+" moving");
			StartCoroutine(CheckAgain(grpID,tacID,obj,pos));
		}
	}
	public virtual IEnumerator CheckAgain(object grpID,object tacID, object obj,object pos){
		yield return new WaitForSeconds(6);
		CheckUnitMoveDone(grpID,tacID,obj,pos);
	}



	/// <summary>
	/// The third argument of OverlapSphere is a layer mask, so only colliders on the layers set in
	/// 256 are considered. Among those with the wanted tag, it returns the one at the smallest
	/// squared distance. It returns null and clears closeU when none match.
	/// </summary>
	public virtual GameObject CloseUnit(object obj,object rng,object friend){
		System.Object oP = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(obj, "transform"), "position");
		Collider[] allColl = Physics.OverlapSphere((Vector3)oP,RuntimeServices.UnboxSingle(rng),256);
		string tarTag = null;
		System.Object minSP = null;
		System.Object sqrSP = null;

		minSP = float.PositiveInfinity;
		closeU = null;
		//friend true-->check friend unit
		if(RuntimeServices.ToBool( friend )){
			tarTag = fTag;
		}//friend false-->check enemy unit
		else{
			tarTag = eTag;
		}
		//find min sqrmagnitude position
		for(int i = 0; i < allColl.Length; i++){
			if(allColl[i].tag == tarTag){
				// Comparing squared distances gives the same ordering as true distances without a
				// square root.
				sqrSP = (allColl[i].transform.position - (Vector3)oP).sqrMagnitude;
				if((float)sqrSP < (float)minSP){
					minSP = sqrSP;
					closeU = allColl[i].gameObject;
				}	
			}
		}

		return closeU;
	}

	/// <summary>
	/// Sums weaponPower over every enemy-tagged collider in range, using the unit type each one
	/// reports. Each matching collider adds once.
	/// </summary>
	public virtual int AroundSize(object obj,object rng){
		System.Object p = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(obj, "transform"), "position");
		Collider[] allColl = Physics.OverlapSphere((Vector3)p,RuntimeServices.UnboxSingle(rng),256);
		int tp = 0;
		for(int i = 0; i < allColl.Length; i++){
			if(allColl[i].tag == eTag){
			tp = tp + weaponPower[RuntimeServices.UnboxInt32( UnityRuntimeServices.Invoke( allColl[i].gameObject.GetComponent(MMs), "ShowUnitTypeID", new System.Object[]{}, typeof(MonoBehaviour)) )];
			}
		}
		return tp;
	}
	

	/// <summary>
	/// Puts the member with the highest type ID in group 1 first. Then, in slot order, it adds
	/// members to group 1 while its total power is still below WPlimit and sends the rest to group
	/// 2. The leader in slot 0 is never moved out of group 0.
	/// </summary>
	public virtual void FundGroup(object WPlimit){
		int grpP = 0;
		int strtID = 1;
		int maxR = 0;
		int siID = -1;
		ResetGroup();
		for(int i = 1; i < unitNum; i++){
			if(teamList[i] != null){
				// The strict comparison keeps the first slot at the highest type. Type 0 never
				// passes, so siID stays -1 when every member is type 0.
				if(teamStat[i,0] > maxR){
					maxR = teamStat[i,0];
					siID = i; 
				}
			}
		}
		if(siID != -1){
			grpList[1,siID] = teamList[siID];
			grpP = grpP + weaponPower[teamStat[siID,0]];
			UnityRuntimeServices.Invoke(teamList[siID].gameObject.GetComponent(MMs), "groupID", new System.Object[]{1}, typeof(MonoBehaviour));
			Debug.Log(grpP+"add grp1(max rng)"+teamList[siID].name);
		}
		// The limit is checked before adding, so group 1 can end above it. With limit 90 and
		// powers 40, 30, 30, 20, the totals go 40, 70, 100, and the 20 goes to group 2.
		for(int i = strtID; i < unitNum; i++){
			if(teamList[i] != null && i != siID){
				if(RuntimeServices.ToBool( RuntimeServices.InvokeBinaryOperator("op_LessThan", grpP, WPlimit) )){
					grpList[1,i] = teamList[i];
					if(i != siID){grpP = grpP + weaponPower[teamStat[i,0]];}
					UnityRuntimeServices.Invoke(teamList[i].gameObject.GetComponent(MMs), "groupID", new System.Object[]{1}, typeof(MonoBehaviour));
					Debug.Log(grpP+"add grp1"+teamList[i].name);
				}else{
					grpList[2,i] = teamList[i];
					UnityRuntimeServices.Invoke(teamList[i].gameObject.GetComponent(MMs), "groupID", new System.Object[]{2}, typeof(MonoBehaviour));
					Debug.Log("add grp2"+teamList[i].name);
				}
			}
		}
	}

	public virtual void ReturnUnitListSize(){}

	public virtual void ResetUnitList(){
		for(int i = 0; i < unitNum; i++){
			unitList[i] = null;
		}
	}

	/// <summary>
	/// Tells every member from slot 1 up that it is back in group 0, and empties rows 1 and 2 of
	/// grpList.
	/// </summary>
	public virtual void ResetGroup(){
		for(int i = 1; i < unitNum; i++){
			if(teamList[i] != null){
				UnityRuntimeServices.Invoke(teamList[i].gameObject.GetComponent(MMs), "groupID", new System.Object[]{0}, typeof(MonoBehaviour));
			}
			grpList[1,i] = null;
			grpList[2,i] = null;
		}
	}

	public virtual void ResetTeamStat(){
		for(int i = 0; i < unitNum; i++){
			for(int j = 0; j < 9; j++){
				teamStat[i,j] = 0;
			}
		}
	}

	/// <summary>
	/// Points the leader at the midpoint of the current team average and oriCVP. For example, an
	/// average of (20,0,10) and oriCVP (0,0,0) give (10,0,5). Because RequestReport rebuilds TCP,
	/// this halving does not build up across cycles.
	/// </summary>
	public virtual void CVMove(){
		TCP.x = TCP.x + oriCVP.x;
		TCP.y = TCP.y + oriCVP.y;
		TCP.z = TCP.z + oriCVP.z;
		TCP.x = TCP.x / 2;
		TCP.y = TCP.y / 2;
		TCP.z = TCP.z / 2;
		UnityRuntimeServices.Invoke(teamList[0].GetComponent(MMs), "SetPoint", new System.Object[]{TCP,TCP,false,false}, typeof(MonoBehaviour));
	}

	public virtual void CVBack(){
		UnityRuntimeServices.Invoke(teamList[0].GetComponent(MMs), "SetPoint", new System.Object[]{oriCVP,oriCVP,false,false}, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Returns team-wide HP and Ctrl averages, total weapon power and supply. Until RequestReport
	/// has run, Sply has not been set.
	/// </summary>
	public virtual Vector4 ReturnTeamStat(){
		return new Vector4(grpHP[0], grpCtrl[0], grpSize[0], RuntimeServices.UnboxSingle(Sply));
	}

	public virtual GameObject ReturnCV(){
		return teamList[0];
	}

	/// <summary>
	/// Ignored while engage is true. Otherwise it clears the previous order, then stores the new
	/// strategy, position, targets and the leader's current position.
	/// </summary>
	public virtual void StrCommand(int id, Vector3 pos, GameObject tgt1, GameObject tgt2){
		if(!engage){
			strID = 0;
			strPos = Vector3.zero;
			strTgtA = strTgtB = null;
			strID = id;
			if(pos != Vector3.zero){
				strPos = pos;
			}
			if(tgt1 != null){
				// Target A also becomes testTGT, the point that retreating groups move toward and
				// cover groups attack.
				strTgtA = testTGT = tgt1;
			}
			if(tgt2 != null){
				strTgtB = tgt2;
			}
			oriCVP = teamList[0].transform.position;
		}
	}
}
