/*
 * Takes the player's mouse and keyboard input to select friendly units, give them move, attack,
 * smoke and halt orders, call artillery, air and para support, and draw on-screen messages and
 * overlays. Units register themselves through RegisterUnit, which names them and keeps friendly
 * ones in bluUnit. Selection starts from a click, a drag rectangle (drawn in OnGUI, gathered in
 * AreaSelection) or the SpS scanner callbacks. These fill unitInArea and an averaged CntrlPoint
 * that goes to the Formation component. The flags selected, frozenMoveOrd, moveOrd, areaSelecting,
 * grpMoveMode and SPMode decide which branches of Update run each frame, and DeSelect and Halt
 * reset them. Cross-object calls go by method name through the Invoke extension at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Action;
//Selecting Units - Left Click: Select an unit. Shift click allows multiple unit selection.
//Left Drag Select: Selects all units within the green rectangle dragged from initial mouse location to the current mouse position.
//Moving Units - Left Click: Orders unit to move to clicked position.
//Halt & Defend: Stop and Defend ordered position.
//Attacking - Move Calll: If left click selects enemy unit within sensor range, unit attacks it. While the enemy target is within the unit’s range, it will follow it.

//operation
//Keybord Space + mause left : come back without trun
//Keybord k : move a unit up
//Keybord e : ordered position
//CameraRayでの操作のみ。

[Serializable]
public class CameraRay : MonoBehaviour {
    //通常変数
    string UnitScript = "movementManager";
    string UnitScript2 = "UnitStrength";
    GameObject HQ;
    /// <summary>
    /// Name prefixes for registered units; RegisterUnit appends a running counter starting at 100,
    /// so friendly units become "blu100", "blu101" and so on.
    /// </summary>
    string SetUnitName = "blu";
    string SetUnitNameE = "red";
    public int FirstUnitNum = 100;
        
    /// <summary>
    /// Friendly units in registration order, at index bluNum minus 100; every loop over friendly
    /// units scans slots 0 to bluNum - 101 and skips null entries.
    /// </summary>
    private GameObject[] bluUnit = new GameObject[200];
    /// <summary>
    /// Next friendly name number; it starts at 100 so that subtracting 100 gives the bluUnit index.
    /// </summary>
    int bluNum = 100;
    /// <summary>
    /// Stagger counter for the LastTiming call; both friendly and enemy registrations advance it,
    /// and it wraps back to 0 after reaching 39.
    /// </summary>
    int bluTiming = 0;
    int redNum = 100;
    int redTiming = 0;
    /// <summary>
    /// selected means a unit or group is chosen; move orders also need frozenMoveOrd to be false,
    /// which only frznMvOrd and SwitchParameta set.
    /// </summary>
    bool selected = false;
    bool moveOrd = false;
    bool rotateOrd = false;
    GameObject CH;
    /// <summary>
    /// Shared by every raycast in this class, so its contents are always those of the most recent
    /// cast.
    /// </summary>
    RaycastHit hit;
    object HITPOINT;
    object HITPOINT2;
    /// <summary>
    /// Starts true, so no move order is taken until a selection has been confirmed.
    /// </summary>
    bool frozenMoveOrd = true;
    bool areaSelecting = false;
    /// <summary>
    /// Set from outside through ONMOUSEUNIT; AirRaid only strikes if this holds a RED-tagged
    /// object.
    /// </summary>
    GameObject unitOnMOUSE;
    bool singleSelect = false;

    /// <summary>
    /// Despite the names, these hold screen-space mouse positions (the drag start and end), not
    /// raycast hit points.
    /// </summary>
    Vector3 ray1HitP;
    Vector3 ray2HitP;
    /// <summary>
    /// Group size cap; unitInArea has the same length, and both AreaSelection and SpSList stop
    /// adding at this count.
    /// </summary>
    int areaUnitMax = 10;
    GameObject[] unitInArea = new GameObject[10];
    /// <summary>
    /// Sum of the selected units' world positions while gathering, then divided by the count to
    /// give their average point.
    /// </summary>
    Vector3 CntrlPoint;
    int NumofUnitsSelected = 0;
    bool RcvPositionWorked = false;
    bool grpMoveMode = false;
    bool backMove = false;

    string ENEMYtag = "RED";
    string FRIENDtag = "BLUE";

    GameObject TGT;

    int NumThtr = 10;    
    /// <summary>
    /// Indexed by theater number through RegisterThtr.
    /// </summary>
    UnityScript.Lang.Array ThtrPos = new UnityScript.Lang.Array(10);
    UnityScript.Lang.Array Thtr = new UnityScript.Lang.Array(10);

    /// <summary>
    /// Set by Artlock and Airlock; they block the q and r keys and SPActivate for that support type
    /// only.
    /// </summary>
    bool ArtLock = false;
    bool AirLock = false;
    /// <summary>
    /// Set to 5 by Artillery; ArtilleryFire waits this long before starting the cooldown.
    /// </summary>
    float artiSec = 0;

    Transform artiBox;

    GameObject callArt;
    public GameObject artUnit1;
    public GameObject artUnit2;

    /// <summary>
    /// Seconds after a support call before the call buttons may unlock again.
    /// </summary>
    public int SPCoolDown = 10;
    /// <summary>
    /// Available support calls; every support action decrements it and AddSPfromNotice increments
    /// it, and SPC shows the value.
    /// </summary>
    public int supportCount = 0;

    public GameObject SPC;
    GameObject callAir;
    public GameObject AirBox;
    public GameObject FB;
    public GameObject AB;

	GameObject callPara;
	
    /// <summary>
    /// One of "none", "art", "air" or "para"; anything but "none" makes Update route the next
    /// left-button release to SPModeActionDone.
    /// </summary>
    string SPMode = "none";
    /// <summary>
    /// True from the moment a support call fires until its cooldown ends; while set, no new support
    /// mode can be entered.
    /// </summary>
    bool SPAction = false; 
    
    //textmsg
    string mssg;
    bool newMSG;
    bool OnlyMsg;
	
	public Texture2D normalCursor;
	public Texture2D airCursor;
	public Texture2D artCursor;
	public Texture2D paraCursor;
	
    public GameObject FormationBox;
    /// <summary>
    /// Set through Freeze; while true, clicks neither move units nor start or confirm a selection.
    /// </summary>
    bool FreezeOrderFromSymbol = false;

    //ShootMe
    public System.Object ShootMe; 

    public GameObject SpS;     
    /// <summary>
    /// Open window in which SpSList accepts units; Update closes it two frames after StartSpS.
    /// </summary>
    bool SpSlistChecking = false;
    int SpSupdateCount = 0;

    /// <summary>
    /// True while left shift is held and for 0.5 s after; a click on a friendly unit then starts an
    /// SpS scan instead of a single selection.
    /// </summary>
    bool sameUnitSelect = false;

    /// <summary>
    /// Bf is set while BF has been given text other than "end"; it swaps the h-key help panel and
    /// skips the EventManager lookup in Start.
    /// </summary>
    bool Bf = false;
    string setumei;
    string jouken;
    
    bool Bfend = false;

    public GameObject keyHelp;    //ソースの最初のほうに place it into the Scene ！
    public GameObject BFhelp;    //ソースの最初のほうに place it into the Scene ！
    bool helpOn = false;

    public AudioClip musicA;
    public AudioClip musicB;
    /// <summary>
    /// Paired by index with musicLength, which gives how many seconds to wait before the next
    /// random track starts.
    /// </summary>
    public AudioClip[] musicRandom = new AudioClip[5];
    public int randomMusicCount = 5;
    public int[] musicLength = new int[5];
    
    bool credit = false;
    public GUISkin mainmenuSkin;
    public GUISkin japaneseSkin;
    public GUISkin japaneseSkin2;

    /// <summary>
    /// Indexed by tatieNum from EVENTTIME; index 0 means no picture is shown.
    /// </summary>
    public Texture2D[] tatie = new Texture2D[10];
    int tatieNum = 0;

    // Use this for initialization
    public IEnumerator Start () {
        //help
        keyHelp = (GameObject) Instantiate(keyHelp, new Vector3(0.5f, 0.5f, 30), Quaternion.identity);    //何か出てくる
		BFhelp = (GameObject) Instantiate(BFhelp, new Vector3(0.5f, 0.5f, 30), Quaternion.identity);    //何か出てくる

        // Detaching stops a parent transform from moving the counter; guiText reads its position
        // as viewport coordinates, so (0.5, 0.5) is screen centre.
        SPC.transform.parent = null;
        SPC.transform.position = new Vector3(0.5f,0.5f,10);
        // The offset moves the text from centre to the top-left corner; at 1280x720 it is (-620,
        // 358).
        SPC.guiText.pixelOffset = new Vector2(-Screen.width/2 + 20, Screen.height/2  -2);
        SPC.guiText.fontSize = 36;
        SPC.guiText.text = supportCount.ToString();

        //cursor
        Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);
        SpS.SetActive(false);

        
        //callboxes
        callAir = GameObject.Find("callAir");
        callArt = GameObject.Find("callArt");
        callPara = GameObject.Find("callPara");
        // Must come after the three Find calls, because SPLock invokes LockCtrl on each call box.
        if (supportCount > 0) SPLock(false);
        else SPLock(true);
        //other
        mssg = null;
        
        artiBox = transform.Find("artiBox");
        // The range circle is set up while artiBox is still active, and the box is hidden right
        // after.
        artiBox.transform.Find("RNG").GetComponent("rngCircle").Invoke("RngCircle",50);
        artiBox.gameObject.SetActive(false);

        keyHelp.SetActive(false);    
        BFhelp.SetActive(false);    

        // When a scene object named "Bf" exists, the support counter and call boxes stay hidden
        // until BF is called with "end".
        if (GameObject.Find("Bf")) {
			SPC.SetActive(false);
	        callAir.SetActive(false);
    	    callArt.SetActive(false);
        	callPara.SetActive(false);
		}
			
        // ShootMe is only looked up after this delay; until then, and while Bf is set, it stays
        // null.
        yield return new WaitForSeconds (3);
        if (!Bf) ShootMe = GameObject.Find("SepAI").GetComponent("EventManager");
    }



    // register as movementManager
    // register as TheaterManager
    public void RegisterUnit (System.Object tag, System.Object GO) {

        // Only tags "BLUE" and "RED" are handled; any other tag registers nothing and creates no
        // symbol.
        float CurrentTiming;
        if ("BLUE".Equals(tag) || "RED".Equals(tag)) {
            if ("BLUE".Equals(tag)) {
                ((GameObject) GO).name = SetUnitName + bluNum; 
                bluUnit[bluNum - 100] = (GameObject) GO ;
                bluNum++;
            } else {
                ((GameObject) GO).name = SetUnitNameE + redNum; 
                redNum++; 
            }
            
            // The invoke delay is the current time rounded to an even number, plus 2, plus 0.05 s
            // per stagger step; at time 7.4 with bluTiming 3 this gives 8 + 2 + 0.15 = 10.15.
            float x = Mathf.Round (Time.time); 
            if (x%2 == 0) {
                CurrentTiming = x;
            } else {
                CurrentTiming = x+1;
            }
            // Both branches compute the same delay; the else branch also resets the counter, so
            // step offsets cycle from 0 to 1.95 s over 40 registrations.
            if (bluTiming < 39) {
                CurrentTiming = CurrentTiming + 2 + 0.05f*bluTiming;
                
                ((GameObject) GO).GetComponent(UnitScript).Invoke("LastTiming",CurrentTiming);
                bluTiming++;
            } else {
                CurrentTiming = CurrentTiming + 2 + 0.05f*bluTiming;
                ((GameObject) GO).GetComponent(UnitScript).Invoke("LastTiming",CurrentTiming);
                bluTiming = 0;
            }
            //シンボルの設置
            gameObject.GetComponent("SymbolGenerator").Invoke("GenerateSymbol", GO);
        }
    }

    // register as TheaterManager
    public void RegisterThtr (System.Object TTN, System.Object pos) {
        // TTN is converted to an int slot; Thtr gets the scene object named "N" plus TTN, so TTN 3
        // finds "N3".
        ThtrPos[Convert.ToInt32(TTN)] = pos;
        Thtr[Convert.ToInt32(TTN)] = GameObject.Find("N" + TTN );
    }
	

    /// <summary>
    /// Draws the event message bar, the drag rectangle and the Bf, Bfend and credit text overlays;
    /// it runs after Update, so it shows the flags as set in the same frame.
    /// </summary>
    public void OnGUI () {

        //UI textMSG
        GUI.skin = japaneseSkin;
        // A null message hides the bar; the portrait is drawn only when the message is non-empty.
        if (mssg != null || newMSG ==true) {
            if (mssg != string.Empty) {
                if(!OnlyMsg){
                    GUI.Box (new Rect (0, Screen.height -32 , Screen.width , 32), string.Empty);
                    GUI.Label (new Rect (5, Screen.height -29 , Screen.width-190, 32), mssg);
                } else {
                    GUI.Box (new Rect (0, Screen.height -32 , Screen.width, 32), string.Empty);
                    GUI.Label (new Rect (5, Screen.height -29 , Screen.width-190, 32), mssg);
                }
                // Draws the picture as a button at the right edge, partly above the message bar.
                if (tatieNum !=0) GUI.Button (new Rect (Screen.width-200, Screen.height-440, 200, 450),tatie[tatieNum]);
            }
        }
        
        GUI.skin = mainmenuSkin;
        
        // The rectangle appears only after the mouse has moved more than 20 px horizontally from
        // the drag start; this affects drawing only, not AreaSelection.
        if (areaSelecting == true) {

            Vector3 t = new Vector3();
            float minx;
            float miny;
            
            if (Mathf.Abs(Input.mousePosition.x - ray1HitP.x) > 20) {

                t = Input.mousePosition;
                if (ray1HitP.x > t.x) minx = t.x; else minx = ray1HitP.x;
                // GUI y runs downward while mouse y runs upward, so the top edge is screen height
                // minus the larger y; for a drag from (100, 500) to (300, 400) on a 720 px screen
                // the box is at (100, 220), 200 by 100.
                if (ray1HitP.y < t.y) miny = Screen.height- t.y; else miny = Screen.height - ray1HitP.y;
                GUI.Box (new Rect (minx, miny,
                                    Mathf.Abs(t.x - ray1HitP.x),
                                    Mathf.Abs(t.y - ray1HitP.y)),
                      string.Empty);
            }
        }
        if (Bf) {
            GUI.skin = japaneseSkin2;
            GUI.Label (new Rect (Screen.width/2 -370, Screen.height/2 -255,  740, 100), setumei);
            GUI.Label (new Rect (Screen.width/2 -370, Screen.height/2 -100, 250, 250),jouken);
        }

        if (Bfend) {
            GUI.skin = japaneseSkin2;
            GUI.Label (new Rect (Screen.width/2 -201, Screen.height/2 +122, 572, 113), setumei);
        }    
            
        if (credit) {
            GUI.skin = japaneseSkin2;
            GUI.Label (new Rect (Screen.width/2 -370, Screen.height/2 -200, 740, 500), setumei);
        }
    }

	
    /// <summary>
    /// Handles one frame of input; the order of checks matters, because the shift flag, the SpS
    /// window and the move branches must settle before the selection click and support handling
    /// further down.
    /// </summary>
    public void Update () {

        //help
        if (Input.GetKeyUp("h")) 
            if (!helpOn)
                if (!Bf){
                    keyHelp.SetActive(true);
                    helpOn = true;
                }
                else {
                    BFhelp.SetActive(true);
                    helpOn = true;
                }
            else {
                keyHelp.SetActive(false);
                BFhelp.SetActive(false);
                helpOn = false;
            }

        //spsのので、時間が遅ければ消えるように
        if (SpSlistChecking) {
            SpSupdateCount++;
            if (SpSupdateCount >1) {
                SpS.SetActive(false);
                SpSlistChecking = false;
                EndSps();
            }
        }

        // Each held frame starts another coroutine; since this runs before the click handling, the
        // flag is set on any click made with shift held.
        if (Input.GetKey(KeyCode.LeftShift))  StartCoroutine(sameUnit());

        // Only one of k, space plus click (sent with backMove) or plain click acts per frame, and
        // only after the selection has been confirmed.
        if (Input.GetKeyUp("k") && selected && !moveOrd && !frozenMoveOrd && !FreezeOrderFromSymbol) {
            Debug.Log("up!");
            Vector3 upPos = CH.transform.position;
            upPos.y = upPos.y + 1;
            CH.transform.position = upPos;
        } else if (Input.GetButtonDown("Fire1") && Input.GetKey("space") && selected && !moveOrd && !frozenMoveOrd && !FreezeOrderFromSymbol) {
            backMove = true;
            StartCoroutine(moveOrder());
		} else if (Input.GetButtonDown("Fire1") && selected && !moveOrd && !frozenMoveOrd && !FreezeOrderFromSymbol) {
            StartCoroutine(moveOrder());
		}

		// While the selection is confirmed, the destination preview follows the cursor every
		// frame.
		if (selected && !moveOrd && !frozenMoveOrd) {
			SendPos1toSetPointSub();
		}

        if (Input.GetKeyUp("b") && selected  && !moveOrd && !frozenMoveOrd) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Every raycast here uses mask 1<<8, so only colliders on layer 8 are hit.
			if (Physics.Raycast(ray, out hit, 10000, 1<<8)) {
                Debug.Log("fire smoke(canmera)");
                CH.GetComponent(UnitScript).Invoke("FireSmoke",hit.point);
                DeSelect();
            }
        }
        
        // A first click with nothing selected either picks the friendly unit under the cursor or
        // starts a drag; a raycast that hits nothing does neither.
        if (Input.GetButtonDown("Fire1") && !selected && !areaSelecting && frozenMoveOrd && SPMode == "none") {
            
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 10000, 1<<8)) {                
                if (hit.transform.tag == FRIENDtag) {
                    selected = true;
                    CH = hit.transform.gameObject;
                    if (!sameUnitSelect) CH.GetComponent(UnitScript).Invoke("Selected",false);
                    else {
                        Debug.Log("sps");
                        StartSpS(hit.point,Convert.ToInt32(CH.GetComponent(UnitScript).Invoke("unitSymbol")));
                    }
                } 
                // Nothing was picked, so a drag starts from the current screen position;
                // AreaSelection runs when the button is released.
                if (!selected && !FreezeOrderFromSymbol) {
                    areaSelecting = true;
                    ray1HitP = Input.mousePosition;
                } else if (selected && !FreezeOrderFromSymbol) {
                    areaSelecting = false;
                    for (int i = 0; i < areaUnitMax; i++) unitInArea[i] = null;
                    frznMvOrd();
                } 
            }
        }
       
        if (Input.GetButtonUp("Fire1") && !selected && areaSelecting && frozenMoveOrd && SPMode == "none") StartCoroutine(AreaSelection());

        // Right click or j cancels any support mode, clears every selection and resets the
        // formation point.
        if (Input.GetButtonDown("Fire2") || Input.GetKeyUp("j")) {
            SPMode = "none";
            artiBox.gameObject.SetActive(false);
            Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);
            DeSelect();            
            FormationBox.GetComponent("Formation").Invoke("CPset",Vector3.zero);            
        }

        if (Input.GetKeyUp("e")) {
            Halt();
        }
        
        // Entering a support mode needs a remaining support count and no active support; the para
        // key has no separate lock flag.
        if (Input.GetKeyUp("q") && supportCount>0 && !SPAction && !ArtLock) {
            SPMode = "art";
            artiBox.gameObject.SetActive(true);
            Cursor.SetCursor(artCursor, Vector2.zero, CursorMode.Auto);
        } 
        if (Input.GetKeyUp("r") && supportCount>0 && !SPAction && !AirLock) {
            SPMode = "air";
            artiBox.gameObject.SetActive(false);
            Cursor.SetCursor(airCursor, Vector2.zero, CursorMode.Auto);
        } 
        if (Input.GetKeyUp("t") && supportCount>0 && !SPAction) {
            SPMode = "para";
            artiBox.gameObject.SetActive(false);
            Cursor.SetCursor(paraCursor, Vector2.zero, CursorMode.Auto);
        } 
        
        //artilleryAirRaid
        if (SPMode != "none") {
            SPModeAction();            
            if (Input.GetButtonUp("Fire1")) SPModeActionDone();
        }

    }
    
    
    /// <summary>
    /// Sends DeSelected to every registered friendly unit and resets all order flags; afterwards CH
    /// points at the last unit in the loop.
    /// </summary>
    public void DeSelect () {
        for (int i = 0; i < bluNum - 100; i++) {
            CH = bluUnit[i];
            if (CH != null) CH.GetComponent(UnitScript).Invoke("DeSelected");
        }
        rotateOrd = true; moveOrd = false; selected = false; frozenMoveOrd = true; 
        areaSelecting = false; NumofUnitsSelected = 0; grpMoveMode = false; backMove =false;
    }

    /// <summary>
    /// Like DeSelect, but it also sends Halt to every friendly unit and clears CntrlPoint;
    /// unitInArea is left as it is.
    /// </summary>
    public void Halt () {
        for (int i = 0; i < bluNum - 100; i++) {
            CH = bluUnit[i];
            if (CH != null) {
                CH.GetComponent(UnitScript).Invoke("Halt");
                CH.GetComponent(UnitScript).Invoke("DeSelected");
            }
        }
        rotateOrd = true; moveOrd = false; selected = false; frozenMoveOrd = true; 
        areaSelecting = false; NumofUnitsSelected = 0; CntrlPoint = Vector3.zero; grpMoveMode = false; backMove = false;
    }
    
    /// <summary>
    /// Confirms the selection: each group member gets Selected(true), then move orders open up for
    /// Update.
    /// </summary>
    public void frznMvOrd () {
        for (int i = 0; i < areaUnitMax; i++) if (unitInArea[i] != null) {          
            CH = unitInArea[i];
            if (CH != null) CH.GetComponent(UnitScript).Invoke("Selected",true);
        }
        frozenMoveOrd = false;
    }

	/// <summary>
	/// Casts from the cursor; clicking an enemy sends Target to every registered friendly unit, and
	/// clicking anything else moves the single unit or the formation.
	/// </summary>
	public IEnumerator moveOrder (){
            
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 10000, 1<<8)) {
            // Looks the object up again by name, so if several objects share that name, the one
            // Find returns is the one used.
            TGT = GameObject.Find(hit.transform.name);
            if (TGT.tag == ENEMYtag) {
                for (int i = 0; i < bluNum - 100; i++) {
                    CH = bluUnit[i];
                    if (CH != null) {
                        CH.GetComponent(UnitScript).Invoke("Target",TGT);
                    }
                }
                yield return new WaitForSeconds(0.01f);
                // Deselection waits one short delay after the Target calls.
                DeSelect(); 
            } else {
				HITPOINT = hit.point;
                // In single mode CH is the unit picked by the selection click; in group mode the
                // Formation component moves the whole group.
                if (!grpMoveMode) {
                    if (CH != null)
                        CH.GetComponent(UnitScript).Invoke("SetPoint", HITPOINT, HITPOINT, false, backMove );
                } else {
                    FormationBox.GetComponent("Formation").Invoke("LetsGO",backMove);
                    FormationBox.GetComponent("Formation").Invoke("CPset",Vector3.zero);
                }
                // DeSelect right after sets moveOrd back to false and frozenMoveOrd to true, so
                // each order needs a new selection.
                moveOrd = true; frozenMoveOrd = true; rotateOrd = true; DeSelect(); 
            }
        }
    }
    
    /// <summary>
    /// Per-frame destination preview: the single unit gets SetPointSub at the cursor, or in group
    /// mode the FormationBox itself moves there.
    /// </summary>
    public void SendPos1toSetPointSub () {
            object setPosition = null;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 10000, 1<<8)) {
                setPosition = hit.point;
                if (!grpMoveMode) {
                    if (CH != null)
                        CH.GetComponent(UnitScript).Invoke("SetPointSub", setPosition, false);                        
                } else FormationBox.transform.position = (Vector3) setPosition;
            }
    }
	
    /// <summary>
    /// Selects the friendly units whose screen position lies strictly inside the dragged rectangle,
    /// up to areaUnitMax, then finds their average point.
    /// </summary>
    public IEnumerator AreaSelection () {
        NumofUnitsSelected = 0;
        CntrlPoint = Vector3.zero;
        for (int i = 0; i < areaUnitMax; i++) unitInArea[i] = null;
        CntrlPoint = Vector3.zero;
      
        ray2HitP = Input.mousePosition;

        // minz and maxz hold screen y values; a click without dragging makes a zero-size rectangle
        // that strict tests can never pass.
        float minx = Math.Min(ray1HitP.x, ray2HitP.x);
        float maxx = Math.Max(ray1HitP.x, ray2HitP.x);
        float minz = Math.Min(ray1HitP.y, ray2HitP.y);
        float maxz = Math.Max(ray1HitP.y, ray2HitP.y);

        for (int i = 0; i < bluNum - 100; i++) {
            CH = bluUnit[i];
            if (CH != null) {
                // Uses this object's own camera component, while the raycasts elsewhere use
                // Camera.main.
                Vector3 Upos = camera.WorldToScreenPoint(CH.transform.position);
                if      (Upos.x < maxx) 
                    if  (Upos.x > minx) 
                        if (Upos.y <maxz) 
                            if (Upos.y >minz) 
                                if (NumofUnitsSelected < areaUnitMax) {
                                    unitInArea[NumofUnitsSelected] = CH;
                                    unitInArea[NumofUnitsSelected].GetComponent(UnitScript).Invoke("AreaSelected",true);
                                    FormationBox.GetComponent("Formation").Invoke("AddUnitList",unitInArea[NumofUnitsSelected],NumofUnitsSelected);
                                    NumofUnitsSelected = NumofUnitsSelected +1;
                                    CntrlPoint = CntrlPoint + CH.transform.position;
                                } else break;
            }
        }       
        // The average is the sum divided by the count; two units at (0,0,0) and (10,0,4) give
        // (5,0,2).
        if (0 < NumofUnitsSelected) {
            grpMoveMode = true;
            CntrlPoint.x = CntrlPoint.x / NumofUnitsSelected;
            CntrlPoint.y = CntrlPoint.y / NumofUnitsSelected;
            CntrlPoint.z = CntrlPoint.z / NumofUnitsSelected;
            FormationBox.GetComponent("Formation").Invoke("CPset",CntrlPoint);
            for (int i = 0; i < bluNum - 100; i++) {
                CH = bluUnit[i];
                // Every registered friendly unit gets the new point, not only the selected ones.
                if (CH != null) CH.GetComponent(UnitScript).Invoke("CalMyRelativePos",CntrlPoint);
            }
            frznMvOrd();
        }
        yield return new WaitForSeconds(0.01f); 
            
        // With no units caught, selection ends empty and grpMoveMode keeps its earlier value.
        selected = true;
        if (NumofUnitsSelected == 0) selected = false;
        areaSelecting = false;
    }
	
	/// <summary>
	/// Asks every registered friendly unit to show its destination marker.
	/// </summary>
	public void ShowDePos() {
        GameObject unit;
        for (int i = 0; i < bluNum - 100; i++) {
            unit = bluUnit[i];
            if (unit != null) unit.GetComponent(UnitScript).Invoke("ShowDestinationMK");
        }
	}	

    /// <summary>
    /// Only art mode has per-frame work; air and para act on release only.
    /// </summary>
    public void SPModeAction() {
        if (SPMode == "art") Artillery();
        else if (SPMode == "air") {}
    }
    public void SPModeActionDone() {
        if (SPMode == "art") {
            StartCoroutine(ArtilleryFire());
            Debug.Log("art fire");
        }
        else if (SPMode == "air") StartCoroutine(AirRaid());
        else if (SPMode == "para") StartCoroutine(ParaGo());
    }
    
    /// <summary>
    /// Button-driven version of the q, r and t keys with the same checks; the mode is set only
    /// after the next fixed update.
    /// </summary>
    public IEnumerator SPActivate(string spmode) {
        if (supportCount>0 && !SPAction && !(spmode == "art" && ArtLock) && !(spmode == "air" && AirLock)) {
            yield return new WaitForFixedUpdate ();
            SPMode = spmode;
            if (SPMode == "art") {
                artiBox.gameObject.SetActive(true);
				Cursor.SetCursor(artCursor, Vector2.zero, CursorMode.Auto);
            } else if (SPMode == "air") {
                artiBox.gameObject.SetActive(false);
				Cursor.SetCursor(airCursor, Vector2.zero, CursorMode.Auto);
            } else if (SPMode == "para") {
                artiBox.gameObject.SetActive(false);
				Cursor.SetCursor(paraCursor, Vector2.zero, CursorMode.Auto);
            }
        }
    }

	/// <summary>
	/// Artillery preparation and fire happen only when both guns have been registered through these
	/// two methods.
	/// </summary>
	public void AddArt(System.Object OBJ) {
		artUnit1 = (GameObject)OBJ;
    }
    
    public void AddArtB(System.Object OBJ) {
        artUnit2 = (GameObject)OBJ;
    }

    
    /// <summary>
    /// Moves the target box to the cursor's ground point and tells the box and both guns where to
    /// aim; a missed raycast leaves everything unchanged.
    /// </summary>
    public void Artillery() {
		
        Vector3 rangeOfAria = Vector3.zero;
        object DIS = null;
			
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit, 10000, 1<<8)) {
		
			rangeOfAria = hit.point;
			artiBox.transform.position = rangeOfAria;
				
			if (artUnit1 != null) {
				DIS = (artiBox.transform.position - artUnit1.transform.position).sqrMagnitude;
			}
			
			artiSec = 5;
			artiBox.GetComponent("Artillery").Invoke("ArtiSec",artiSec,rangeOfAria);
             
            
			if (artUnit1 != null && artUnit2 != null) {
                artUnit1.GetComponent(UnitScript).Invoke("HowtzerPrepare",rangeOfAria);
                artUnit2.GetComponent(UnitScript).Invoke("HowtzerPrepare",rangeOfAria);
            }
		}
    }

    /// <summary>
    /// Spends one support call, locks the call buttons and fires; the second gun starts 1 s after
    /// the first, each firing 5 rounds at 1 s intervals.
    /// </summary>
    public IEnumerator ArtilleryFire() {
        SPAction = true;
        SPMode = "none";
        supportCount--;
        SPC.guiText.text = supportCount.ToString();
        SPLock(true);
        Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);
        
        int fireInterval = 1;
        int fireCount = 5;
        artiBox.GetComponent("Artillery").Invoke("ArtilleryFire");

        // Without both guns, the call is still spent and the cooldown still runs.
        if (artUnit1 != null && artUnit2 != null) {
			ShootMe.Invoke ("Request",2,artUnit1,2.5f,artUnit2,2.5f,null,0,null,0,5);
            artUnit1.GetComponent(UnitScript).Invoke("HowtzerFire", fireCount, fireInterval);
            yield return new WaitForSeconds(1);
            artUnit2.GetComponent(UnitScript).Invoke("HowtzerFire", fireCount, fireInterval);
        }
		
        // Buttons can unlock only after artiSec plus SPCoolDown seconds; with the defaults that is
        // 5 + 10 = 15 s from this point.
        yield return new WaitForSeconds(artiSec);
        StartCoroutine(ArtilleryEnd());
    }

    /// <summary>
    /// Unlocks the buttons only if calls remain, but always clears SPAction so the keys work again
    /// once the count rises.
    /// </summary>
    public IEnumerator ArtilleryEnd() {
        yield return new WaitForSeconds(SPCoolDown);
        if (supportCount>0) SPLock(false);
        SPAction = false;
    }
    
    //enemy
    public void ONMOUSEUNIT(System.Object un) {
        // Callers pass the unit currently under the cursor; AirRaid reads it when the button is
        // released.
        unitOnMOUSE = (GameObject)un;
    }

    /// <summary>
    /// Strikes only a RED-tagged unit under the cursor; otherwise nothing is spent and air mode
    /// stays set for another try.
    /// </summary>
    public IEnumerator AirRaid(){
		if (unitOnMOUSE != null && unitOnMOUSE.tag == "RED") {
            Debug.Log("lets raid"+unitOnMOUSE.name);
            // The strike aircraft spawns at AirBox using this object's rotation.
            GameObject cloneFFB = (GameObject) Instantiate(FB, AirBox.transform.position, transform.rotation);
            cloneFFB.GetComponent("fighterBomber").Invoke("Target",unitOnMOUSE);

            supportCount--;
            SPC.guiText.text = supportCount.ToString();
            SPLock(true);
            SPAction = true;
            SPMode = "none";
            Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);

            yield return new WaitForSeconds (SPCoolDown);
            if (supportCount>0) SPLock(false);
            SPAction = false;
		}
    }
    /// <summary>
    /// Drops at the ground point under the cursor; a raycast miss spends nothing and leaves para
    /// mode set.
    /// </summary>
    public IEnumerator ParaGo(){
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 10000, 1<<8)) {
            Vector3 crrntHITPOIN = hit.point;
            supportCount--;
            SPC.guiText.text = supportCount.ToString();
            SPLock(true);
            SPAction = true;
            SPMode = "none";
            Cursor.SetCursor(normalCursor, Vector2.zero, CursorMode.Auto);

            GameObject clonePara = (GameObject) Instantiate(AB, AirBox.transform.position, transform.rotation);
            clonePara.GetComponent("AB").Invoke("Para",crrntHITPOIN);
            clonePara.GetComponent("AB").Invoke("Team",1);

            yield return new WaitForSeconds (SPCoolDown);
            if (supportCount>0) SPLock(false);
            SPAction = false;
        }
    }
    //for callboxes
    public void SPLock(System.Object i) {
        // true locks and false unlocks all three call boxes together.
        callArt.GetComponent("callButtun").Invoke("LockCtrl", i);
        callAir.GetComponent("callButtun").Invoke("LockCtrl", i);
        callPara.GetComponent("callButtun").Invoke("LockCtrl", i);
    }

    //sp notice
    public void AddSPfromNotice(System.Object nextSPpoint) {
        // The argument is ignored; during an active support call the buttons stay locked until its
        // cooldown coroutine unlocks them.
        supportCount++;
        if (!SPAction) SPLock(false);
        SPC.guiText.text = supportCount.ToString();
    }


    //comfirmation of unitName and SPSSymbol
    public void StartSpS (System.Object pos, int unitSType) {
        // Marking the selection right away stops Update's first-click branch from running again
        // while the scan window is open.
        selected = true;
            
        SpSupdateCount = 0;
        NumofUnitsSelected = 0;
        CntrlPoint = Vector3.zero;
        int i;
        for (i = 0; i < areaUnitMax; i++) unitInArea[i] = null;
        CntrlPoint = Vector3.zero;

        SpSlistChecking = true;
            
        SpS.SetActive(true);
        // The clicked unit's symbol type tells the scanner which units to report back through
        // SpSList.
        SpS.GetComponent("SpSScaner").Invoke("SerachType",unitSType);
        SpS.transform.position = (Vector3)pos;
        SpS.transform.localScale = new Vector3 (1,1,1) * 200;
    }
    
    /// <summary>
    /// Scanner callback: each reported unit joins the group, up to areaUnitMax, and only while the
    /// window is open.
    /// </summary>
    public void SpSList (System.Object tgt) {
            
        if (SpSlistChecking && NumofUnitsSelected < areaUnitMax) {
            unitInArea[NumofUnitsSelected] = (GameObject)tgt;
            unitInArea[NumofUnitsSelected].GetComponent(UnitScript).Invoke("AreaSelected",true);
            FormationBox.GetComponent("Formation").Invoke("AddUnitList",unitInArea[NumofUnitsSelected],NumofUnitsSelected);
            CntrlPoint = CntrlPoint + unitInArea[NumofUnitsSelected].transform.position;
            NumofUnitsSelected++;
        }
    }
	
    /// <summary>
    /// Finishes an SpS scan the same way AreaSelection finishes a drag, without its short wait.
    /// </summary>
    public void EndSps() {

        if (0 < NumofUnitsSelected) {
            grpMoveMode = true;
            CntrlPoint.x = CntrlPoint.x / NumofUnitsSelected;
            CntrlPoint.y = CntrlPoint.y / NumofUnitsSelected;
            CntrlPoint.z = CntrlPoint.z / NumofUnitsSelected;
            FormationBox.GetComponent("Formation").Invoke("CPset",CntrlPoint);
            for(int i = 0; i < bluNum - 100; i++) {
                CH = bluUnit[i];
                if (CH != null) CH.GetComponent(UnitScript).Invoke("CalMyRelativePos",CntrlPoint);
            }
            frznMvOrd();
        }
        
        selected = true;
        if (NumofUnitsSelected == 0) selected = false;
        areaSelecting = false;
     }


    //just a case
    public IEnumerator sameUnit () {
        // Overlapping runs are possible; any one finishing clears the flag, and the next held
        // frame sets it again.
        sameUnitSelect = true;
        yield return new WaitForSeconds (0.5f);
        sameUnitSelect = false;
    }


    //called by Events
    public void EVENTTIME(System.Object i, System.Object s, System.Object L) {
        
        // i is the message text, s chooses OnlyMsg and L the picture index; a null message hides
        // the bar.
        mssg = (string)i;
        if ( mssg != null) newMSG = true; else newMSG = false;
        OnlyMsg = (bool)s;
        tatieNum = Convert.ToInt32(L);
    }
    
    /// <summary>
    /// Any text except "end" shows the Bf overlay with setumei and jouken; "end" restores the
    /// support UI, fetches the EventManager and starts music.
    /// </summary>
    public IEnumerator BF(System.Object i, System.Object s) {
        if (!"end".Equals(i)) {
            Bf = true;
            setumei = (string)i;
            jouken = (string)s;
        } else {
            Bf = false;
            SPC.SetActive(true);
            callAir.SetActive(true);
            callArt.SetActive(true);
            callPara.SetActive(true);
            if (supportCount>0) SPLock(false);
            else SPLock(true);
            ShootMe = GameObject.Find("SepAI").GetComponent("EventManager");

			//musicB
            if (musicB != null) {
                audio.clip = musicB;
                audio.Play();
            } else if ((randomMusicCount != 0)&& (GetComponent(typeof(AudioSource)))) {
                // With int bounds, Random.Range excludes the top value, so the index runs from 0
                // to randomMusicCount - 1 and the rounding changes nothing.
                float L = Mathf.Round(UnityEngine.Random.Range(0, randomMusicCount));
                audio.clip = musicRandom[(int)L];
                audio.Play();
                // Waits the chosen track's listed length, then RepeatMusic keeps picking random
                // tracks.
                yield return new WaitForSeconds(musicLength[(int)L]);
                RepeatMusic();
            }
        }
    }
    
    /// <summary>
    /// Any text except "end" shows the end overlay with that text; "end" hides it.
    /// </summary>
    public void BFEND(System.Object i) {
        if (!"end".Equals(i)) {
            Bfend = true; 
            setumei = (string)i;
        }
        else Bfend = false;
    }
    
    /// <summary>
    /// Selects the given friendly unit and opens move orders at once, without the Selected call a
    /// click selection sends.
    /// </summary>
    public void SwitchParameta(System.Object tgt) {
        if (((GameObject)tgt).tag == FRIENDtag) {
            CH  = (GameObject)tgt;
            selected = true;
            frozenMoveOrd = false;
        }
    }
		
    //enemy
    public void ClickedEnemy(System.Object TGT) {
        // Like the enemy branch of moveOrder, but it also needs a confirmed selection and
        // deselects with no delay.
        if (selected && !moveOrd && !frozenMoveOrd) {
            for (int i = 0; i < bluNum - 100; i++) {
                CH = bluUnit[i];
                if (CH != null) {
                    CH.GetComponent(UnitScript).Invoke("Target",TGT);
                }
            }
            DeSelect(); 
        }
	}
	
	public void Freeze(System.Object i) {
		FreezeOrderFromSymbol = (bool) i;
 	}
	
	
	public void Artlock(System.Object i) {
		ArtLock = (bool) i;
	}
	
	public void Airlock(System.Object i) {
		AirLock = (bool) i;
	}

    /// <summary>
    /// Hides the support counter and all call boxes.
    /// </summary>
    public void MissionEND() {
        SPC.SetActive(false);
        callAir.SetActive(false);
        callArt.SetActive(false);
        callPara.SetActive(false);
    }
    
    /// <summary>
    /// Picks a random friendly slot from 0 to bluNum - 101; an empty or destroyed slot leads to
    /// another try in 4 s, repeated until one is found.
    /// </summary>
    public void BomberTGT() {
        Debug.Log("search bo tgt");
        float i = Mathf.Round(UnityEngine.Random.Range(0, bluNum - 100));

        if (bluUnit[(int)i] != null) {
            Debug.Log("search bo tgt : OK");
            GameObject.Find("SepAI").GetComponent("notice").Invoke("BomberRun",bluUnit[(int)i]);
        }
        else StartCoroutine(bomberAgain());
    }

    public IEnumerator bomberAgain() {
        Debug.Log("still search bo tgt");
        yield return new WaitForSeconds (4);
        BomberTGT();
    }

	//Music    
    public void RepeatMusic() {
        // Plays a random track and schedules the next pick after that track's musicLength entry,
        // looping for as long as the object lives.
        float i = Mathf.Round(UnityEngine.Random.Range(0, randomMusicCount));
        audio.clip = musicRandom[(int)i];
        audio.Play();

        StartCoroutine(AgainMusic(i));
    }
    
    public IEnumerator AgainMusic(System.Object L) {
        yield return new WaitForSeconds(musicLength[Convert.ToInt32(L)]);
        RepeatMusic();
    }

    /// <summary>
    /// Plays the chosen track once, with no follow-up track scheduled.
    /// </summary>
    public void Music(System.Object L) {
        audio.clip = musicRandom[Convert.ToInt32(L)];
        audio.Play();
    }

    /// <summary>
    /// An empty string hides the credit overlay; any other text replaces setumei and shows it.
    /// </summary>
    public void CREDIT(string i) {
        if (i == string.Empty) {
            credit = false;
        } else {
            setumei = i;
            credit = true;
        }
    }
    
    public void Main(){}
}//end class

/// <summary>
/// Gives every object a by-name Invoke that routes through the UnityScript runtime, which is how
/// this class calls methods on components fetched by string name.
/// </summary>
static class ScriptCallExtensions {
    public static object Invoke(this object target, string methodName, params object[] args) {
        // Arguments pass through unchanged and the callee's result is returned; StartSpS reads
        // unitSymbol this way.
        return UnityScript.Lang.UnityRuntimeServices.Invoke(target, methodName, args, typeof(MonoBehaviour));
    }
}
