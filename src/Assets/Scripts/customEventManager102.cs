/*
 * Runs a scripted mission sequence. Start locks two camera-ray features, sends two units toward
 * waypoints and queues two camera-focus messages. Other scripts then call SR with integer codes,
 * and each code plays a timed chain of messages, camera requests, object activations, unit spawns
 * or the mission end. Every call into other components goes through the Boo and UnityScript
 * runtime by method name, using EM, CameraRaySC and the inspector-filled arrays. CT, Dc and
 * codeDOne are shared between SR and Update: CT briefly pins the player, and the other two make
 * sequences wait for repeats or run once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class customEventManager102 : MonoBehaviour
{
	/// <summary>
	/// Held as object, so every call on it is resolved by name at runtime, and a misspelled method
	/// name fails only when that line executes.
	/// </summary>
	private object EM;
	private object PLCamera;
	private object PL;
	public GameObject[] spamBox = new GameObject[10];
	public GameObject[] nordS = new GameObject[10];
	public GameObject[] oterObj = new GameObject[10];
	/// <summary>
	/// Per-code counters: index 1 counts code 100 and index 5 counts code 405.
	/// </summary>
	private int[] Dc = new int[50];
	/// <summary>
	/// Run-once flags set inside SR: index 0 for code 101, 5 for 105, 6 for the first part of 405,
	/// and 16 for 303.
	/// </summary>
	private int[] codeDOne = new int[20];
	private GameObject[] UL = new GameObject[20];
	/// <summary>
	/// Whole-second timestamp taken from Time.time; while it is non-zero, Update pins the player
	/// transform.
	/// </summary>
	private int CT;
	private object CameraRaySC;
	private object SymbolSC;
	private string UnitScript = "movementManager";
	private float phase;
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so the waits below spread this setup over
	/// about 12 seconds.
	/// </summary>
	public virtual IEnumerator Start()
	{
		EM = transform.GetComponent("EventManager");
		PLCamera = GameObject.Find("PL").transform.Find("Camera");
		CameraRaySC = UnityRuntimeServices.Invoke(PLCamera, "GetComponent", new object[] { "CameraRay" }, typeof(MonoBehaviour));
		PL = GameObject.Find("PL");
		ArrowOff();
		yield return new WaitForSeconds(0.1f);
		// Both locks start on; SR codes 101 and 405 later release Airlock by passing false.
		UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] { true }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(CameraRaySC, "Artlock", new object[] { true }, typeof(MonoBehaviour));
		// Both units share the same second point, (356,0,160), and start from different x
		// positions.
		UnityRuntimeServices.Invoke(oterObj[2].GetComponent(UnitScript), "SetPoint", new object[] { new Vector3(396, 0, 160), new Vector3(356, 0, 160), false, false }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(oterObj[1].GetComponent(UnitScript), "SetPoint", new object[] { new Vector3(376, 0, 160), new Vector3(356, 0, 160), false, false }, typeof(MonoBehaviour));
		yield return new WaitForSeconds(4f);
		FCamera("戦車隊攻撃開始！", oterObj[2], 3, oterObj[2], 3, null, 0, null, 0, 6);
		yield return new WaitForSeconds(8f);
		FCamera("反撃…", oterObj[4], 3, oterObj[4], 3, null, 0, null, 0, 2);
	}
	
	public virtual void Update()
	{
		if (CT != 0)
		{
			// CT is Time.time truncated, so the pin lasts under one second. For example, code 100
			// at 12.7 s stores 12, and the release comes at 13.0 s, after 0.3 s. A call before 1 s
			// stores 0, so no pin happens at all.
			if (!(Time.time >= (CT + 1)))
			{
				Vector3 position = new Vector3(413f, 80f, 13f);
				object plTransform = UnityRuntimeServices.GetProperty(PL, "transform");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(plTransform, "position", position);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {new UnityRuntimeServices.MemberValueTypeChange(PL, "transform", plTransform)});
				// The look target uses the player's own height, so the player turns only
				// horizontally toward z=50. The camera then aims at a ground point.
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(PL, "transform"), "LookAt", new object[] { new Vector3(413f, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(PL, "transform"), "position"), "y")), 50f) }, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(PLCamera, "transform"), "LookAt", new object[] { new Vector3(413f, 0f, 62f) }, typeof(MonoBehaviour));
			}
			else
			{
				// Clearing CT stops the pin until SR sets it again.
				CT = 0;
			}
		}
		// A released Return key advances the phase through GoPhase.
		if (Input.GetKeyUp(KeyCode.Return))
		{
			GoPhase();
		}
	}
	
	/// <summary>
	/// Dispatches on the boxed code with runtime equality. A code with no matching branch ends the
	/// coroutine without doing anything.
	/// </summary>
	public virtual IEnumerator SR(object code, GameObject OBJ)
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 1))
		{
			ArrowOff();
			MSG("ゾーンの占領には30秒かかります", 5, 1);
			yield return new WaitForSeconds(5f);
			MSG("占領されたゾーン以外の場所にいるユニットはHP・統制値が回復しません", 8, 1);
			yield return new WaitForSeconds(8f);
			MSG("統制値が１０割の場合でも、あわい黄色の！！マークが表示されます", 8, 1);
			yield return new WaitForSeconds(8f);
			MSG("統制値が低い場合はオレンジまたは赤の！！マークです（通常は！）", 8, 1);
			yield return new WaitForSeconds(12f);
			MSG("ゾーンを占領すると色が中隊の色になります", 5, 1);
			yield return new WaitForSeconds(5f);
			MSG("ゾーン名「ローダ」の下の数字はポイント、＋回復量となっています", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("ポイントは右上のスコアに加算されていきます", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("+回復量が大きいほどHP・統制値の回復は早まります", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("ゾーン内に指揮車がいる限り占領状態は維持されます", 6, 1);
			yield return new WaitForSeconds(10f);
			MSG("敵の占領している「ケーニヒシュタール」はポイントが高いですが", 6, 1);
			yield return new WaitForSeconds(6f);
			FCamera("あなどれない戦力で守備されています", oterObj[8], 3, oterObj[8], 3, null, 0, null, 0, 1);
			yield return new WaitForSeconds(8f);
			oterObj[6].SetActive(true);
			oterObj[7].SetActive(true);
			MSG("十分なスコアが溜まったので支援が要請できるようになりました", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("砲兵はエリア砲撃ができます", 5, 1);
			yield return new WaitForSeconds(5f);
			MSG("左上の砲撃ボタンかQキーを押して砲撃モードにしましょう", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("敵の集結している地点をクリックして砲撃指示をしてください", 7, 1);
			// Shows the arrow above the point where the player is asked to click.
			ArrowOn(new Vector3(377f, 0f, 631f));
			yield return new WaitForSeconds(7f);
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 100))
		{
			// The sequence runs only from the second code-100 call onward. No flag guards it, so
			// every later call replays it.
			Dc[1] = Dc[1] + 1;
			if (Dc[1] > 1)
			{
				yield return new WaitForSeconds(3f);
				MSG("クラウディア隊（青）の反撃により同盟軍オーウェル隊（オレンジ）の攻撃は失敗しました", 6, 1);
				yield return new WaitForSeconds(6f);
				MSG("しかしクラウディア隊は回復が必要です", 5, 1);
				yield return new WaitForSeconds(5f);
				MSG("指揮車（CV）でゾーンを占領しましょう", 5, 1);
				yield return new WaitForSeconds(5f);
				oterObj[5].SetActive(true);
				// Starts the short player pin in Update.
				CT = (int)Time.time;
				ArrowOn(new Vector3(355f, 0f, 132f));
				MSG("クラウディアちゃんの指揮車を“ローダ”ゾーン内に移動させて下さい", 6, 1);
				yield return new WaitForSeconds(6f);
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 101))
		{
			// The flag is set before the first yield, so a repeat of code 101 during the 12 s wait
			// is ignored.
			if (codeDOne[0] != 1)
			{
				ArrowOff();
				codeDOne[0] = 1;
				yield return new WaitForSeconds(12f);
				UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] { false }, typeof(MonoBehaviour));
				MSG("航空支援も要請できます", 5, 1);
				yield return new WaitForSeconds(5f);
				MSG("左上の航空機ボタンかRキーを押して攻撃目標のユニットをクリックして下さい", 8, 1);
				yield return new WaitForSeconds(30f);
				MSG("次の支援要請に必要なポイントは左上に表示され繰り返し要請できます", 7, 1);
				yield return new WaitForSeconds(7f);
				oterObj[9].SetActive(true);
				// Yielding an object Unity does not recognise resumes the coroutine next frame.
				// This gives the just-activated unit one frame before SetPoint reaches it.
				yield return typeof(WaitForFixedUpdate);
				UnityRuntimeServices.Invoke(oterObj[9].GetComponent(UnitScript), "SetPoint", new object[] { new Vector3(405f, 0f, 74f), new Vector3(405f, 0f, 74f), false, false }, typeof(MonoBehaviour));
				CT = (int)Time.time;
				FCamera("重戦車が到着しました。最大の射程・攻撃力・装甲を誇ります", oterObj[9], 4, oterObj[9], 4, null, 0, null, 0, 1);
				yield return new WaitForSeconds(8.1f);
				MSG("この重戦車は独立中隊（緑）所属なのでゾーンを必要としません", 6, 1);
				yield return new WaitForSeconds(6f);
				MSG("総攻撃を開始しましょう！", 4, 1);
				yield return new WaitForSeconds(4f);
				MSG("敵の指揮車を破壊しクラウディアちゃんの指揮車でケーニヒシュタールを占領してください！", 9, 1);
				yield return new WaitForSeconds(9f);
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 105))
		{
			if (codeDOne[5] != 1)
			{
				codeDOne[5] = 1;
				yield return new WaitForSeconds(3f);
				MSG("勝利です", 5, 1);
				yield return new WaitForSeconds(5f);
				oterObj[10].SetActive(true);
				UnityRuntimeServices.Invoke(oterObj[10].GetComponent("Bf_end"), "END", new object[] { false }, typeof(MonoBehaviour));
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 110))
		{
			// Unlike code 105, this ends the mission immediately with true and uses no run-once
			// flag.
			oterObj[10].SetActive(true);
			UnityRuntimeServices.Invoke(oterObj[10].GetComponent("Bf_end"), "END", new object[] { true }, typeof(MonoBehaviour));
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 150))
		{
			// Code 150 is accepted but does nothing.
			yield break;
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 120))
		{
			MSG("敵の指揮車を破壊しゾーンを中立化しました。占領しましょう！", 9, 1);
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 303))
		{
			if (codeDOne[16] != 1)
			{
				codeDOne[16] = 1;
				MSG("街を制圧しました！", 4, 1);
				yield return new WaitForSeconds(4f);
				MSG("これでプレビュー版のミッションは完了です", 5, 1);
				yield return new WaitForSeconds(5f);
				MSG("いかがでしたか？感想をぜひコメント欄に残してください", 5, 1);
				yield return new WaitForSeconds(5f);
				MSG("ベータ版はいくつかのミッションを追加する予定です", 5, 1);
				yield return new WaitForSeconds(5f);
				MSG("ベータ版は11月1日公開予定です。ブログをチェックして下さい！", 5, 1);
				yield return new WaitForSeconds(5f);
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(code, 405))
		{
			Dc[5] = Dc[5] + 1;
			// The first block runs once, on the second 405 call. It is guarded by codeDOne[6] and
			// is independent of the fifth-call block below.
			if (Dc[5] > 1 && codeDOne[6] != 1)
			{
				UnityEngine.Debug.Log("prepare to advance");
				codeDOne[6] = 1;
				yield return new WaitForSeconds(15f);
				UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[] { false }, typeof(MonoBehaviour));
				MSG("航空支援が可能になりました", 5, 1);
				ArrowOff();
				yield return new WaitForSeconds(5f);
				MSG("Rキーを押して敵のユニットをクリックすると攻撃できます", 5, 1);
				yield return new WaitForSeconds(10f);
				ForceSpread(0);
			}
			// Equality, not ">=", so this wave runs exactly once, on the fifth 405 call.
			if (Dc[5] == 5)
			{
				UnityEngine.Debug.Log("2nd wave all dead");
				yield return new WaitForSeconds(10f);
				UnityRuntimeServices.Invoke(spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 2, 1, 2, 3, "BLUE", -1, -1, 6 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(1f);
				// UL[6] must have been filled through Register by this point; otherwise the camera
				// request receives a null target.
				FCamera("味方の中戦車が到着しました！", UL[6], 4, UL[6], 4, null, 0, null, 0, 1);
				yield return new WaitForSeconds(20f);
				MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", 8, 1);
				yield return new WaitForSeconds(30f);
				UnityRuntimeServices.Invoke(spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 5, 4, "RED", -1, 0.1f, 7 }, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 1, 0.6f, 4, 3, "RED", -1, 1, 8 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(8f);
				// Only the first target and time slot is used; the unused slots are passed as null
				// and 0.
				FCamera("左翼・右翼から来襲！", UL[7], 4, null, 0, null, 0, null, 0, 1);
				yield return new WaitForSeconds(4f);
				FCamera("左翼・右翼から来襲！", UL[8], 4, null, 0, null, 0, null, 0, 1);
			}
		}
	}
	
	/// <summary>
	/// Forwards the text, duration and last argument unchanged to the component's OnlyMsg.
	/// </summary>
	public virtual void MSG(string msg, object sec, object tati)
	{
		UnityRuntimeServices.Invoke(EM, "OnlyMsg", new object[] { msg, sec, tati }, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// Packs the message, four target-and-seconds pairs and a final value into one Request2 call,
	/// in this fixed order.
	/// </summary>
	public virtual void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		UnityRuntimeServices.Invoke(EM, "Request2", new object[] { msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie }, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// The code becomes an index into UL, which has 20 slots, so codes outside 0–19 throw. The unit
	/// is coerced to GameObject.
	/// </summary>
	public virtual void Register(object code, object unit)
	{
		UL[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(code)] = (GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(unit, typeof(GameObject));
	}
	
	/// <summary>
	/// The index selects a nordS entry, whose nordSpread component then receives ForceGO.
	/// </summary>
	public virtual void ForceSpread(object i)
	{
		UnityRuntimeServices.Invoke(nordS[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[0], typeof(MonoBehaviour));
	}
	
	public virtual void ArrowOn(Vector3 pos)
	{
		oterObj[0].SetActive(true);
		// pos is a Vector3 copy, so raising y to 300 moves only the arrow and leaves the caller's
		// value unchanged. x and z mark the target.
		pos.y = 300f;
		oterObj[0].transform.position = pos;
	}
	
	public virtual void ArrowOff()
	{
		oterObj[0].SetActive(false);
	}
	
	/// <summary>
	/// Moves phase from exactly 2 to 2.5; any other value leaves it unchanged.
	/// </summary>
	public virtual void GoPhase()
	{
		if (phase == 2f)
		{
			phase = 2.5f;
			UnityEngine.Debug.Log("oui!");
		}
	}
	
	/// <summary>
	/// Logs "nanido:" joined to n through the runtime's dynamic addition operator.
	/// </summary>
	public virtual void Nanido(object n)
	{
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "nanido:", n));
	}
	
	public virtual void Main()
	{
	}
}
