/*
 * Runs a capture zone. Start outlines it with four line renderers sized by the object's scale, and
 * Update runs a 30-step, once-per-second capture countdown for the unit held in CV. OnTriggerStay
 * picks that capturer and, once BLUE holds the zone, tells each unit it meets whether it shares
 * the holder's team. OnTriggerExit clears CV when that unit leaves. A held BLUE zone adds tokuten
 * points on each tick and starts its CEM event once, and during the first 15 seconds captures
 * complete at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class zone : MonoBehaviour {
	public int lineWidth = 1;
	
	public string zoneName = "zone";
	public GameObject guiName;
	public int tokuten = 10;
	public float restore = 5;
	
	public GameObject zonePoint;
	public GameObject zoneCount;
	public Color redColor;
	private int bluUnit;
	private int redUnit;
	private GameObject CV;
	private int CVnum;
	private string UnitScript = "movementManager";
	private int ownerTeamNum;
	private bool occupied;
	private GameObject Initial;
	private Component POP;
	
	public GameObject lineC;
	private UnityScript.Lang.Array lineChild = new UnityScript.Lang.Array(4);
	/// <summary>
	/// Rectangle corners, where index 4 repeats index 0 so that side i runs from corner i to corner
	/// i+1.
	/// </summary>
	private UnityScript.Lang.Array linePos = new UnityScript.Lang.Array(4);
	
	private GameObject firstU;
	/// <summary>
	/// OnTriggerStay handles units only while this is true. Update sets it on each tick, and
	/// OnTriggerStay clears it when the first unit of the pass is met again.
	/// </summary>
	private bool Scan;
	
	/// <summary>
	/// Seconds into the capture: 0 starts it, 1 to 29 count down, 30 completes it, and above 30
	/// means held.
	/// </summary>
	public int controlTime;
	private float lastTime;
	
	private Component noticeSC;
	private bool lineFlash;
	
	private GameObject reactorDetector;
	
	/// <summary>
	/// Stays true until 15 seconds after Start, when POP is also looked up, and forces captures to
	/// complete at once.
	/// </summary>
	private bool initial = true;
	
	private dynamic CEM;
	/// <summary>
	/// A value of -1 means no custom event. Any other value is started once while BLUE holds the
	/// zone and is then reset to -1.
	/// </summary>
	public int CODE = -1;
	
	public void Awake(){
		if(CODE != -1){
			string CEMname = "customEventManager" + ((dynamic)GameObject.Find("SepAI").GetComponent("SeptemberAI")).CEMNUM();
			CEM = GameObject.Find("SepAI").GetComponent(CEMname);
		}
		
		if(GameObject.Find("SepAI").GetComponent("notice") != null)
			noticeSC = GameObject.Find("SepAI").GetComponent("notice");
	}
	
	public IEnumerator Start(){
		if(CODE != -1){
			string CEMname = "customEventManager" + ((dynamic)GameObject.Find("SepAI").GetComponent("SeptemberAI")).CEMNUM();
			CEM = GameObject.Find("SepAI").GetComponent(CEMname);
		}
		
		// When a HQreactorDetecter object exists, noticeSC keeps whatever Awake assigned.
		if(GameObject.Find("HQreactorDetecter") != null)
			reactorDetector = GameObject.Find("HQreactorDetecter");
		else if(GameObject.Find("SepAI").GetComponent("notice") != null)
			noticeSC = GameObject.Find("SepAI").GetComponent("notice");
		
		//GUI
		guiName.GetComponent<TextMesh>().text = zoneName;
		zonePoint.GetComponent<TextMesh>().text =  tokuten + "(+" + restore + ")";
		zoneCount.SetActive(false);
		
		CV = null;
	
		// Half extents from the scale. For example, position (0,0,0) with scale x 10 and z 6 gives
		// corners (-5,0,-3), (-5,0,3), (5,0,3), (5,0,-3), then back to the first.
		float adX = transform.localScale.x/2;
		float adZ = transform.localScale.z/2;
		Vector3 pos = transform.position;
		
		//lineRenderのprefab生成
		GameObject Clone;
		for(int i = 0; i < 4; i++){
			Clone = (GameObject)Instantiate(lineC,transform.position,transform.rotation);
			Clone.transform.parent = transform;
			lineChild[i] = Clone.GetComponent("LineRenderer");
		}

		linePos[0] = new Vector3(pos.x - adX ,pos.y ,pos.z - adZ);
		linePos[1] = new Vector3(pos.x - adX ,pos.y ,pos.z + adZ);
		linePos[2] = new Vector3(pos.x + adX ,pos.y ,pos.z + adZ);
		linePos[3] = new Vector3(pos.x + adX ,pos.y ,pos.z - adZ);
		linePos[4] = new Vector3(pos.x - adX ,pos.y ,pos.z - adZ);
		
		for(int mLR = 0;mLR < 4;mLR++){
			((LineRenderer)lineChild[mLR]).SetColors(Color.white,Color.white);
			((LineRenderer)lineChild[mLR]).SetVertexCount(2);
			((LineRenderer)lineChild[mLR]).SetPosition(0,(Vector3)linePos[mLR]);
			((LineRenderer)lineChild[mLR]).SetPosition(1,(Vector3)linePos[mLR + 1]);
			((LineRenderer)lineChild[mLR]).SetWidth(lineWidth,lineWidth);
		}
		
		changeColor(Color.white);
		lastTime = Time.time;
		
		yield return new WaitForSeconds(15);
		initial = false;
		POP = GameObject.Find("POP").GetComponent("POP");
	}
	
	public void Update(){
		//1sごとに更新
		if(Time.time > lastTime + 1){
			if(CV != null){
				// Jumps straight to completion, so neither the countdown nor the popup is shown.
				if(initial)
					controlTime = 30;
				
				//2.controlTime = 0
				if(controlTime == 0){
					controlTime++;
					zoneCount.SetActive(true);
				
					// Starts the outline flashing in the colour the capturer's symbol returns for
					// CVnum.
					changeColor2((Color)((dynamic)CV.gameObject.GetComponent(UnitScript)).rtrnSymbol().GetComponent("unitSymbol").rtrnClr(CVnum));
				
					zoneCount.GetComponent<TextMesh>().text = "30";
				}
				
				//3.if controlTime<30
				else if(controlTime < 30){
					// For example, controlTime 1 shows 29 and controlTime 29 shows 1, and the next
					// tick completes the capture.
					zoneCount.GetComponent<TextMesh>().text = (30 - controlTime).ToString();
					controlTime++;
				}
				
				//4.controlTime == 30
				else if(controlTime == 30){
					if(CV.tag == "BLUE"){
						changeColor((Color)((dynamic)CV.gameObject.GetComponent(UnitScript)).rtrnSymbol().GetComponent("unitSymbol").rtrnClr(CVnum));
					}
					else{
						changeColor(redColor);
					}
					zoneCount.SetActive(false);
					
					
					//time skip
					if(!initial){
						if(CV.tag == "BLUE")
							((dynamic)POP).POPtext(zoneName + "を占領！",1);
					}
					else
						initial = false;
					
					controlTime++;
				}
				//controlTime > 30
				else{
					// Runs on every tick while the zone is held, so BLUE gains tokuten points each
					// second.
					if(CV.tag == "BLUE"){
						((dynamic)noticeSC).AddTokuten(tokuten);
						
						//CEM rule
						if(CODE != -1){
							CEM.StartCoroutine(CEM.SR(CODE,null));
							CODE = -1;
						}
					}
					occupied = true;
					
					//拠点数カウント用
					firstU = null;
					Scan = true;
				}
			}
			else{
				zoneCount.SetActive(false);
				changeColor(Color.white);
				controlTime = 0;
				firstU = null;
				occupied = false;
				
				//拠点数カウント用
				Scan = true;
			}
			lastTime = Time.time;
		}
	}
	
	public void OnTriggerExit(Collider other){
		if(other.tag != null){
			if(other.tag == "BLUE" || other.tag == "RED"){
				((dynamic)other.gameObject.GetComponent(UnitScript)).Zone(false,restore);
				
				// Only the capturer leaving resets the countdown. Update resets the outline on its
				// next tick.
				if(other.gameObject == CV ){
					controlTime = 0;
					CV = null;
				
					//敵ﾕﾆｯﾄﾊﾝﾄﾞﾙ用
					CVnum = 0;
				}
			}
		}
	}
	
	public void OnTriggerStay(Collider other){
		
		if(Scan){
			if(other.tag == "BLUE" || other.tag == "RED"){
				//CVがなく、当たる相手が識別部と同じなら
				if(CV == null && (bool)((dynamic)other.gameObject.GetComponent(UnitScript)).teamL()){
					zoneCount.SetActive(false);
					changeColor(Color.white);
					controlTime = 0;
					occupied = false;
					
					CV = other.gameObject;
					
					//敵ﾕﾆｯﾄﾊﾝﾄﾞﾙ用
					CVnum = (int)((dynamic)other.gameObject.GetComponent(UnitScript)).teamNum();
				}//CVを占拠中なら
				else if(occupied && CV != null && CV.tag == "BLUE"){
					// Units with a child named reactor are sent to a point 8 units along world -z
					// and 8 along +x from the detector.
					if(reactorDetector != null && other.transform.Find("reactor") != null)
							{
								Debug.Log("get reactor");
									Vector3 pos = reactorDetector.transform.position + Vector3.back * 8 + Vector3.right * 8;
									(other.gameObject).BroadcastMessage("HQreactor", pos,SendMessageOptions.DontRequireReceiver);
							}
					
					// Units whose teamNum matches the holder's get Zone(true), and all others get
					// Zone(false).
					if(((dynamic)other.gameObject.GetComponent(UnitScript)).teamNum() == CVnum)
						((dynamic)other.gameObject.GetComponent(UnitScript)).Zone(true,restore);
					else
						((dynamic)other.gameObject.GetComponent(UnitScript)).Zone(false,restore);
				}
				else if(CV == null){
					((dynamic)other.gameObject.GetComponent(UnitScript)).Zone(false,restore);
				}
				
				//2重当たり
				if(firstU == null){
					// The first unit seen opens the pass, and meeting it again ends the pass, so
					// each other unit is handled about once.
					firstU = other.gameObject;
				}
				else if(other.gameObject == firstU){
					firstU = null;
					Scan = false;
				}
			}
		}
	}
	
	public void changeColor(Color clr){
		// Clearing lineFlash ends any running flashColor loop after its current wait.
		lineFlash = false;
		for(int i = 0; i < 4; i++) ((LineRenderer)lineChild[i]).SetColors(clr,clr);
	}
	
	//占領中は点滅
	public void changeColor2(Color clr){
		lineFlash = true;
		StartCoroutine(flashColor(clr));
	}
	
	public IEnumerator flashColor(Color clr){
		bool on = true;
		while(lineFlash){
			// Alternates between clr and white every half second.
			for(int i = 0; i < 4; i++) ((LineRenderer)lineChild[i]).SetColors(on ? clr : Color.white,on ? clr : Color.white);
			on = !on;
			yield return new WaitForSeconds(0.5f);
		}
	}
}
