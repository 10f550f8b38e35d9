/*
 * Runs a scripted, timed tutorial mission by sending messages, camera requests, unit spawns and a
 * guide marker to other scene components through late-bound calls. Start plays the opening
 * sequence, and near its end it records a whole-second timestamp in CT, which Update uses to hold
 * the object named PL at a fixed position for about one second. SR is the event entry point: each
 * numeric code selects one branch that waits, shows text, spawns units and moves the marker. Dc
 * counts repeated reports per code, codeDOne keeps branches from running twice, and UL holds units
 * stored by Register for later camera focus. Start must have resolved EM and CameraRaySC before
 * any other method forwards to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
[System.Serializable]
public class customEventManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Component named EventManager on this same object; MSG and FCamera send all text and camera
	/// requests through it.
	/// </summary>
	private object EM;
	
	private object PLCamera;
	
	private object PL;
	
	/// <summary>
	/// Public serialized arrays are filled from the scene, replacing the constructor's sizes. SR
	/// indexes spamBox up to 12, so the assigned array needs at least 13 entries.
	/// </summary>
	public UnityEngine.GameObject[] spamBox;
	
	public UnityEngine.GameObject[] nordS;
	
	public UnityEngine.GameObject[] oterObj;
	
	/// <summary>
	/// Per-code report counters indexed by the code minus 100 (code 101 uses Dc[1], code 105 uses
	/// Dc[5]). They let a branch wait until several units have reported.
	/// </summary>
	private int[] Dc;
	
	/// <summary>
	/// Once-only flags for the SR branches that must not repeat; a slot set to 1 means that branch
	/// has already started.
	/// </summary>
	private int[] codeDOne;
	
	/// <summary>
	/// Units stored by Register under a numeric key, later passed to FCamera as focus targets; SR
	/// reads keys 0 through 9.
	/// </summary>
	private UnityEngine.GameObject[] UL;
	
	/// <summary>
	/// Whole-second time at which Start reached its unit-selection step; zero means not yet set,
	/// and Update does nothing then.
	/// </summary>
	private int CT;
	
	private object CameraRaySC;
	
	private object SymbolSC;
	
	public customEventManager()
	{
		spamBox = new UnityEngine.GameObject[10];
		nordS = new UnityEngine.GameObject[10];
		oterObj = new UnityEngine.GameObject[10];
		Dc = new int[50];
		codeDOne = new int[20];
		UL = new UnityEngine.GameObject[20];
	}
	
	public virtual System.Collections.IEnumerator Start()
	{
		// Looked up by type name, so the EventManager component must sit on this same GameObject
		// or every MSG and FCamera call fails.
		EM = transform.GetComponent("EventManager");
		PLCamera = UnityEngine.GameObject.Find("PL").transform.Find("Camera");
		// CameraRay is fetched from the child named Camera under PL; both lookups throw if the
		// object or the child is missing.
		CameraRaySC = UnityScript.Lang.UnityRuntimeServices.Invoke(PLCamera, "GetComponent", new object[] {"CameraRay"}, typeof(UnityEngine.MonoBehaviour));
		PL = UnityEngine.GameObject.Find("PL");
		// Both locks are set to true here; SR clears Artlock and Airlock later, at the points
		// where the matching support becomes available.
		UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] {true}, typeof(UnityEngine.MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Artlock", new object[] {true}, typeof(UnityEngine.MonoBehaviour));
		yield return new UnityEngine.WaitForSeconds(1f);
		// After one second the marker (oterObj[1]) and oterObj[0] are hidden; oterObj[0] stays
		// hidden until the final step of code 105.
		oterObj[1].SetActive(false);
		oterObj[0].SetActive(false);
		yield return new UnityEngine.WaitForSeconds(5f);
		// Each message is followed by a wait, usually equal to its display time, so the next one
		// starts only after it ends.
		MSG("Bwarsにようこそ", 5, 2);
		yield return new UnityEngine.WaitForSeconds(5f);
		MSG("Bwarsはマップの上で駒を動かして戦うシュミレーションゲームです。", 7, 2);
		yield return new UnityEngine.WaitForSeconds(7f);
		MSG("これは制作途中のプレビュー版です。無数の敵とバグがあなたを待ち構えています！", 6, 1);
		yield return new UnityEngine.WaitForSeconds(6f);
		MSG("まずは視点を操作しましょう", 4, 1);
		yield return new UnityEngine.WaitForSeconds(4f);
		MSG("WASDキーで移動します", 10, 1);
		yield return new UnityEngine.WaitForSeconds(10f);
		MSG("マウススクロールでズームイン／アウトします", 7, 1);
		yield return new UnityEngine.WaitForSeconds(7f);
		MSG("ハマって動けなくなったらズームアウトしてみてください", 4, 1);
		yield return new UnityEngine.WaitForSeconds(10f);
		MSG("ではユニット（駒）に指示を出しましょう", 5, 1);
		yield return new UnityEngine.WaitForSeconds(5f);
		// The waits before this point add up to 60 seconds, so CT is never zero once set, which
		// Update relies on.
		CT = (int)UnityEngine.Time.time;
		UnityEngine.Debug.Log("camera moved");
		MSG("手前の軽戦車をクリックするか、その上のアイコンをクリックして選択します", 5, 1);
		yield return new UnityEngine.WaitForSeconds(5f);
		MSG("選択したら移動地点をクリックして他の軽戦車２両に合流しましょう", 5, 1);
		yield return new UnityEngine.WaitForSeconds(5f);
		// The arrow points to the first meeting point; reaching it is expected to report code 1 to
		// SR.
		ArrowOn(new UnityEngine.Vector3(559f, 0f, 94f));
	}
	
	public virtual void  Update()
	{
		// Example: with Time.time at 60.4, CT is 60 and the position is forced each frame until
		// time reaches 61. The hold lasts between zero and one second, depending on the fraction
		// dropped by the int cast.
		if (CT != 0)
		{
			if (!(UnityEngine.Time.time >= CT + 1))
			{
				UnityEngine.Vector3 position = new UnityEngine.Vector3(521.9258f, 38.04266f, 15.6681f);
				// PL is typed object, so transform and position are reached through the runtime's
				// late-bound property calls.
				object plTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(PL, "transform");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(plTransform, "position", position);
				// Writes the modified transform member back through PL, as the late-bound runtime
				// requires after a value-type assignment.
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(PL, "transform", plTransform)});
			}
		}
		else
		{
			CT = 0;
		}
	}
	
	/// <summary>
	/// Each call runs its own sequence. Only codes 3, 100 and the first part of 105 are guarded by
	/// codeDOne; the others replay on every matching call.
	/// </summary>
	public virtual System.Collections.IEnumerator SR(object code, UnityEngine.GameObject OBJ)
	{
		// Codes arrive boxed, so they are compared with the runtime's equality operator rather
		// than a switch.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 1))
		{
			ArrowOff();
			MSG("味方に合流出来ました", 3, 1);
			yield return new UnityEngine.WaitForSeconds(3f);
			MSG("複数のユニットはドラッグで選択できます", 4, 1);
			yield return new UnityEngine.WaitForSeconds(4f);
			MSG("軽戦車３両を選択し次の地点に向かいましょう", 4, 1);
			ArrowOn(new UnityEngine.Vector3(532f, 0f, 176f));
			yield return new UnityEngine.WaitForSeconds(4f);
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 2))
		{
			ArrowOff();
			yield return new UnityEngine.WaitForSeconds(3f);
			MSG("敵の軽戦車がいます", 3, 1);
			yield return new UnityEngine.WaitForSeconds(3f);
			MSG("この場所に移動し３両で攻撃しましょう", 4, 1);
			ArrowOn(new UnityEngine.Vector3(518f, 0f, 247f));
			yield return new UnityEngine.WaitForSeconds(4f);
			MSG("表示される円は射程を示しています", 4, 1);
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 3))
		{
			// The codeDOne[16] guard keeps the closing messages from replaying if code 3 is
			// reported again.
			if (codeDOne[16] != 1)
			{
				codeDOne[16] = 1;
				MSG("街を制圧しました！", 4, 1);
				yield return new UnityEngine.WaitForSeconds(4f);
				MSG("これでプレビュー版のミッションは完了です", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("いかがでしたか？感想をぜひコメント欄に残してください", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("ベータ版はいくつかのミッションを追加する予定です", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("ベータ版は11月1日公開予定です。ブログをチェックして下さい！", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 100))
		{
			UnityEngine.Debug.Log("R1 is dead");
			if (codeDOne[15] != 1)
			{
				codeDOne[15] = 1;
				ArrowOff();
				yield return new UnityEngine.WaitForSeconds(5f);
				// The seventh value, 101, is the code whose branch below counts these spawned
				// units.
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[]{0, 0, 1, 2, 2, "RED", 101, 1, 0}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(3f);
				FCamera("左の森から敵の歩兵が反撃してきました。迎撃してください！", UL[0], 3, UL[0], 3, null, 0, null, 0, 1);
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 101))
		{
			// The branch starts on the second report and on every later one, since there is no
			// once flag. Example: the first report leaves Dc[1] at 1 and does nothing; the second
			// makes it 2 and runs.
			Dc[1] = Dc[1] + 1;
			if (Dc[1] > 1)
			{
				UnityEngine.Debug.Log("inf all dead");
				yield return new UnityEngine.WaitForSeconds(5f);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[1].GetComponent("unitSpamBox"), "Spam", new object[]{2, 2, 1, 1, 1, "RED", 102, 0, 1}, typeof(UnityEngine.MonoBehaviour));
				// A value of -1 in the seventh slot is passed for friendly (BLUE) groups, which
				// have no matching SR branch.
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[2].GetComponent("unitSpamBox"), "Spam", new object[]{0, 0, 1, 4, 1, "BLUE", - 1, - 1, 2}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(3f);
				FCamera("中戦車が街を守備しています。こちらの軽戦車では歯が立ちません", UL[1], 4, UL[1], 4, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(12f);
				FCamera("左の森に歩兵の増援が到着しました！歩兵は森と建物に進入できます", UL[2], 4, UL[2], 4, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(12f);
				MSG("森と建物の中にいる歩兵は戦車では攻撃できません", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("森伝いに歩兵を移動させて中戦車を強襲しましょう", 6, 1);
				ArrowOn(new UnityEngine.Vector3(451f, 0f, 420f));
				yield return new UnityEngine.WaitForSeconds(6f);
				MSG("歩兵で攻撃するときは絶えず接近戦を挑みましょう!", 6, 1);
				yield return new UnityEngine.WaitForSeconds(6f);
				ArrowOff();
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 102))
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[3].GetComponent("unitSpamBox"), "Spam", new object[]{0, 0, 1, 2, 2, "RED", 103, 0.1f, - 1}, typeof(UnityEngine.MonoBehaviour));
			yield return new UnityEngine.WaitForSeconds(5f);
			MSG("中戦車を撃破しました！このまま前進して街を制圧しましょう", 6, 1);
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 103))
		{
			Dc[3] = Dc[3] + 1;
			// Needs two reports of code 103 before the next stage runs.
			if (Dc[3] > 1)
			{
				UnityEngine.Debug.Log("inf all dead");
				yield return new UnityEngine.WaitForSeconds(5f);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[4].GetComponent("unitSpamBox"), "Spam", new object[]{4, 4, 1, 1, 3, "BLUE", - 1, - 1, 3}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(5f);
				FCamera("敵の対戦車砲を鹵獲しました。戦車を攻撃するのに役立ちます", UL[3], 4, UL[3], 4, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(15f);
				MSG("偵察によると敵は街の奪還のため北部からの攻撃を企図しています", 8, 1);
				ArrowOn(new UnityEngine.Vector3(489f, 0f, 837f));
				yield return new UnityEngine.WaitForSeconds(8f);
				MSG("対戦車砲と歩兵を配置して迎撃の準備をしましょう。", 7, 1);
				ArrowOff();
				ArrowOn(new UnityEngine.Vector3(501f, 0f, 530f));
				yield return new UnityEngine.WaitForSeconds(7f);
				MSG("軽戦車隊も呼び寄せて防備を固めてください", 5, 1);
				yield return new UnityEngine.WaitForSeconds(40f);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[5].GetComponent("unitSpamBox"), "Spam", new object[]{0, 1, 0.3f, 6, 3, "RED", 104, 1, 4}, typeof(UnityEngine.MonoBehaviour));
				ArrowOff();
				yield return new UnityEngine.WaitForSeconds(10f);
				FCamera("敵が来襲しました！攻撃陣形を整えつつあります！", UL[4], 3, UL[4], 3, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(50f);
				// SR only ever uses index 0 of nordS.
				ForceSpread(0);
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 104))
		{
			Dc[4] = Dc[4] + 1;
			// Needs six reports (Dc[4] reaching 6) before the second wave and artillery stage
			// begin.
			if (Dc[4] > 5)
			{
				UnityEngine.Debug.Log("1st wave all dead");
				yield return new UnityEngine.WaitForSeconds(10f);
				ForceSpread(0);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[5].GetComponent("unitSpamBox"), "Spam", new object[]{0, 1, 0.5f, 5, 3, "RED", 105, 1, 5}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(10f);
				FCamera("一次攻撃はしのぎましたが敵は次の攻撃を準備中です", UL[5], 4, UL[5], 4, null, 0, null, 0, 1);
				// Indices 10 and 11 use the artillery spawner component and its argument-less
				// SpamA method.
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[10].GetComponent("unitSpamBox_Artillery"), "SpamA", new object[]{}, typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[11].GetComponent("unitSpamBox_Artillery"), "SpamA", new object[]{}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(15f);
				// Artlock is released here, matching the artillery instructions that follow.
				UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Artlock", new object[] {false}, typeof(UnityEngine.MonoBehaviour));
				MSG("味方の砲兵隊がこの戦域に布陣を完了したと通信が入りました", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("砲撃支援を要請して展開中の敵を叩きましょう", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("Qキーを押して砲撃モードにします", 5, 1);
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("敵部隊の近くをクリックして砲撃地点を指定してください", 5, 1);
				ArrowOn(new UnityEngine.Vector3(487f, 0f, 832f));
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 105))
		{
			Dc[5] = Dc[5] + 1;
			// The once flag makes this block run only on the second report of 105. The block below
			// runs on the fifth report and every later one.
			if (Dc[5] > 1 && codeDOne[5] != 1)
			{
				UnityEngine.Debug.Log("prepare to advance");
				codeDOne[5] = 1;
				yield return new UnityEngine.WaitForSeconds(15f);
				// Airlock is released here, completing what Start set at the beginning.
				UnityScript.Lang.UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] {false}, typeof(UnityEngine.MonoBehaviour));
				MSG("航空支援が可能になりました", 5, 1);
				ArrowOff();
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("Rキーを押して敵のユニットをクリックすると攻撃できます", 5, 1);
				yield return new UnityEngine.WaitForSeconds(10f);
				ForceSpread(0);
			}
			// Checked after the first block, so its waits run before this check on the same call.
			if (Dc[5] > 4)
			{
				UnityEngine.Debug.Log("2nd wave all dead");
				yield return new UnityEngine.WaitForSeconds(10f);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[]{2, 2, 1, 2, 3, "BLUE", - 1, - 1, 6}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(1f);
				FCamera("味方の中戦車が到着しました！", UL[6], 4, UL[6], 4, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(20f);
				MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", 8, 1);
				yield return new UnityEngine.WaitForSeconds(30f);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[]{0, 0, 1, 5, 4, "RED", - 1, 0.1f, 7}, typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[]{2, 1, 0.6f, 4, 3, "RED", - 1, 1, 8}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(8f);
				FCamera("左翼・右翼から来襲！", UL[7], 4, null, 0, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(4f);
				FCamera("左翼・右翼から来襲！", UL[8], 4, null, 0, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(60f);
				ForceSpread(0);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[5].GetComponent("unitSpamBox"), "Spam", new object[]{2, 1, 0.6f, 6, 3, "RED", - 1, 1, - 1}, typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[]{2, 1, 0.5f, 3, 3, "RED", - 1, 1, - 1}, typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[]{0, 0, 1, 4, 3, "RED", - 1, 1, - 1}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(5f);
				MSG("さらに３方向から来襲です！", 8, 1);
				yield return new UnityEngine.WaitForSeconds(8f);
				MSG("一旦街の南側に退却し街を突破した敵を迎撃しましょう", 10, 1);
				ArrowOn(new UnityEngine.Vector3(495f, 0f, 370f));
				yield return new UnityEngine.WaitForSeconds(15f);
				ArrowOff();
				yield return new UnityEngine.WaitForSeconds(30f);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[8].GetComponent("unitSpamBox"), "Spam", new object[]{3, 3, 1, 2, 4, "BLUE", - 1, - 1, 9}, typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[9].GetComponent("unitSpamBox"), "Spam", new object[]{0, 0, 1, 4, 2, "BLUE", - 1, - 1, - 1}, typeof(UnityEngine.MonoBehaviour));
				yield return new UnityEngine.WaitForSeconds(10f);
				FCamera("南から味方の重戦車が来援しました！", UL[9], 4, null, 0, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(4f);
				FCamera("大火力・長射程・重装甲の陸戦の王者です！", UL[9], 4, UL[9], 4, null, 0, null, 0, 1);
				yield return new UnityEngine.WaitForSeconds(20f);
				MSG("街を奪還しましょう！", 5, 1);
				yield return new UnityEngine.WaitForSeconds(10f);
				// Reactivates the object hidden in Start and invokes LASTTIME on its trigerEnemy
				// component.
				oterObj[0].SetActive(true);
				UnityScript.Lang.UnityRuntimeServices.Invoke(oterObj[0].GetComponent("trigerEnemy"), "LASTTIME", new object[]{}, typeof(UnityEngine.MonoBehaviour));
			}
		}
	}
	
	/// <summary>
	/// sec is forwarded as the display time; SR passes the third argument as 1, and Start sometimes
	/// passes 2.
	/// </summary>
	public virtual void  MSG(string msg, object sec, object tati)
	{
		UnityScript.Lang.UnityRuntimeServices.Invoke(EM, "OnlyMsg", new object[] {msg, sec, tati}, typeof(UnityEngine.MonoBehaviour));
	}
	
	/// <summary>
	/// Ten arguments are forwarded unchanged to Request2; callers pass null and 0 for the target
	/// and time slots they do not use.
	/// </summary>
	public virtual void  FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		UnityScript.Lang.UnityRuntimeServices.Invoke(EM, "Request2", new object[] {msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie}, typeof(UnityEngine.MonoBehaviour));
	}
	
	/// <summary>
	/// Typed form of the inline Spam calls in SR; it throws if spamBoxNum is outside spamBox.
	/// </summary>
	public virtual void  UnitSpam(int spamBoxNum, int spamUnit1, int spamUnit2, float ratio, int Num, float sec, string TAG, int CODE, float MADPROB, int cameraCode)
	{
		UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox[spamBoxNum].GetComponent("unitSpamBox"), "Spam", new object[]{spamUnit1, spamUnit2, ratio, Num, sec, TAG, CODE, MADPROB, cameraCode}, typeof(UnityEngine.MonoBehaviour));
	}
	
	public virtual void  Register(object code, object unit)
	{
		// Unboxes the key to an int and coerces the unit to a GameObject; a key outside UL's 20
		// slots throws.
		UL[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(code)] = (UnityEngine.GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(unit, typeof(UnityEngine.GameObject));
	}
	
	public virtual UnityEngine.GameObject FF(string NN)
	{
		// Returns the first object found by name, or null when none exists.
		return UnityEngine.GameObject.Find(NN) != null ? UnityEngine.GameObject.Find(NN) : null;
	}
	
	public virtual void  ForceSpread(object i)
	{
		UnityScript.Lang.UnityRuntimeServices.Invoke(nordS[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[]{}, typeof(UnityEngine.MonoBehaviour));
	}
	
	public virtual void  ArrowOn(UnityEngine.Vector3 pos)
	{
		oterObj[1].SetActive(true);
		// pos is a copy of the caller's struct, so forcing the height to 300 does not change the
		// caller's value; SR passes y as 0.
		pos.y = 300;
		oterObj[1].transform.position = pos;
	}
	
	public virtual void  ArrowOff()
	{
		// Only hides the marker; its last position stays until the next ArrowOn.
		oterObj[1].SetActive(false);
	}
	
	public virtual void  Main(){}
}
