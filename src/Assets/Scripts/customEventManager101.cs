/*
 * Runs a scripted attack tutorial. Start plays an opening run of timed messages. SR is a coroutine
 * keyed by an integer event code that plays the next scripted step: it spawns units through
 * unitSpamBox components, moves an arrow marker, and sends messages or camera focus requests to an
 * EventManager component on the same object. Every call into another script is made by name
 * through UnityRuntimeServices.Invoke, so the fields holding those scripts are typed object.
 * Counters in Dc and flags in codeDOne make a step wait for repeated arrivals of a code or run
 * only once, and units stored by Register in UL serve as camera targets.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class customEventManager101 : MonoBehaviour
{
	/// <summary>
	/// Spawner objects, each expected to carry a unitSpamBox component whose Spam method SR calls
	/// with a fixed nine-value argument list.
	/// </summary>
	public GameObject[] spamBox = new GameObject[10];

	/// <summary>
	/// Objects carrying a nordSpread component, picked by index in ForceSpread.
	/// </summary>
	public GameObject[] nordS = new GameObject[10];

	/// <summary>
	/// Entry 0 is the arrow marker shown and hidden by ArrowOn and ArrowOff. Entry 1 is activated
	/// in the code 103 step and sent a destination through its movementManager component.
	/// </summary>
	public GameObject[] oterObj = new GameObject[10];

	/// <summary>
	/// EventManager component of this object, set in Start; MSG and FCamera depend on Start having
	/// run first.
	/// </summary>
	private object EM;

	private object PLCamera;

	private object CameraRaySC;

	private object PL;

	private object SymbolSC;

	/// <summary>
	/// Arrival counters: Dc[2], Dc[3] and Dc[5] count calls of SR with codes 102, 103 and 405.
	/// </summary>
	private int[] Dc = new int[50];

	/// <summary>
	/// Once-only flags; a slot set to 1 marks its step as done, used for codes 303 and 405.
	/// </summary>
	private int[] codeDOne = new int[20];

	/// <summary>
	/// Units stored by Register under their code, read back as FCamera targets.
	/// </summary>
	private GameObject[] UL = new GameObject[20];

	/// <summary>
	/// Whole-second time at which the camera lock in Update began; 0 means no lock.
	/// </summary>
	private int CT;

	private string UnitScript = "movementManager";

	private float phase;

	/// <summary>
	/// Requires a scene object named PL with a child named Camera that carries a CameraRay
	/// component. Every wait matches the seconds given to the call before it (8 after the POP
	/// text), so the arrow appears about 42 seconds after Start begins.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		EM = transform.GetComponent("EventManager");
		PLCamera = GameObject.Find("PL").transform.Find("Camera");
		CameraRaySC = UnityRuntimeServices.Invoke(PLCamera, "GetComponent", new object[1] { "CameraRay" }, typeof(MonoBehaviour));
		PL = GameObject.Find("PL");
		// Locks the cursor for 0.1 seconds, then releases it.
		Screen.lockCursor = true;
		yield return new WaitForSeconds(0.1f);
		Screen.lockCursor = false;
		// Within this class only Airlock is set back to false, in the code 405 step.
		UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[1] { true }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(CameraRaySC, "Artlock", new object[1] { true }, typeof(MonoBehaviour));
		MSG("このチュートリアルでは攻撃を学びます", 5, 1);
		yield return new WaitForSeconds(5f);
		MSG("緑色のアイコンが味方、オレンジ色が敵のユニットです", 7, 1);
		yield return new WaitForSeconds(7f);
		MSG("アイコンの下にはHPのバーが表示されています", 6, 1);
		yield return new WaitForSeconds(6f);
		MSG("ユニットの上にマウスをかざすと射程が確認できます", 7, 1);
		yield return new WaitForSeconds(7f);
		UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[2] { "カーソルを画面の端に動かすと移動できます", 0 }, typeof(MonoBehaviour));
		yield return new WaitForSeconds(8f);
		MSG("２両の中戦車が指揮下にあります", 4, 1);
		yield return new WaitForSeconds(4f);
		MSG("中戦車は軽戦車の数倍の戦闘力があります", 5, 1);
		yield return new WaitForSeconds(5f);
		MSG("敵の軽戦車が射程に収まるように中戦車を移動させましょう", 7, 1);
		ArrowOn(new Vector3(424f, 0f, 175f));
		yield return new WaitForSeconds(7f);
	}

	public virtual void Update()
	{
		// While a lock is active, the player and camera are forced to a fixed spot and view every
		// frame. Because CT is Time.time truncated, a lock set at 57.8 ends when Time.time reaches
		// 58, after only 0.2 seconds. A lock set before the first second leaves CT at 0 and never
		// starts.
		if (CT != 0)
		{
			if (Time.time < CT + 1)
			{
				Transform plTransform = ((GameObject)PL).transform;
				plTransform.position = new Vector3(294f, 180f, 182f);
				plTransform.LookAt(new Vector3(317f, plTransform.position.y, 382f));
				((Transform)PLCamera).LookAt(new Vector3(317f, 20f, 382f));
			}
			else
			{
				CT = 0;
			}
		}
		if (Input.GetKeyUp(KeyCode.Return))
		{
			GoPhase();
		}
	}

	/// <summary>
	/// Must be run as a coroutine for its waits to pause. Each code selects one branch, and codes
	/// not listed do nothing.
	/// </summary>
	public virtual System.Collections.IEnumerator SR(object code, GameObject OBJ)
	{
		// code arrives as object, so it is compared with RuntimeServices.EqualityOperator; a boxed
		// int equal to the literal matches.
		if (RuntimeServices.EqualityOperator(code, 1))
		{
		}
		else if (RuntimeServices.EqualityOperator(code, 100))
		{
			yield return new WaitForSeconds(4f);
			ArrowOff();
			MSG("敵をクリックして攻撃指示を出すこともできます", 4, 1);
			yield return new WaitForSeconds(4f);
			MSG("ユニットは指定された目標を優先して攻撃します", 4, 1);
			yield return new WaitForSeconds(4f);
			MSG("中戦車を選択し、街の東側の軽戦車（ユニットかアイコン）をクリックして攻撃しましょう", 7, 1);
			ArrowOn(new Vector3(483f, 0f, 350f));
			yield return new WaitForSeconds(7f);
		}
		else if (RuntimeServices.EqualityOperator(code, 101))
		{
			ArrowOff();
			yield return new WaitForSeconds(3f);
			MSG("ユニットは攻撃を受けるとHPとともに「統制値（冷静さ）」も低下します", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("統制値が低下すると攻撃間隔が長くなります", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("統制値が６割を切るとオレンジの！が表示されます", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("さらに低下し２割を切ると赤色の！になります", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("赤色の！になるとユニットはパニックを起こし逃げ出します", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("統制値は戦闘中低下し続け、非戦闘状態で回復していきます", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("ダメージのあるユニットは統制値が低下しやすくなります", 6, 1);
			yield return new WaitForSeconds(8f);
			// Starts the camera lock handled in Update.
			CT = (int)Time.time;
			MSG("西の森に敵の歩兵が２隊ひそんでいます", 6, 1);
			yield return new WaitForSeconds(6f);
			MSG("ユニットは森と街の中に進入すると木のマークが表示されます", 8, 1);
			yield return new WaitForSeconds(8f);
			MSG("歩兵は戦車と違い森と街の中で戦闘が可能です", 6, 1);
			// The FCamera call after the next wait reads UL[1], so a unit must be registered under
			// 1 by then or a null target is sent.
			UnityRuntimeServices.Invoke(spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 0, 1, 4, 3, "BLUE", -1, -1, 1 }, typeof(MonoBehaviour));
			yield return new WaitForSeconds(6f);
			FCamera("味方の歩兵が到着したので敵歩兵を排除しましょう", UL[1], 4, UL[1], 3, null, 0, null, 0, 1);
		}
		else if (RuntimeServices.EqualityOperator(code, 102))
		{
			// Acts on the second and every later 102 arrival; the first arrival only counts.
			Dc[2]++;
			if (Dc[2] > 1)
			{
				yield return new WaitForSeconds(5f);
				MSG("敵の戦車隊が北より迫っています", 5, 1);
				yield return new WaitForSeconds(5f);
				MSG("歩兵の射程が道をカバーするように森の北側の端に移動しましょう", 8, 1);
				ArrowOn(new Vector3(310f, 0f, 424f));
				yield return new WaitForSeconds(8f);
				MSG("森から出ないよう注意しつつ道を通る戦車を待ち伏せ攻撃します", 8, 1);
				yield return new WaitForSeconds(20f);
				UnityRuntimeServices.Invoke(spamBox[2].GetComponent("unitSpamBox"), "Spam", new object[9] { 1, 1, 1, 3, 4, "RED", 103, -1, 2 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(8f);
				FCamera("全車警戒！敵がいるはずよ！", UL[2], 5, UL[2], 5, null, 0, null, 0, 7);
			}
		}
		else if (RuntimeServices.EqualityOperator(code, 103))
		{
			// Acts on the third and every later 103 arrival.
			Dc[3]++;
			if (Dc[3] > 2)
			{
				ArrowOff();
				yield return new WaitForSeconds(5f);
				MSG("戦車隊が全滅！？このままではすまないわよ！", 5, 7);
				yield return new WaitForSeconds(5f);
				MSG("歩兵は森・街の中にいる敵を外側から攻撃できます", 7, 1);
				yield return new WaitForSeconds(7f);
				MSG("森・街の中にいるユニットは防御ボーナスを得ます", 6, 1);
				UnityRuntimeServices.Invoke(spamBox[3].GetComponent("unitSpamBox"), "Spam", new object[9] { 4, 4, 1, 1, 3, "BLUE", -1, -1, 3 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(8f);
				FCamera("対戦車砲を鹵獲しました", UL[3], 6, null, 0, null, 0, null, 0, 1);
				yield return new WaitForSeconds(6f);
				FCamera("中戦車より射程が長く戦車攻撃に向いています", UL[3], 6, null, 0, null, 0, null, 0, 1);
				yield return new WaitForSeconds(11f);
				MSG("敵はまだ諦めていません", 4, 1);
				yield return new WaitForSeconds(4f);
				MSG("中戦車と対戦車砲をこの地点に配置して迎撃態勢をとりましょう", 6, 1);
				ArrowOn(new Vector3(405f, 0f, 430f));
				yield return new WaitForSeconds(30f);
				ArrowOff();
				UnityRuntimeServices.Invoke(spamBox[2].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 0, 1, 2, 4, "RED", -1, 0, -1 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(30f);
				UnityRuntimeServices.Invoke(spamBox[4].GetComponent("unitSpamBox"), "Spam", new object[9] { 1, 1, 0.8f, 2, 3, "RED", -1, -1, 4 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(12f);
				oterObj[1].SetActive(true);
				yield return typeof(WaitForFixedUpdate);
				// SetPoint gets the same point twice plus two false flags, one frame after the
				// object was activated.
				UnityRuntimeServices.Invoke(oterObj[1].GetComponent(UnitScript), "SetPoint", new object[4]
				{
					new Vector3(278f, 0f, 628f),
					new Vector3(278f, 0f, 628f),
					false,
					false
				}, typeof(MonoBehaviour));
				yield return new WaitForSeconds(4f);
				FCamera("突撃！街を奪還するのよ！！", UL[4], 4, UL[4], 4, null, 0, null, 0, 7);
			}
		}
		else if (RuntimeServices.EqualityOperator(code, 104))
		{
			yield return new WaitForSeconds(3f);
			MSG("ひゃー", 5, 7);
			yield return new WaitForSeconds(10f);
			MSG("指揮車を破壊しました。これで攻撃のチュートリアルはおしまいです", 8, 1);
		}
		else if (RuntimeServices.EqualityOperator(code, 303))
		{
			// The flag is set before the first wait, so this closing sequence plays once even if
			// 303 arrives again while it is running.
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
		else if (RuntimeServices.EqualityOperator(code, 405))
		{
			// The first block needs at least two 405 arrivals and runs once, because codeDOne[5]
			// is set before any wait. The second block runs on the fifth and every later arrival.
			Dc[5]++;
			if (Dc[5] > 1 && codeDOne[5] != 1)
			{
				Debug.Log("prepare to advance");
				codeDOne[5] = 1;
				yield return new WaitForSeconds(15f);
				// Re-enables the Airlock feature disabled in Start.
				UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[1] { false }, typeof(MonoBehaviour));
				MSG("航空支援が可能になりました", 5, 1);
				ArrowOff();
				yield return new WaitForSeconds(5f);
				MSG("Rキーを押して敵のユニットをクリックすると攻撃できます", 5, 1);
				yield return new WaitForSeconds(10f);
				ForceSpread(0);
			}
			if (Dc[5] > 4)
			{
				Debug.Log("2nd wave all dead");
				yield return new WaitForSeconds(10f);
				UnityRuntimeServices.Invoke(spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 2, 1, 2, 3, "BLUE", -1, -1, 6 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(1f);
				FCamera("味方の中戦車が到着しました！", UL[6], 4, UL[6], 4, null, 0, null, 0, 1);
				yield return new WaitForSeconds(20f);
				MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", 8, 1);
				yield return new WaitForSeconds(30f);
				UnityRuntimeServices.Invoke(spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 0, 1, 5, 4, "RED", -1, 0.1f, 7 }, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 1, 0.6f, 4, 3, "RED", -1, 1, 8 }, typeof(MonoBehaviour));
				yield return new WaitForSeconds(8f);
				FCamera("左翼・右翼から来襲！", UL[7], 4, null, 0, null, 0, null, 0, 1);
				yield return new WaitForSeconds(4f);
				FCamera("左翼・右翼から来襲！", UL[8], 4, null, 0, null, 0, null, 0, 1);
			}
		}
	}

	/// <summary>
	/// Forwards to EventManager.OnlyMsg; sec and tati pass through untouched.
	/// </summary>
	public virtual void MSG(string msg, object sec, object tati)
	{
		UnityRuntimeServices.Invoke(EM, "OnlyMsg", new object[3] { msg, sec, tati }, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Forwards a message and up to four target and seconds pairs to EventManager.Request2. Callers
	/// in this class send unused pairs as null and 0.
	/// </summary>
	public virtual void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		UnityRuntimeServices.Invoke(EM, "Request2", new object[10] { msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie }, typeof(MonoBehaviour));
	}

	/// <summary>
	/// code must unbox to an int from 0 to 19 to fit UL; a later Register with the same code
	/// replaces the earlier unit.
	/// </summary>
	public virtual void Register(object code, object unit)
	{
		UL[RuntimeServices.UnboxInt32(code)] = (GameObject)RuntimeServices.Coerce(unit, typeof(GameObject));
	}

	/// <summary>
	/// i must unbox to an int indexing nordS; calls ForceGO on that object's nordSpread component.
	/// </summary>
	public virtual void ForceSpread(object i)
	{
		UnityRuntimeServices.Invoke(nordS[RuntimeServices.UnboxInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[0], typeof(MonoBehaviour));
	}

	/// <summary>
	/// Only x and z are kept and y is forced to 300, so ArrowOn(424, 0, 175) places the marker at
	/// (424, 300, 175). pos is a struct copy, so the caller's vector is unchanged.
	/// </summary>
	public virtual void ArrowOn(Vector3 pos)
	{
		oterObj[0].SetActive(true);
		pos.y = 300f;
		oterObj[0].transform.position = pos;
	}

	public virtual void ArrowOff()
	{
		oterObj[0].SetActive(false);
	}

	/// <summary>
	/// Moves phase from 2 to 2.5; any other value is left unchanged.
	/// </summary>
	public virtual void GoPhase()
	{
		if (phase == 2f)
		{
			phase = 2.5f;
			Debug.Log("oui!");
		}
	}

	public virtual void Main()
	{
	}
}
