/*
 * Runs a timed battle mission: it opens with messages, keeps a trickle of enemy groups spawning,
 * and ends the mission when certain event codes arrive. Update checks every three seconds and,
 * while the live count (totalSpam minus dead) is below nextWave, calls ChoseSpamPoint, which picks
 * a spawn point and calls Spam. SR takes event codes from other scripts and moves those counters,
 * runs scripted sequences or ends the mission. MSG and FCamera forward text and camera requests to
 * the EventManager component found in Start, so Start must have run first.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class customEventManager105 : MonoBehaviour
{
	private object EM;

	private object PLCamera;

	private object PL;

	/// <summary>
	/// Spawn boxes indexed by spawn point; Spam and SR call "Spam" on their unitSpamBox component.
	/// </summary>
	public GameObject[] spamBox = new GameObject[10];

	/// <summary>
	/// ForceSpread calls ForceGO on the nordSpread component of the entry it is given.
	/// </summary>
	public GameObject[] nordS = new GameObject[10];

	/// <summary>
	/// Entries 0 to 3 are spawn points, and a null entry means that point is unavailable; entry 5
	/// is activated to show the end screen.
	/// </summary>
	public GameObject[] oterObj = new GameObject[10];

	/// <summary>
	/// Per-code event counters; only index 5 is used, counting reports of code 405.
	/// </summary>
	private int[] Dc = new int[50];

	/// <summary>
	/// Once-only flags, so each sequence runs a single time; index 10 guards code 200, 16 guards
	/// code 303 and 5 guards the first 405 sequence.
	/// </summary>
	private int[] codeDOne = new int[20];

	/// <summary>
	/// Units stored by Register under their code, later used as FCamera targets.
	/// </summary>
	private GameObject[] UL = new GameObject[20];

	private int CT;

	private object CameraRaySC;

	private object SymbolSC;

	private string UnitScript = "movementManager";

	private float phase;

	/// <summary>
	/// Time of the last spawn, compared against intervalTime[nanido] in Update.
	/// </summary>
	private object lastSpamTime;

	/// <summary>
	/// Raised by 5 for each group sent by Spam; together with dead it gives the live enemy count.
	/// </summary>
	private int totalSpam;

	private int dead;

	public int maxUnit = 25;

	/// <summary>
	/// Spawning pauses while live units reach this; code 103 lowers it by waveDecrease.
	/// </summary>
	public int nextWave = 25;

	/// <summary>
	/// Difficulty level set by Nanido; Spam handles 1 to 3 and Update uses it as an index into
	/// intervalTime.
	/// </summary>
	private int nanido = 2;

	/// <summary>
	/// Seconds between spawns per difficulty, indexed by nanido, so nanido must stay within 0 to 3.
	/// </summary>
	public int[] intervalTime = new int[4];

	private bool missionEnd;

	public int waveDecrease = 5;

	/// <summary>
	/// Time of the last three-second check in Update.
	/// </summary>
	private object lastCheck;

	private GameObject[] spamedUnit = new GameObject[100];

	private int spamNum;

	private int unitActive;

	public virtual IEnumerator Start()
	{
		// Both timers start now, so no spawn happens until three seconds plus the interval have
		// passed.
		lastSpamTime = (lastCheck = Time.time);
		EM = base.transform.GetComponent("EventManager");
		PLCamera = GameObject.Find("PL").transform.Find("Camera");
		CameraRaySC = UnityRuntimeServices.Invoke(PLCamera, "GetComponent", new object[1] { "CameraRay" }, typeof(MonoBehaviour));
		PL = GameObject.Find("PL");
		// The short wait comes before calling CameraRay, which is looked up just above.
		yield return new WaitForSeconds(0.1f);
		UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[1] { true }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(CameraRaySC, "Artlock", new object[1] { true }, typeof(MonoBehaviour));
		yield return new WaitForSeconds(5);
		MSG("総攻撃を開始！全部隊前進せよ！", 5, 5);
		yield return new WaitForSeconds(5);
		MSG("各員戦闘配置。侵略者を叩き潰しなさい", 5, 8);
	}

	public virtual void SpamRegister(GameObject unit)
	{
	}

	public virtual void CheckActiveUnit()
	{
	}

	public virtual void Update()
	{
		// Throttles the spawn check to once every three seconds and stops it once the mission has
		// ended.
		if (!missionEnd && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastCheck, 3), Time.time)))
		{
			lastCheck = Time.time;
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("current:", totalSpam - dead), " next wave"), nextWave), "(total:"), totalSpam), " dead:"), dead), ")"));
			// Example: with totalSpam 20 and dead 0, the live count of 20 is below nextWave 25, so
			// one group is added if intervalTime[2] seconds have passed since lastSpamTime.
			if (totalSpam - dead < nextWave && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastSpamTime, intervalTime[nanido]), Time.time)))
			{
				Debug.Log("Add unit");
				lastSpamTime = Time.time;
				ChoseSpamPoint();
			}
		}
	}

	public virtual IEnumerator SR(object code, GameObject OBJ)
	{
		// After the mission ends, every event code is ignored.
		if (missionEnd)
		{
			yield break;
		}
		if (RuntimeServices.EqualityOperator(code, 1))
		{
			yield break;
		}
		// Code 90 ends the mission at once, passing true to END.
		if (RuntimeServices.EqualityOperator(code, 90))
		{
			Debug.Log("HQ is lost");
			missionEnd = true;
			oterObj[5].SetActive(true);
			UnityRuntimeServices.Invoke(oterObj[5].GetComponent("Bf_end"), "END", new object[1] { true }, typeof(MonoBehaviour));
			yield break;
		}
		if (RuntimeServices.EqualityOperator(code, 91) || RuntimeServices.EqualityOperator(code, 100))
		{
			yield break;
		}
		if (RuntimeServices.EqualityOperator(code, 101))
		{
			dead++;
			yield break;
		}
		if (RuntimeServices.EqualityOperator(code, 103))
		{
			Debug.Log("AC is dead");
			// With the defaults, nextWave drops from 25 to 20, so fewer live enemies are kept on
			// the field.
			maxUnit -= 3;
			nextWave -= waveDecrease;
			yield break;
		}
		if (RuntimeServices.EqualityOperator(code, 200))
		{
			// The flag is set before the five-second wait, so repeats of code 200 during the wait
			// do nothing; the mission ends, with END(false), only after that wait.
			if (codeDOne[10] != 1)
			{
				codeDOne[10] = 1;
				Debug.Log("enemy HQ zone is lost");
				yield return new WaitForSeconds(5);
				missionEnd = true;
				oterObj[5].SetActive(true);
				UnityRuntimeServices.Invoke(oterObj[5].GetComponent("Bf_end"), "END", new object[1] { false }, typeof(MonoBehaviour));
			}
			yield break;
		}
		if (RuntimeServices.EqualityOperator(code, 303))
		{
			if (codeDOne[16] != 1)
			{
				codeDOne[16] = 1;
				MSG("街を制圧しました！", 4, 1);
				yield return new WaitForSeconds(4);
				MSG("これでプレビュー版のミッションは完了です", 5, 1);
				yield return new WaitForSeconds(5);
				MSG("いかがでしたか？感想をぜひコメント欄に残してください", 5, 1);
				yield return new WaitForSeconds(5);
				MSG("ベータ版はいくつかのミッションを追加する予定です", 5, 1);
				yield return new WaitForSeconds(5);
				MSG("ベータ版は11月1日公開予定です。ブログをチェックして下さい！", 5, 1);
				yield return new WaitForSeconds(5);
			}
			yield break;
		}
		if (!RuntimeServices.EqualityOperator(code, 405))
		{
			yield break;
		}
		// Counts each 405 report. The second report starts the air-support sequence once, and any
		// report after the fourth runs the reinforcement sequence below.
		Dc[5]++;
		if (Dc[5] > 1 && codeDOne[5] != 1)
		{
			Debug.Log("prepare to advance");
			codeDOne[5] = 1;
			yield return new WaitForSeconds(15);
			UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[1] { false }, typeof(MonoBehaviour));
			MSG("航空支援が可能になりました", 5, 1);
			ArrowOff();
			yield return new WaitForSeconds(5);
			MSG("Rキーを押して敵のユニットをクリックすると攻撃できます", 5, 1);
			yield return new WaitForSeconds(10);
			ForceSpread(0);
		}
		// The reinforcement sequence is skipped until Dc[5] reaches 5, and it runs again for each
		// later 405 report.
		if (Dc[5] <= 4)
		{
			yield break;
		}
		Debug.Log("2nd wave all dead");
		yield return new WaitForSeconds(10);
		UnityRuntimeServices.Invoke(spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 2, 1, 2, 3, "BLUE", -1, -1, 6 }, typeof(MonoBehaviour));
		yield return new WaitForSeconds(1);
		// UL[6] must have been filled by Register before this runs, so the camera has a target.
		FCamera("味方の中戦車が到着しました！", UL[6], 4, UL[6], 4, null, 0, null, 0, 1);
		yield return new WaitForSeconds(20);
		MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", 8, 1);
		yield return new WaitForSeconds(30);
		UnityRuntimeServices.Invoke(spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 0, 1, 5, 4, "RED", -1, 0.1f, 7 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 1, 0.6f, 4, 3, "RED", -1, 1, 8 }, typeof(MonoBehaviour));
		yield return new WaitForSeconds(8);
		FCamera("左翼・右翼から来襲！", UL[7], 4, null, 0, null, 0, null, 0, 1);
		yield return new WaitForSeconds(4);
		FCamera("左翼・右翼から来襲！", UL[8], 4, null, 0, null, 0, null, 0, 1);
	}

	/// <summary>
	/// Forwards to OnlyMsg on the EventManager; sec and tati are passed through unchanged.
	/// </summary>
	public virtual void MSG(string msg, object sec, object tati)
	{
		UnityRuntimeServices.Invoke(EM, "OnlyMsg", new object[3] { msg, sec, tati }, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Forwards ten values to Request2: the message, four target and duration pairs, and tatie;
	/// unused pairs are passed as null and 0.
	/// </summary>
	public virtual void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		UnityRuntimeServices.Invoke(EM, "Request2", new object[10] { msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie }, typeof(MonoBehaviour));
	}

	public virtual void Register(object code, object unit)
	{
		// The code is an index into UL, so it must be 0 to 19; registering the same code again
		// replaces the earlier unit.
		UL[RuntimeServices.UnboxInt32(code)] = (GameObject)RuntimeServices.Coerce(unit, typeof(GameObject));
	}

	public virtual void ForceSpread(object i)
	{
		UnityRuntimeServices.Invoke(nordS[RuntimeServices.UnboxInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[0], typeof(MonoBehaviour));
	}

	public virtual void ArrowOn(Vector3 pos)
	{
	}

	public virtual void ArrowOff()
	{
	}

	public virtual void GoPhase()
	{
		// Moves phase only from 2 to 2.5; any other value is left as it is.
		if (phase == 2f)
		{
			phase = 2.5f;
			Debug.Log("oui!");
		}
	}

	public virtual void timeOut()
	{
		// Ends the mission at once with END(false), the same result code 200 gives after its
		// delay.
		missionEnd = true;
		oterObj[5].SetActive(true);
		UnityRuntimeServices.Invoke(oterObj[5].GetComponent("Bf_end"), "END", new object[1] { false }, typeof(MonoBehaviour));
	}

	public virtual void ChoseSpamPoint()
	{
		float value = Random.value;
		int spamPoint;
		// If points 1 to 3 are all gone, point 0 is always chosen; otherwise Random.value picks
		// one of four quarters, so 0.6 gives point 2.
		if (oterObj[1] == null && oterObj[2] == null && oterObj[3] == null)
		{
			spamPoint = 0;
		}
		else if (!(value >= 0.25f))
		{
			spamPoint = 0;
		}
		else if (!(value >= 0.5f))
		{
			spamPoint = 1;
		}
		else if (!(value >= 0.75f))
		{
			spamPoint = 2;
		}
		else
		{
			spamPoint = 3;
		}
		// If the chosen point is null, the choice is tried again after 0.2 s and repeats until a
		// non-null point is drawn.
		if (oterObj[spamPoint] == null)
		{
			StartCoroutine(ChoseAgain());
		}
		else
		{
			Spam(spamPoint);
		}
	}

	public virtual IEnumerator ChoseAgain()
	{
		Debug.Log("chose again");
		yield return new WaitForSeconds(0.2f);
		ChoseSpamPoint();
	}

	public virtual void Spam(object s)
	{
		Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", "spam", s));
		// Rounding a value from 0.5 to 5.4 gives 1 to 5, and 3.7 rounds to 4; the band for 5 (4.5
		// to 5.4) is narrower than the others.
		float roll = Mathf.Round(Random.Range(0.5f, 5.4f));
		// Each difficulty has five group setups picked by roll, and every branch adds 5 to
		// totalSpam. If nanido is outside 1 to 3, nothing spawns, yet lastSpamTime was already
		// reset in Update.
		if (nanido == 1)
		{
			if (!(roll == 1f))
			{
				if (!(roll == 2f))
				{
					if (!(roll == 3f))
					{
						if (!(roll == 4f))
						{
							if (roll == 5f)
							{
								UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 2, 0.6f, 5, 8, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
								totalSpam += 5;
							}
						}
						else
						{
							UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 0, 1, 5, 8, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
							totalSpam += 5;
						}
					}
					else
					{
						UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 1, 0, 0.7f, 5, 8, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
						totalSpam += 5;
					}
				}
				else
				{
					UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 1, 0.2f, 5, 8, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
					totalSpam += 5;
				}
			}
			else
			{
				UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 1, 1, 1, 5, 8, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
				totalSpam += 5;
			}
			return;
		}
		if (nanido == 2)
		{
			if (!(roll == 1f))
			{
				if (!(roll == 2f))
				{
					if (!(roll == 3f))
					{
						if (!(roll == 4f))
						{
							if (roll == 5f)
							{
								UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 1, 3, 0.6f, 5, 4, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
								totalSpam += 5;
							}
						}
						else
						{
							UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 1, 0, 0.5f, 5, 4, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
							totalSpam += 5;
						}
					}
					else
					{
						UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 0, 1, 5, 4, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
						totalSpam += 5;
					}
				}
				else
				{
					UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 1, 0.4f, 5, 4, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
					totalSpam += 5;
				}
			}
			else
			{
				UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 2, 0.5f, 5, 4, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
				totalSpam += 5;
			}
			return;
		}
		if (nanido == 3)
		{
			if (!(roll == 1f))
			{
				if (!(roll == 2f))
				{
					if (!(roll == 3f))
					{
						if (!(roll == 4f))
						{
							if (roll == 5f)
							{
								UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 3, 0.6f, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
								totalSpam += 5;
							}
						}
						else
						{
							UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 0, 3, 0.5f, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
							totalSpam += 5;
						}
					}
					else
					{
						UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 1, 0, 0.2f, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
						totalSpam += 5;
					}
				}
				else
				{
					UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 1, 0.6f, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
					totalSpam += 5;
				}
			}
			else
			{
				UnityRuntimeServices.Invoke(spamBox[RuntimeServices.UnboxInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[9] { 2, 2, 1, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
				totalSpam += 5;
			}
		}
	}

	public virtual void Nanido(object n)
	{
		// Unboxes to int, so the argument must be a boxed integer; the value indexes intervalTime
		// in Update, so it must be 0 to 3.
		nanido = RuntimeServices.UnboxInt32(n);
		Debug.Log(RuntimeServices.op_Addition("nanido:", nanido));
	}

	public virtual void Main()
	{
	}
}
