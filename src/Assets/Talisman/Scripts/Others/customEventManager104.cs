/// <summary>
/// Runs a scripted mission against a spawning enemy. Start locks the CameraRay component's Airlock
/// and Artlock, shows two opening messages through the EventManager, and unlocks both about 60
/// seconds in. Every 3 seconds Update compares the enemies still alive (totalSpam minus dead) with
/// nextWave and, once the difficulty's interval has passed, calls Spam to spawn another random
/// group from spamBox[0]. SR receives event codes: 101 counts a death, 100 and 105 end the mission,
/// and 303 and 405 run one-shot scripted sequences. Setting missionEnd stops both the spawning in
/// Update and all further handling in SR.
/// </summary>
[System.Serializable]
public class customEventManager104 : global::UnityEngine.MonoBehaviour {
	
	/// <summary>
	/// EventManager component on this same transform; MSG and FCamera forward every message and
	/// camera request to it.
	/// </summary>
	private object EM ;
	
	private object PLCamera ;
	
	private object PL ;
	
	public global::UnityEngine.GameObject[] spamBox = new global::UnityEngine.GameObject[10] ;
	
	public global::UnityEngine.GameObject[] nordS = new global::UnityEngine.GameObject[10] ;
	
	public global::UnityEngine.GameObject[] oterObj = new global::UnityEngine.GameObject[10] ;
	
	/// <summary>
	/// Per-event counters; only index 5 is used, and it counts code-405 events in SR.
	/// </summary>
	private int[] Dc = new int[50] ;
	
	/// <summary>
	/// One-shot flags set to 1 when a scripted sequence starts: index 16 guards code 303 and index
	/// 5 guards the first 405 sequence.
	/// </summary>
	private int[] codeDOne = new int[20] ;
	
	/// <summary>
	/// Units stored by Register under an integer code; SR reads indexes 6, 7 and 8 as camera
	/// targets, so only codes 0 to 19 fit.
	/// </summary>
	private global::UnityEngine.GameObject[] UL = new global::UnityEngine.GameObject[20] ;
	
	private int CT ;
	
	private object CameraRaySC ;
	
	private object SymbolSC ;
	
	private string UnitScript = "movementManager" ;
	
	private float phase ;
	
	/// <summary>
	/// Held as object, so every comparison on it goes through the Boo runtime operators.
	/// </summary>
	private object lastSpamTime ;
	
	private int totalSpam = 0 ;
	
	/// <summary>
	/// Incremented by SR for each code 101; totalSpam minus dead is the number of spawned enemies
	/// still alive.
	/// </summary>
	private int dead = 0 ;
	
	private int maxUnit = 20 ;
	
	private int nextWave = 20 ;
	
	/// <summary>
	/// Selects both the intervalTime entry and the spawn table in Spam; only 1, 2 and 3 have a
	/// table, so any other value spawns nothing.
	/// </summary>
	private int nanido = 2 ;
	
	/// <summary>
	/// Seconds between spawns, indexed by nanido; with 4 entries, nanido must stay between 0 and 3
	/// or Update throws.
	/// </summary>
	public int[] intervalTime = new int[4] ;
	
	private bool missionEnd = false ;
	
