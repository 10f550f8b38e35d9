/*
 * Runs a scripted tutorial on one map, mostly by showing timed messages and moving a guide arrow.
 * Unity starts the Start coroutine, which plays a fixed run of intro messages and then sets phase
 * 2. After that, Enter runs GoPhase once, and outside callers drive later steps by passing numeric
 * codes to SR. Messages and camera-focus requests are forwarded by name to an EventManager
 * component on the same object. Fields shared between calls: phase gates Enter, CT opens a short
 * window in which Update pins the player rig, UL holds units filled only by Register, and Dc and
 * codeDOne count repeated codes and hold run-once flags.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class customEventManager100 : MonoBehaviour
{
	/// <summary>
	/// Objects carrying a "unitSpamBox" component whose Spam method SR calls to bring in units; the
	/// index used depends on the SR code.
	/// </summary>
	public GameObject[] spamBox = new GameObject[10];
	/// <summary>
	/// Objects carrying a "nordSpread" component; ForceSpread picks one by index and calls its
	/// ForceGO.
	/// </summary>
	public GameObject[] nordS = new GameObject[10];
	/// <summary>
	/// Slot 0 is the guide arrow shown by ArrowOn and hidden by ArrowOff; slots 1 and 2 are units
	/// that SR code 5 activates and sends to a point.
	/// </summary>
	public GameObject[] oterObj = new GameObject[10];
	/// <summary>
	/// Counters of calls per code; only Dc[5] is used, counting calls of code 405.
	/// </summary>
	private int[] Dc = new int[50];
	/// <summary>
	/// Run-once flags set to 1 when a step has started: slot 16 guards code 303, slot 5 guards the
	/// first branch of code 405.
	/// </summary>
	private int[] codeDOne = new int[20];
	/// <summary>
	/// Units stored by Register under an index the caller chooses, later passed to FCamera as focus
	/// targets.
	/// </summary>
	private GameObject[] UL = new GameObject[20];
	/// <summary>
	/// EventManager component that receives every MSG and FCamera call; it is held as object and
	/// called by method name at runtime.
	/// </summary>
	private object EM;
	private object PLCamera;
	private object PL;
	/// <summary>
	/// Whole-second time stamp set by GoPhase; zero means Update does not pin the player rig.
	/// </summary>
	private int CT;
	private object CameraRaySC;
	private object SymbolSC;
	private string UnitScript = "movementManager";
	/// <summary>
	/// 1 while the intro plays, 2 once Enter may advance, 2.5 while GoPhase runs, 3 after it; Enter
	/// has an effect only at 2.
	/// </summary>
	private float phase;

	public virtual IEnumerator Start()
	{
		// These lookups need a scene object named PL with a child named Camera that holds a
		// CameraRay component; all later calls go through the cached references.
		this.EM = this.transform.GetComponent("EventManager");
		this.PLCamera = GameObject.Find("PL").transform.Find("Camera");
		this.CameraRaySC = UnityRuntimeServices.Invoke(this.PLCamera, "GetComponent", new object[1]{"CameraRay"}, typeof(MonoBehaviour));
		this.PL = GameObject.Find("PL");
		Screen.lockCursor = true;
		yield return new WaitForSeconds(0.1f);
		Screen.lockCursor = false;
		// Airlock and Artlock both get true before the tutorial starts; the second call of SR code
		// 405 later calls Airlock with false.
		UnityRuntimeServices.Invoke(this.CameraRaySC, "Airlock", new object[1]{(object) true}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(this.CameraRaySC, "Artlock", new object[1]{(object) true}, typeof(MonoBehaviour));
		yield return new WaitForSeconds(3f);
		this.phase = 1f;
		// Each message's display seconds match the wait that follows it, so messages appear back
		// to back.
		this.MSG("Bwarsにようこそ。私は帝国軍のエマ少尉です", (object) 6, (object) 1);
		yield return new WaitForSeconds(6f);
		this.MSG("Bwarsはマップの上でユニット（駒）を動かして戦うシュミレーションゲームです", (object) 6, (object) 1);
		yield return new WaitForSeconds(6f);
		this.MSG("このチュートリアルでは視点の操作とユニットの動かし方を学びます", (object) 6, (object) 1);
		yield return new WaitForSeconds(6f);
		this.MSG("まずは視点を操作しましょう", (object) 4, (object) 1);
		yield return new WaitForSeconds(4f);
		this.MSG("WASDキーで移動します", (object) 7, (object) 1);
		yield return new WaitForSeconds(7f);
		this.MSG("C・Vキーまたはマウススクロールでズームイン／アウトします", (object) 7, (object) 1);
		yield return new WaitForSeconds(7f);
		this.MSG("Lでゲーム開始時の視点に戻ります", (object) 7, (object) 1);
		// POP text set with POPtext_Nolimit stays until POPDelete, and each one here is paired
		// with a later POPDelete.
		UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke((object) GameObject.Find("POP"), "GetComponent", new object[1]{"POP"}, typeof(MonoBehaviour)), "POPtext_Nolimit", new object[2]{"Lでもとの視点に戻る", (object) 0}, typeof(MonoBehaviour));
		yield return new WaitForSeconds(7f);
		UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke((object) GameObject.Find("POP"), "GetComponent", new object[1]{"POP"}, typeof(MonoBehaviour)), "POPDelete", new object[0], typeof(MonoBehaviour));
		this.MSG("水平移動速度は↑↓、垂直移動速度はShift+↑↓で調整できます", (object) 7, (object) 1);
		UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke((object) GameObject.Find("POP"), "GetComponent", new object[1]{"POP"}, typeof(MonoBehaviour)), "POPtext_Nolimit", new object[2]{"水平移動速度は↑↓、垂直移動速度はShift+↑↓で調整", (object) 0}, typeof(MonoBehaviour));
		yield return new WaitForSeconds(10f);
		this.MSG("ハマって動けなくなったらズームアウトしてみてください", (object) 4, (object) 1);
		yield return new WaitForSeconds(4f);
		UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke((object) GameObject.Find("POP"), "GetComponent", new object[1]{"POP"}, typeof(MonoBehaviour)), "POPDelete", new object[0], typeof(MonoBehaviour));
		this.MSG("Hキーを押すとヘルプが表示されます", (object) 5, (object) 1);
		yield return new WaitForSeconds(5f);
		this.MSG("練習したらEnter/Returnキーを押して次に進んで下さい", (object) 10, (object) 1);
		UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke((object) GameObject.Find("POP"), "GetComponent", new object[1]{"POP"}, typeof(MonoBehaviour)), "POPtext_Nolimit", new object[2]{"Hでヘルプ、Enter/Returnキーで次に進む", (object) 0}, typeof(MonoBehaviour));
		// Set before the last 10 s wait, so Enter can start GoPhase while the final hint is still
		// on screen.
		this.phase = 2f;
		yield return new WaitForSeconds(10f);
		UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke((object) GameObject.Find("POP"), "GetComponent", new object[1]{"POP"}, typeof(MonoBehaviour)), "POPDelete", new object[0], typeof(MonoBehaviour));
	}

	public virtual void Update()
	{
		// While CT is set, each frame resets the player rig to a fixed pose until the next whole
		// second. For example, GoPhase at Time.time 42.7 stores CT 42, so pinning lasts while
		// Time.time < 43, about 0.3 s.
		if (this.CT != 0)
		{
			if (Time.time < (float) (this.CT + 1))
			{
				Vector3 position = new Vector3(411f, 70f, 32f);
				object plTransform = UnityRuntimeServices.GetProperty(this.PL, "transform");
				RuntimeServices.SetProperty(plTransform, "position", position);
				// The position was set on a boxed transform, so this writes the change back
				// through PL's transform member.
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]{new UnityRuntimeServices.MemberValueTypeChange(this.PL, "transform", plTransform)});
				// The rig faces a point at its own current height, so it turns only about the
				// vertical axis.
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.PL, "transform"), "LookAt", new object[1]{(object) new Vector3(411f, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.PL, "transform"), "position"), "y")), 50f)}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.PLCamera, "transform"), "LookAt", new object[1]{(object) new Vector3(411f, 20f, 29f)}, typeof(MonoBehaviour));
			}
			else
			{
				// Clearing CT stops the pinning until GoPhase sets it again.
				this.CT = 0;
			}
		}
		// GetKeyUp is true once per release, so each release starts a new GoPhase, which does
		// nothing unless phase is 2.
		if (Input.GetKeyUp(KeyCode.Return))
		{
			this.StartCoroutine_Auto(this.GoPhase());
		}
	}

	/// <summary>
	/// Runs the step for the given code, comparing boxed values by runtime equality so an int
	/// passed as object matches. OBJ is not read, and codes not listed do nothing. Steps 1 to 7
	/// hide the arrow, show messages and mostly end by placing the arrow at the next destination.
	/// </summary>
	public virtual IEnumerator SR(object code, GameObject OBJ)
	{
		if (RuntimeServices.EqualityOperator(code, (object) 1))
		{
			this.ArrowOff();
			yield return new WaitForSeconds(1f);
			this.MSG("目的地につきました。次の場所に移動しましょう", (object) 5, (object) 1);
			yield return new WaitForSeconds(2f);
			this.ArrowOn(new Vector3(440f, 0f, 108f));
			yield return new WaitForSeconds(3f);
			this.MSG("視点を操作して指示を出しやすいアングルにしましょう", (object) 5, (object) 1);
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 2))
		{
			this.ArrowOff();
			// The nine Spam arguments are passed by position. The last one equals the UL index
			// that FCamera reads afterwards: 1 here, and 6, 7 and 8 under code 405.
			UnityRuntimeServices.Invoke((object) this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[9]{(object) 1, (object) 1, (object) 1, (object) 2, (object) 2, "BLUE", (object) (-1), (object) (-1), (object) 1}, typeof(MonoBehaviour));
			yield return new WaitForSeconds(5f);
			// Focuses on the same unit twice for 2 s each; the unused target slots are null with 0
			// s.
			this.FCamera("南から援軍が到着しました", (object) UL[1], (object) 2, (object) UL[1], (object) 2, (object) null, (object) 0, (object) null, (object) 0, (object) 1);
			yield return new WaitForSeconds(5f);
			this.MSG("複数のユニットはドラッグで選択できます", (object) 4, (object) 1);
			yield return new WaitForSeconds(4f);
			this.MSG("ドラックして軽戦車３両を選択して次の場所に移動しましょう", (object) 4, (object) 1);
			this.ArrowOn(new Vector3(424f, 0f, 205f));
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 3))
		{
			this.ArrowOff();
			this.MSG("スペースキーを押しながら目的地をクリックするとユニットはバックで移動します", (object) 7, (object) 1);
			yield return new WaitForSeconds(7f);
			this.MSG("次の目的地にバックで移動してみましょう", (object) 4, (object) 1);
			this.ArrowOn(new Vector3(427f, 0f, 292f));
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 4))
		{
			this.ArrowOff();
			yield return new WaitForSeconds(1f);
			this.MSG("ユニットは移動中でも選択して新たな移動命令を出せます", (object) 6, (object) 1);
			yield return new WaitForSeconds(6f);
			this.MSG("また移動中のユニットを選択してEキーを押すと、停止できます", (object) 7, (object) 1);
			yield return new WaitForSeconds(7f);
			this.MSG("選択を解除するにはマウスの右クリックかJキーを押します", (object) 7, (object) 1);
			yield return new WaitForSeconds(7f);
			this.MSG("停止などを試しながら次の目的地、街の近くまで移動しましょう", (object) 7, (object) 1);
			this.ArrowOn(new Vector3(487f, 0f, 432f));
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 5))
		{
			this.ArrowOff();
			yield return new WaitForSeconds(2f);
			// A 0.1 s wait separates activating each unit from calling SetPoint on its movement
			// component.
			this.oterObj[1].SetActive(true);
			yield return new WaitForSeconds(0.1f);
			UnityRuntimeServices.Invoke((object) this.oterObj[1].GetComponent(this.UnitScript), "SetPoint", new object[4]{(object) new Vector3(477f, 0f, 440f), (object) new Vector3(477f, 0f, 440f), (object) false, (object) false}, typeof(MonoBehaviour));
			this.oterObj[2].SetActive(true);
			yield return new WaitForSeconds(0.1f);
			// The second unit gets a different first point but the same second point as the first
			// unit.
			UnityRuntimeServices.Invoke((object) this.oterObj[2].GetComponent(this.UnitScript), "SetPoint", new object[4]{(object) new Vector3(497f, 0f, 440f), (object) new Vector3(477f, 0f, 440f), (object) false, (object) false}, typeof(MonoBehaviour));
			yield return new WaitForSeconds(2f);
			this.MSG("クラウディアちゃんの歩兵隊が合流しました", (object) 4, (object) 1);
			yield return new WaitForSeconds(4f);
			this.MSG("うつうつします…", (object) 5, (object) 2);
			yield return new WaitForSeconds(5f);
			this.MSG("歩兵と戦車をまとめて選択して更に北上しましょう", (object) 6, (object) 1);
			this.ArrowOn(new Vector3(440f, 0f, 559f));
			yield return new WaitForSeconds(6f);
			UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke((object) GameObject.Find("POP"), "GetComponent", new object[1]{"POP"}, typeof(MonoBehaviour)), "POPtext", new object[2]{"ピンク色のビックリマークにカーソルをかざすとヒントが見れます", (object) 0}, typeof(MonoBehaviour));
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 6))
		{
			yield return new WaitForSeconds(3f);
			this.ArrowOff();
			this.MSG("Shiftキーを押しながらユニットをクリックすると同じ種類のユニットだけ選択できます", (object) 7, (object) 1);
			yield return new WaitForSeconds(7f);
			this.MSG("Shiftキーを押しながら歩兵をクリックして右の森に移動させましょう", (object) 7, (object) 1);
			this.ArrowOn(new Vector3(545f, 0f, 618f));
			yield return new WaitForSeconds(7f);
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 7))
		{
			yield return new WaitForSeconds(2f);
			this.ArrowOff();
			this.MSG("これで視点操作・移動のチュートリアルは終了です。escキーを押すとメニューに戻ります", (object) 8, (object) 1);
			yield return new WaitForSeconds(8f);
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 303))
		{
			// The flag is set before the first wait, so a repeat 303 call, even during these
			// waits, skips the messages.
			if (this.codeDOne[16] != 1)
			{
				this.codeDOne[16] = 1;
				this.MSG("街を制圧しました！", (object) 4, (object) 1);
				yield return new WaitForSeconds(4f);
				this.MSG("これでプレビュー版のミッションは完了です", (object) 5, (object) 1);
				yield return new WaitForSeconds(5f);
				this.MSG("いかがでしたか？感想をぜひコメント欄に残してください", (object) 5, (object) 1);
				yield return new WaitForSeconds(5f);
				this.MSG("ベータ版はいくつかのミッションを追加する予定です", (object) 5, (object) 1);
				yield return new WaitForSeconds(5f);
				this.MSG("ベータ版は11月1日公開予定です。ブログをチェックして下さい！", (object) 5, (object) 1);
				yield return new WaitForSeconds(5f);
			}
		}
		else if (RuntimeServices.EqualityOperator(code, (object) 405))
		{
			// Every 405 call adds one. Call 1 only counts, call 2 enables air support once, calls
			// 3 and 4 do nothing, and call 5 and each later call run the reinforcement block
			// below.
			this.Dc[5] = this.Dc[5] + 1;
			if (this.Dc[5] > 1 && this.codeDOne[5] != 1)
			{
				UnityEngine.Debug.Log((object) "prepare to advance");
				// Set before the 15 s wait, so 405 calls arriving during it skip this branch.
				this.codeDOne[5] = 1;
				yield return new WaitForSeconds(15f);
				UnityRuntimeServices.Invoke(this.CameraRaySC, "Airlock", new object[1]{(object) false}, typeof(MonoBehaviour));
				this.MSG("航空支援が可能になりました", (object) 5, (object) 1);
				this.ArrowOff();
				yield return new WaitForSeconds(5f);
				this.MSG("Rキーを押して敵のユニットをクリックすると攻撃できます", (object) 5, (object) 1);
				yield return new WaitForSeconds(10f);
				// Triggers the spread object in nordS slot 0.
				this.ForceSpread((object) 0);
			}
			// This block has no run-once flag, so each call after the fourth runs it again.
			if (this.Dc[5] > 4)
			{
				UnityEngine.Debug.Log((object) "2nd wave all dead");
				yield return new WaitForSeconds(10f);
				UnityRuntimeServices.Invoke((object) this.spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[9]{(object) 2, (object) 2, (object) 1, (object) 2, (object) 3, "BLUE", (object) (-1), (object) (-1), (object) 6}, typeof(MonoBehaviour));
				yield return new WaitForSeconds(1f);
				this.FCamera("味方の中戦車が到着しました！", (object) UL[6], (object) 4, (object) UL[6], (object) 4, (object) null, (object) 0, (object) null, (object) 0, (object) 1);
				yield return new WaitForSeconds(20f);
				this.MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", (object) 8, (object) 1);
				yield return new WaitForSeconds(30f);
				// Enemy units come from spamBox slots 6 and 7, then the camera focuses on UL[7]
				// and UL[8].
				UnityRuntimeServices.Invoke((object) this.spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[9]{(object) 0, (object) 0, (object) 1, (object) 5, (object) 4, "RED", (object) (-1), (object) 0.1f, (object) 7}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke((object) this.spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[9]{(object) 2, (object) 1, (object) 0.6f, (object) 4, (object) 3, "RED", (object) (-1), (object) 1, (object) 8}, typeof(MonoBehaviour));
				yield return new WaitForSeconds(8f);
				this.FCamera("左翼・右翼から来襲！", (object) UL[7], (object) 4, (object) null, (object) 0, (object) null, (object) 0, (object) null, (object) 0, (object) 1);
				yield return new WaitForSeconds(4f);
				this.FCamera("左翼・右翼から来襲！", (object) UL[8], (object) 4, (object) null, (object) 0, (object) null, (object) 0, (object) null, (object) 0, (object) 1);
			}
		}
	}

	/// <summary>
	/// Forwards to EM's OnlyMsg; sec is the display time in seconds, and tati is passed through (1,
	/// or 2 once, in this file).
	/// </summary>
	public virtual void MSG(string msg, object sec, object tati)
	{
		UnityRuntimeServices.Invoke(this.EM, "OnlyMsg", new object[3]{msg, sec, tati}, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Forwards all ten arguments in order to EM's Request2: the message, up to four
	/// target-and-seconds pairs, and a last value that is 1 in every call here.
	/// </summary>
	public virtual void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		UnityRuntimeServices.Invoke(this.EM, "Request2", new object[10]{msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie}, typeof(MonoBehaviour));
	}

	public virtual void Register(object code, object unit)
	{
		// code is unboxed as an index into UL's 20 slots, so any value outside 0–19 throws; unit
		// is coerced to GameObject.
		this.UL[RuntimeServices.UnboxInt32(code)] = (GameObject) RuntimeServices.Coerce(unit, typeof(GameObject));
	}

	public virtual void ForceSpread(object i)
	{
		// i is unboxed as an index into nordS.
		UnityRuntimeServices.Invoke((object) this.nordS[RuntimeServices.UnboxInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[0], typeof(MonoBehaviour));
	}

	public virtual void ArrowOn(Vector3 pos)
	{
		this.oterObj[0].SetActive(true);
		// Callers pass y as 0; the arrow is always placed at height 300 above the given x and z.
		pos.y = 300f;
		this.oterObj[0].transform.position = pos;
	}

	public virtual void ArrowOff()
	{
		// Deactivating the object hides the arrow; ArrowOn reactivates it.
		this.oterObj[0].SetActive(false);
	}

	public virtual IEnumerator GoPhase()
	{
		// phase changes to 2.5 before the first wait, so further Enter presses in the next seconds
		// fall through.
		if (this.phase == 2f)
		{
			this.phase = 2.5f;
			yield return new WaitForSeconds(1f);
			// Storing the time here makes Update pin the player rig for the rest of the current
			// second.
			this.CT = (int) Time.time;
			this.MSG("軽戦車またはアイコンをクリックして選択して下さい", (object) 6, (object) 1);
			yield return new WaitForSeconds(6f);
			this.MSG("ユニットを選択したらライトアップされた地面をクリックして移動させます", (object) 6, (object) 1);
			this.ArrowOn(new Vector3(414f, 0f, 72f));
			yield return new WaitForSeconds(6f);
			// No branch handles phase 3, so later Enter presses have no effect.
			this.phase = 3f;
		}
	}

	public virtual void Main()
	{
	}
}
