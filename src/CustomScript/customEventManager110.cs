/*
 * Runs one scripted mission: a timed opening dialogue, then story beats that other objects start
 * by calling SR with a numeric code, and finally the end screen. SR and the dialogue helpers do
 * not talk to the event system directly; they pass everything through Call, which looks up a
 * method by name at run time, to the EventManager component, to unit scripts and to spawner
 * scripts. The codeDone flags and missionEnd are shared between calls, so each beat runs once and
 * nothing more starts after an ending. The nanido level chooses which enemy wave table Spam uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class customEventManager110 : MonoBehaviour {

	private object 		EM;
	private object 		PLCamera;

	private object 		PL;


	public GameObject[] spamBox = new GameObject [10];
public GameObject[] nordS = new GameObject [10];
public GameObject[] oterObj = new GameObject [10];

	
	
	/// <summary>
	/// Fields declared as object are only reached through Call, which binds methods by name at run
	/// time.
	/// </summary>
	private int[] 		Dc = new int[50];
	/// <summary>
	/// One-shot flags for story beats: slot 0 is set when the opening ends and slot 3 when code 200
	/// first runs.
	/// </summary>
	private int[] 		codeDone = new int[20];
	private GameObject[]	UL  = new GameObject[20];
	private int			CT;
	
	
	private object 	CameraRaySC;
	private object 	SymbolSC;
	

	private string				UnitScript="movementManager";
	/// <summary>
	/// Only GoPhase reads or changes this value.
	/// </summary>
	private float				phase =0;


	private object lastSpamTime;
	private int 			totalSpam;
	private int				dead;
	private int				maxUnit=20;
	private int				nextWave=15;
	/// <summary>
	/// Selects which wave table Spam uses; values other than 1 to 3 make Spam spawn nothing.
	/// </summary>
	private int				nanido=2;
	public 	int[]			intervalTime=new int[4];


	private bool 			missionEnd;
	private object 			lastCheck;




	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so the waits below spread the opening
	/// dialogue over about 27 seconds. Code 1 in SR does nothing until the last line here sets
	/// codeDone[0].
	/// </summary>
	public virtual IEnumerator Start () {



		// Sets both timers 8 seconds in the past; they hold boxed floats because the fields are
		// typed object.
		lastSpamTime=lastCheck=(Time.time-8);
		
		// EM must be found before the first MSG call, because MSG and FCamera send everything
		// through it.
		EM=transform.GetComponent("EventManager");
		PLCamera=GameObject.Find("PL").transform.Find("Camera");
		CameraRaySC=Call(PLCamera,"GetComponent","CameraRay");

		PL=GameObject.Find("PL");

		

		// Each wait before a line usually equals the display time given to the line before it, so
		// messages follow one another without overlapping.
		yield return new WaitForSeconds(3);


		MSG("クラウディアちゃん、状況は？",5,1);

		yield return new WaitForSeconds(5);

		MSG("「太陽塔」内部で活動していた調査チームからの連絡が途絶しました",7,2);


		yield return new WaitForSeconds(7);
		


		MSG("付近の警備隊は全滅…現在特務隊が太陽塔に急行中です",6,2);


		yield return new WaitForSeconds(6);

		MSG("ではその特務隊に太陽塔を調査させましょう",6,1);


		yield return new WaitForSeconds(6);


		GameObject.Find("POP").GetComponent<POP>().POPtext("降下した特務隊で太陽塔を調査せよ",0);

	
		codeDone[0]=1;
		


	}

	
	public virtual void Update () {
		
	}
	

	/// <summary>
	/// Coroutine for each story event: the caller passes a code and each case plays its own
	/// dialogue and orders. missionEnd is only checked when the coroutine starts, so a sequence
	/// that is already running keeps going after an ending begins. OBJ is not read in any case.
	/// </summary>
	public virtual IEnumerator SR(object code, GameObject OBJ){
		if (!missionEnd){


			switch (System.Convert.ToInt32(code)) {
				case 1:

					// Code 1 is ignored until the opening dialogue in Start has finished.
					if(codeDone[0]==1){

						
						oterObj[3].SetActive(true);

						yield return new WaitForSeconds(2);
							
							MSG("なんだ！？",3,1);

						yield return new WaitForSeconds(15);
							
							MSG("あんなもの初めて見ます…兵器のようですが…",5,2);


						yield return new WaitForSeconds(5);
							
							MSG("正体は不明だけど放置は出来ないわね…",5,1);


						yield return new WaitForSeconds(6);
							
							MSG("戦車隊の援軍が到着した！一斉攻撃で敵を撃破する！",5,1);

							oterObj[6].SetActive(true);


						yield return new WaitForSeconds(6);

								GameObject.Find("POP").GetComponent<POP>().POPtext("謎の兵器を破壊せよ！",0);


								oterObj[5].SetActive(true);

					}

					break;


				case 2:
						
					yield return new WaitForSeconds(8);


					MSG("相手は長射程で正面からの攻撃はシールドで無効化されるみたい…",7,2);
				
				
					// The same point is passed as both Vector3 arguments, one point for each unit;
					// the third unit gets a different point.
					Call(oterObj[9].GetComponent(UnitScript),"SetPoint",new Vector3(474,0,509),new Vector3(474,0,509),false,false);
					Call(oterObj[10].GetComponent(UnitScript),"SetPoint",new Vector3(474,0,509),new Vector3(474,0,509),false,false);
					Call(oterObj[11].GetComponent(UnitScript),"SetPoint",new Vector3(334,0,247),new Vector3(334,0,247),false,false);
					
					yield return new WaitForSeconds(7);


					MSG("森林まで一時撤退！",5,1);

					yield return new WaitForSeconds(20);


					oterObj[7].SetActive(true);

					MSG("ふふふ、お前たちの稚拙な攻撃では私を倒せないぞ",5,10);

					yield return new WaitForSeconds(5);
					
					MSG("誰ですかあなたは！？",3,1);

					yield return new WaitForSeconds(3);
					
					MSG("ナオミと名乗っておこうか。お前たちの支配者になる者だ",5,10);


					yield return new WaitForSeconds(5);
					
					MSG("……",3,2);

					yield return new WaitForSeconds(3);
					
					MSG("私は数世紀に及ぶ冷凍睡眠から目覚めた",5,10);

					yield return new WaitForSeconds(5);

					MSG("そして失われた偉大な技術を復活させたのだ",5,10);
					 
					yield return new WaitForSeconds(5);
					
					MSG("なんというくだらない原始的な世界…",5,10);

					yield return new WaitForSeconds(5);
					
					MSG("私の超兵器でこの世界を征服してやる！",5,10);

					yield return new WaitForSeconds(5);
					
					MSG("暴走した技術で滅びた末裔が何を偉そうに！",5,1);

					yield return new WaitForSeconds(5);
					
					MSG("ふん、原始人共が。",3,10);

					yield return new WaitForSeconds(3);
					
					MSG("お前らは知るまいが、衛星軌道上に大昔の集光衛星が浮かんでいる",5,10);

					yield return new WaitForSeconds(5);
					
					MSG("この太陽塔はその衛星から太陽エネルギーを受信できるのだ",5,10);
					 
					yield return new WaitForSeconds(5);
					
					MSG("エネルギーが手に入れば大軍を編成して世界を塗り替えてやる！",5,10);
					 
					yield return new WaitForSeconds(5);
					
					MSG("そうはさせない！",3,1);
					 
					yield return new WaitForSeconds(3);
					
					MSG("太陽塔を奪還しないと…",5,2);

					yield return new WaitForSeconds(5);

					
					GameObject.Find("POP").GetComponent<POP>().POPtext("太陽塔を占領せよ！ ",0);

					yield return new WaitForSeconds(5);


					oterObj[8].SetActive(true);


					yield return new WaitForSeconds(3);

					GameObject.Find("POP").GetComponent<POP>().POPtext("援軍到着！",3);

					if (oterObj[3]!=null){
						Call(oterObj[3].GetComponent(UnitScript),"HOLDON",false);
						Call(oterObj[3].GetComponent(UnitScript),"nextNord",new Vector3(422,0,444));
					}

					
					yield return new WaitForSeconds(8);
					

					Call(spamBox[1].GetComponent("unitSpamBox"),"Spam",1,1,1,9,10,"RED",101,1,-1);

					break;

				case 101:

					// Counts calls with code 101. On the sixth call oterObj[7] is sent to a far
					// point and removed 60 seconds later; every later call only increments the
					// counter.
					dead++;

					if(dead==6){

						Call(oterObj[7].GetComponent(UnitScript),"SetPoint",new Vector3(862,0,771),new Vector3(862,0,771),false,false);

						yield return new WaitForSeconds(60);

						Destroy(oterObj[7]);
					}
					
					break;

				case 200:

					
					// The flag is set before the first wait, so a second code 200 that arrives
					// during the 10 second delay is ignored as well.
					if(codeDone[3]==0){

						codeDone[3]=1;

						yield return new WaitForSeconds(10);
						
						oterObj[12].SetActive(true);
						oterObj[13].SetActive(true);
						oterObj[15].SetActive(true);
					
						MSG("敵の隠れ家が北東にあります！",5,2);
						
						yield return new WaitForSeconds(5);
						
						MSG("あんなところに…",4,1);
						
						yield return new WaitForSeconds(4);
						
						MSG("お前たちに私は倒せん！",5,10);
						
						yield return new WaitForSeconds(5);
						
						MSG("ぐぬぬぬ…あの兵器が厄介だな",5,1);

						yield return new WaitForSeconds(5);
						
						MSG("廃墟を障害物として使えば接近戦に持ち込めます",7,2);
						
						yield return new WaitForSeconds(7);
						
						GameObject.Find("POP").GetComponent<POP>().POPtext("敵の隠れ家を破壊せよ！",0);
					}

					break;

				case 201:

					
					yield return new WaitForSeconds(3);
					MSG("やりました！",4,1);
					yield return new WaitForSeconds(7);

					oterObj[14].SetActive(true);
					oterObj[16].SetActive(true);
					oterObj[17].SetActive(true);
					




						// Waits one frame between activating the three objects and giving them
						// their orders.
						yield return null;




					Call(oterObj[14].GetComponent(UnitScript),"SetPoint",new Vector3(569,0,619),new Vector3(569,0,619),false,false);
					Call(oterObj[16].GetComponent(UnitScript),"SetPoint",new Vector3(569,0,619),new Vector3(569,0,619),false,false);
					Call(oterObj[17].GetComponent(UnitScript),"SetPoint",new Vector3(569,0,619),new Vector3(569,0,619),false,false);



					 	Call(oterObj[14].GetComponent(UnitScript),"nextNord",new Vector3(569,0,619));
						Call(oterObj[16].GetComponent(UnitScript),"nextNord",new Vector3(569,0,619));
						Call(oterObj[17].GetComponent(UnitScript),"nextNord",new Vector3(569,0,619));

						MSG("馬鹿め！私はこっちだ！",3,10);

					yield return new WaitForSeconds(3);

					Call(CameraRaySC,"Music",1);
					// Focuses the camera on the same object twice for 4 seconds each, and passes
					// 10 as the last argument, the same value MSG receives for the opponent's
					// lines.
					FCamera("この陸上戦艦で踏み潰してやる！",oterObj[14],4,oterObj[14],4,null,0,null,0,10);


					yield return new WaitForSeconds(14);


					MSG("まずい！司令部にあれをたどり着かせるな！",5,1);

					yield return new WaitForSeconds(5);


					GameObject.Find("POP").GetComponent<POP>().POPtext("陸上戦艦を破壊せよ！（最終目標）",0);


					break;

				case 202:
					

					// missionEnd is set before the first wait, so a repeated 202 or 203 in the
					// meantime cannot start a second ending.
					if(!missionEnd){
						
						missionEnd=true;

						yield return new WaitForSeconds(1);
						
					MSG("こんな―こんな馬鹿な話があるかーっ！",6,10);

						yield return new WaitForSeconds(6);

						MSG("勝利です！",5,1);

						yield return new WaitForSeconds(5);

						MSG("これが始まりでないといいんだけど…",7,2);

						yield return new WaitForSeconds(7);


						Call(CameraRaySC,"Music",2);

						yield return new WaitForSeconds(3);

						oterObj[0].SetActive(true);
						// The ending scripts differ in the flag given to END: false here and in
						// timeOut, true for code 203.
						Call(oterObj[0].GetComponent("Bf_end"),"END",false);

						yield return new WaitForSeconds(5);

						MSG("一部マップではPとOキー同時押しで陸上戦艦がつかえるぞ！",8,10);
						
					}

					break;

				case 203:

					
					if(!missionEnd){
						
						missionEnd=true;
						


						oterObj[0].SetActive(true);
						Call(oterObj[0].GetComponent("Bf_end"),"END",true);

						
					}

					break;
			}
		}
	}
		

	/// <summary>
	/// Forwards a message, its display time and the third value unchanged to OnlyMsg on the
	/// EventManager.
	/// </summary>
	public virtual void MSG(string msg,object sec,object tati){
		Call(EM,"OnlyMsg",msg,sec,tati);
	}


	public virtual void FCamera(string msg,object tgt1,object sec1,object tgt2,object sec2,object tgt3,object sec3,object tgt4,object sec4,object tatie){
		Call(EM,"Request2",msg,tgt1,sec1,tgt2,sec2,tgt3,sec3,tgt4,sec4,tatie);
	}
	
	
	public virtual void Register(object code,object unit){
		// code must be 0 to 19, the size of UL, or indexing throws; a unit that is not a
		// GameObject makes the cast throw.
		UL[System.Convert.ToInt32(code)]=(GameObject)unit;
	}

	public virtual void ForceSpread(object i){
		Call(nordS[System.Convert.ToInt32(i)].GetComponent("nordSpread"),"ForceGO");
	}

	/// <summary>
	/// pos is a struct passed by value, so setting y to 300 only places the marker 300 units up and
	/// does not change the caller's vector.
	/// </summary>
	public virtual void ArrowOn(Vector3 pos){

		oterObj[1].SetActive(true);

		pos.y=300;
		oterObj[1].transform.position=pos;
	}

	public virtual void ArrowOff(){
		
		oterObj[1].SetActive(false);
		

	}

/// <summary>
/// Only a phase of exactly 2 moves to 2.5; every other value is left unchanged.
/// </summary>
public virtual void GoPhase(){

		if (phase == 2) {
			phase=2.5f;
				Debug.Log("oui!");
		}
	}

	/// <summary>
	/// Ends the mission immediately, with none of the dialogue that code 202 plays first, and
	/// blocks later SR calls.
	/// </summary>
	public virtual void timeOut(){

		
		missionEnd=true;
		oterObj[0].SetActive(true);
		Call(oterObj[0].GetComponent("Bf_end"),"END",false);

	}

	/// <summary>
	/// Spawns one enemy group from spamBox[0]. The difficulty picks the table and a random roll
	/// picks the entry, then the matching amount is added to totalSpam.
	/// </summary>
	public virtual void Spam(){
			


	// Rounding maps the range to 1 to 5; for example 2.6 rounds to 3 and 5.4 rounds to 5.
	// Mathf.Round rounds a half to the even number, so an exact 0.5 gives 0, which matches no case
	// and spawns nothing.
	float R = Mathf.Round(Random.Range(0.5f, 5.4f));

		switch (nanido) {
			
		case 1:

			switch ((int)R) {


				case 1:

					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,1,1,4,5,"RED",101,1,-1);
				
				totalSpam+=4;
					break;

				case 2:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",2,0,0.2f,4,5,"RED",101,1,-1);
					
					totalSpam+=4;
					break;

				case 3:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,0,0.5f,4,5,"RED",101,1,-1);
					
					totalSpam+=4;
					break;

				case 4:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",0,0,1,4,5,"RED",101,1,-1);
					
					totalSpam+=4;
					break;

				case 5:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,2,0.8f,4,5,"RED",101,1,-1);
					
					totalSpam+=4;
					break;

				}
			break;

		case 2:

			switch ((int)R) {
				
				
				case 1:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,1,1,5,3,"RED",101,1,-1);
					
					totalSpam+=5;
					break;
					
				case 2:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",2,1,0.6f,5,3,"RED",101,1,-1);
					
					totalSpam+=5;
					break;
					
				case 3:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,0,0.7f,3,3,"RED",101,1,-1);
					
					totalSpam+=3;
					break;
					
				case 4:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",0,0,1,5,3,"RED",101,1,-1);
					
					totalSpam+=3;
					break;
					
				case 5:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,2,0.6f,5,3,"RED",101,1,-1);
					
					totalSpam+=5;
					break;
					
					
				}
			
			break;



		case 3:
			
			switch ((int)R) {
				
				
				case 1:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,3,0.9f,4,2,"RED",101,1,-1);

					totalSpam+=4;
					break;
					
				case 2:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",2,0,0.7f,5,2,"RED",101,1,-1);

					totalSpam+=5;
					break;
					
				case 3:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",2,3,0.6f,3,2,"RED",101,1,-1);

					totalSpam+=5;
					break;
					
				case 4:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",0,0,1,5,2,"RED",101,1,-1);

					totalSpam+=2;
					break;
					
				case 5:
					
					Call(spamBox[0].GetComponent("unitSpamBox"),"Spam",1,2,0.4f,4,2,"RED",101,1,-1);

					totalSpam+=4;
					break;
					
				}
			

			break;
			
			

		}	


	}
	

	public virtual void Nanido(object n){

		// Convert.ToInt32 rounds a number with a fraction and throws on text that is not numeric.
		nanido=System.Convert.ToInt32(n);
		
		Debug.Log("nanido:"+nanido);
	}


	/// <summary>
	/// Late-bound call: finds the method by name on target at run time through the UnityScript
	/// runtime and returns its result as an object.
	/// </summary>
	private object Call(object target, string method, params object[] args){
		return UnityScript.Lang.UnityRuntimeServices.Invoke(target, method, args, typeof(MonoBehaviour));
	}
	
}