	private object lastCheck ;
	
	
	public global::System.Collections.IEnumerator Start()
	{
		// Both timers are backdated 8 seconds, so the first 3-second check passes at once and a
		// spawn comes early: with intervalTime[2] = 10, the first group appears about 2 seconds
		// after start.
		lastSpamTime = (lastCheck = (global::UnityEngine.Time.time - 8)) ;
		EM = transform.GetComponent("EventManager") ;
		PLCamera = global::UnityEngine.GameObject.Find("PL").transform.Find("Camera") ;
		CameraRaySC = global::UnityScript.Lang.UnityRuntimeServices.Invoke(PLCamera, "GetComponent", new object[] { "CameraRay" }, typeof(UnityEngine.MonoBehaviour)) ;
		PL = global::UnityEngine.GameObject.Find("PL") ;
		yield return new global::UnityEngine.WaitForSeconds(0.1f);
		
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] { true }, typeof(UnityEngine.MonoBehaviour)) ;
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Artlock", new object[] { true }, typeof(UnityEngine.MonoBehaviour)) ;
		yield return new global::UnityEngine.WaitForSeconds(5);
		
		MSG("反撃！父なる祖国の地を奪還せよ！", 5, 7) ;
		yield return new global::UnityEngine.WaitForSeconds(5);
		
		MSG("各隊防備を固めろ。敵の侵入を許すな！", 5, 5) ;
		// Together with the earlier waits, this releases both locks about 60.1 seconds after Start
		// begins.
		yield return new global::UnityEngine.WaitForSeconds(50);
		
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] { false }, typeof(UnityEngine.MonoBehaviour)) ;
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Artlock", new object[] { false }, typeof(UnityEngine.MonoBehaviour)) ;
	}
	
	
	public void Update()
	{
		// Limits the spawn check to once every 3 seconds, and stops it entirely once missionEnd is
		// set.
		if ((!missionEnd && global::Boo.Lang.Runtime.RuntimeServices.ToBool((global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", lastCheck, 3), global::UnityEngine.Time.time)))))
		{
			lastCheck = global::UnityEngine.Time.time ;
			// Example: totalSpam 20 and dead 5 leave 15 alive, which is under a nextWave of 20, so
			// a spawn is allowed once lastSpamTime plus intervalTime[nanido] has passed.
			if ((totalSpam - dead) < nextWave && global::Boo.Lang.Runtime.RuntimeServices.ToBool((global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", lastSpamTime, intervalTime[nanido]), global::UnityEngine.Time.time))))
			{
				global::UnityEngine.Debug.Log("Add unit") ;
				lastSpamTime = global::UnityEngine.Time.time ;
				Spam() ;
			}
		}
	}
	
	
	/// <summary>
	/// Coroutine that dispatches one event code; the code is compared through the Boo equality
	/// operator, so a boxed int works. Its timed sequences only run if it is started as a
	/// coroutine, and every code is ignored after missionEnd.
	/// </summary>
	public global::System.Collections.IEnumerator SR(object code, global::UnityEngine.GameObject OBJ)
	{
		if (!missionEnd)
		{
			{
				object codeValue = code;
				if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(codeValue, 1))
					yield break;
				else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(codeValue, 100))
				{
					global::UnityEngine.Debug.Log("HQ dead") ;
					missionEnd = true ;
					oterObj[1].SetActive(true) ;
					// The own-headquarters case passes true to END, while code 105 and timeOut
					// pass false.
					global::UnityScript.Lang.UnityRuntimeServices.Invoke(oterObj[1].GetComponent("Bf_end"), "END", new object[] { true }, typeof(UnityEngine.MonoBehaviour)) ;
				} else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(codeValue, 101))
						dead++ ; else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(codeValue, 105))
				{
					global::UnityEngine.Debug.Log("enemy HQ dead") ;
					missionEnd = true ;
					oterObj[1].SetActive(true) ;
					global::UnityScript.Lang.UnityRuntimeServices.Invoke(oterObj[1].GetComponent("Bf_end"), "END", new object[] { false }, typeof(UnityEngine.MonoBehaviour)) ;
				} else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(codeValue, 303))
				{
					// The flag is set before the first wait, so a second 303 arriving during the
					// message sequence does not start it again.
					if (codeDOne[16] != 1)
					{
						codeDOne[16] = 1 ;
						MSG("街を制圧しました！", 4, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(4);
						
						MSG("これでプレビュー版のミッションは完了です", 5, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(5);
						
						MSG("いかがでしたか？感想をぜひコメント欄に残してください", 5, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(5);
						
						MSG("ベータ版はいくつかのミッションを追加する予定です", 5, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(5);
						
						MSG("ベータ版は11月1日公開予定です。ブログをチェックして下さい！", 5, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(5);
					}
				} else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(codeValue, 405))
				{
					// Every 405 increments the counter first, so the first sequence starts on the
					// second event and the later one on exactly the fifth; since the counter only
					// grows, each fires at most once.
					Dc[5] = Dc[5] + 1 ;
					if (Dc[5] > 1 && codeDOne[5] != 1)
					{
						global::UnityEngine.Debug.Log("prepare to advance") ;
						codeDOne[5] = 1 ;
						yield return new global::UnityEngine.WaitForSeconds(15);
						
						// Only Airlock is released here; Artlock keeps whatever state Start left
						// it in.
						global::UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] { false }, typeof(UnityEngine.MonoBehaviour)) ;
						MSG("航空支援が可能になりました", 5, 1) ;
						ArrowOff() ;
						yield return new global::UnityEngine.WaitForSeconds(5);
						
						MSG("Rキーを押して敵のユニットをクリックすると攻撃できます", 5, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(10);
						
						ForceSpread(0) ;
					}
					if (Dc[5] == 5)
					{
						global::UnityEngine.Debug.Log("2nd wave all dead") ;
						yield return new global::UnityEngine.WaitForSeconds(10);
						
						// Spawns a BLUE group; its last argument, 6, is the same index read from
						// UL one second later as the camera target.
						global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 2, 1, 2, 3, "BLUE", -1, -1, 6 }, typeof(UnityEngine.MonoBehaviour)) ;
						yield return new global::UnityEngine.WaitForSeconds(1);
						
						FCamera("味方の中戦車が到着しました！", UL[6], 4, UL[6], 4, null, 0, null, 0, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(20);
						
						MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", 8, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(30);
						
						global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 5, 4, "RED", -1, 0.1f, 7 }, typeof(UnityEngine.MonoBehaviour)) ;
						global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 1, 0.6f, 4, 3, "RED", -1, 1, 8 }, typeof(UnityEngine.MonoBehaviour)) ;
						yield return new global::UnityEngine.WaitForSeconds(8);
						
						FCamera("左翼・右翼から来襲！", UL[7], 4, null, 0, null, 0, null, 0, 1) ;
						yield return new global::UnityEngine.WaitForSeconds(4);
						
						FCamera("左翼・右翼から来襲！", UL[8], 4, null, 0, null, 0, null, 0, 1) ;
					}
				}
				
			}
		}
	}
	
	
	/// <summary>
	/// Forwards to EventManager.OnlyMsg; sec and tati are passed through untyped, and callers use
	/// them as seconds and a small integer.
	/// </summary>
	public void MSG(string msg, object sec, object tati)
	{
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(EM, "OnlyMsg", new object[] { msg, sec, tati }, typeof(UnityEngine.MonoBehaviour)) ;
	}
	
	
	/// <summary>
	/// Forwards to EventManager.Request2 with up to four target and duration pairs; callers fill
	/// the unused pairs with null and 0.
	/// </summary>
	public void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(EM, "Request2", new object[] { msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie }, typeof(UnityEngine.MonoBehaviour)) ;
	}
	
	
	public void Register(object code, object unit)
	{
		// The code must unbox to an int from 0 to 19, and unit must coerce to a GameObject.
		UL[global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(code)] = (global::UnityEngine.GameObject)global::Boo.Lang.Runtime.RuntimeServices.Coerce(unit, typeof(global::UnityEngine.GameObject)) ;
	}
	
	
	public void ForceSpread(object i)
	{
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(nordS[global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[] { }, typeof(UnityEngine.MonoBehaviour)) ;
	}
	
	
	/// <summary>
	/// Only the height is forced to 300; x and z come from pos, which is a struct copy, so the
	/// caller's vector is unchanged.
	/// </summary>
	public void ArrowOn(global::UnityEngine.Vector3 pos)
	{
		oterObj[1].SetActive(true) ;
		pos.y = 300 ;
		oterObj[1].transform.position = pos ;
	}
	
	
	public void ArrowOff()
	{
		oterObj[1].SetActive(false) ;
	}
	
	
	public void GoPhase()
	{
		// Only moves from 2 to 2.5; any other phase is left as it is.
		if (phase == 2)
		{
			phase = 2.5f ;
			global::UnityEngine.Debug.Log("oui!") ;
		}
	}
	
	
	/// <summary>
	/// Ends the mission the same way code 105 does in SR, with END given false.
	/// </summary>
	public void timeOut()
	{
		missionEnd = true ;
		oterObj[1].SetActive(true) ;
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(oterObj[1].GetComponent("Bf_end"), "END", new object[] { false }, typeof(UnityEngine.MonoBehaviour)) ;
	}
	
	
	public void Spam()
	{
		// Rounding a value from 0.5 to 5.4 almost always gives a whole number from 1 to 5; any
		// other result matches no branch below and spawns nothing.
		float caseNum = global::UnityEngine.Mathf.Round(global::UnityEngine.Random.Range(0.5f, 5.4f)) ;
		// Each branch spawns from spamBox[0] with 101 as the seventh argument, the code SR counts
		// as a death. totalSpam grows by the fourth argument: 4 per spawn at level 1 and 5 at
		// levels 2 and 3.
		if (nanido == 1)
		{
			if (caseNum == 1)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 1, 1, 4, 5, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 4 ;
			} else if (caseNum == 2)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 0, 0.2f, 4, 5, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 4 ;
			} else if (caseNum == 3)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 0, 0.5f, 4, 5, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 4 ;
			} else if (caseNum == 4)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 4, 5, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 4 ;
			} else if (caseNum == 5)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.8f, 4, 5, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 4 ;
			}
		} else if (nanido == 2)
		{
			if (caseNum == 1)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 1, 1, 5, 3, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 2)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 1, 0.5f, 5, 3, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 3)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 0, 0.7f, 5, 3, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 4)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 5, 3, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 5)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 2, 0.6f, 5, 3, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			}
		} else if (nanido == 3)
		{
			if (caseNum == 1)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 3, 0.8f, 5, 2, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 2)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 0, 0.8f, 5, 2, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 3)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 3, 0.6f, 5, 2, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 4)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 5, 2, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			} else if (caseNum == 5)
			{
				global::UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.3f, 5, 2, "RED", 101, 1, -1 }, typeof(UnityEngine.MonoBehaviour)) ;
				totalSpam += 5 ;
			}
		}
	}
	
	
	public void Nanido(object n)
	{
		// n must unbox to an int; the new value also changes which intervalTime entry Update reads
		// on its next check.
		nanido = global::Boo.Lang.Runtime.RuntimeServices.UnboxInt32(n) ;
		global::UnityEngine.Debug.Log(global::Boo.Lang.Runtime.RuntimeServices.op_Addition("nanido:", nanido)) ;
	}
}
