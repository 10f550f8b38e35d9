/*
 * Runs one mission's scripted events and its enemy reinforcements. Start looks up the EventManager
 * and the player's camera, then shows opening messages. Update checks every three seconds whether
 * fewer enemies are alive than nextWave; once the difficulty's interval has passed, SpamPos picks
 * a spawn slot and Spam asks that slot's unitSpamBox for a squad chosen by difficulty and a random
 * roll. Other objects report events to SR by numeric code, which counts deaths, removes spawn
 * slots, plays timed sequences or ends the mission. Messages and camera moves go to the
 * EventManager, and every cross-script call is late-bound by method name.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class customEventManager109: MonoBehaviour
{
	/// <summary>
	/// Held as object because every call on these goes through UnityRuntimeServices.Invoke by
	/// method name.
	/// </summary>
	private object EM;
	private object PLCamera;
	private object PL;
	public GameObject[] spamBox = new GameObject[10];
	public GameObject[] nordS = new GameObject[10];
	public GameObject[] oterObj = new GameObject[10];
	/// <summary>
	/// Per-code event counters; only Dc[5] is used here, counting 405 events.
	/// </summary>
	private int[] Dc = new int[50];
	/// <summary>
	/// One-time flags: an entry set to 1 keeps its sequence in SR from running again.
	/// </summary>
	private int[] codeDOne = new int[20];
	/// <summary>
	/// Units stored by Register under their code; SR reads entries 6, 7 and 8 to aim the camera.
	/// </summary>
	private GameObject[] UL = new GameObject[20];
	private int CT;
	private object CameraRaySC;
	private object SymbolSC;
	private string UnitScript = "movementManager";
	private float phase;
	private float lastSpamTime;
	/// <summary>
	/// totalSpam minus dead is the estimate of enemies still alive, which Update compares with
	/// nextWave.
	/// </summary>
	private int totalSpam = 0;
	private int dead = 0;
	private int maxUnit = 20;
	public int nextWave = 15;
	/// <summary>
	/// Difficulty level: it indexes intervalTime and picks the table in Spam, and is set through
	/// Nanido.
	/// </summary>
	private int nanido = 2;
	public int[]  intervalTime = new int[4];
	private bool missionEnd;
	private float lastCheck;
	public int waveDecrase = 3;
	
	public virtual IEnumerator Start ()
	{
		// Both timers start 10 seconds ahead, so Update makes its first spawn check about 13
		// seconds in.
		lastSpamTime = lastCheck = Time.time + 10;
		EM = transform.GetComponent("EventManager");
		PLCamera = GameObject.Find("PL").transform.Find("Camera");
		CameraRaySC = UnityRuntimeServices.Invoke(PLCamera, "GetComponent", new object[]{"CameraRay"}, typeof(MonoBehaviour));
		PL = GameObject.Find("PL");
		yield return new WaitForSeconds (4);
		MSG("攻撃開始！要塞を攻略する！",3,5);
		yield return new WaitForSeconds (3);
		MSG("左右両翼の戦力が不足気味です。援軍で増強するべきです",6,1);
		yield return new WaitForSeconds (6);
	}
	
	public virtual void Update ()
	{
		if(!missionEnd && lastCheck + 3 < Time.time)
		{
			lastCheck = Time.time;
			Debug.Log("current:" + (totalSpam - dead) + " next wave" + nextWave);
			// Example: totalSpam 20 and dead 8 give 12 alive, below the default target of 15, so a
			// spawn is considered.
			if(totalSpam - dead < nextWave)
			{
				// Example: with intervalTime[2] at 20, a spawn also needs 20 seconds since the
				// last one, on top of the 3-second check.
				if(lastSpamTime + intervalTime[nanido] < Time.time)
				{
					Debug.Log("Add unit");
					lastSpamTime = Time.time;
					SpamPos();
				}
			}
		}
	}
	
	public virtual IEnumerator SR (object code, GameObject OBJ)
	{
		if(!missionEnd)
		{
			// missionEnd is checked only when the coroutine starts, so a sequence that is already
			// waiting keeps running after the mission ends.
			switch (Convert.ToInt32(code))
			{
				case 1:
					yield break;
				case 101:
					// Each Spam request passes 101 among its arguments, the same code counted here
					// as one enemy death.
					dead ++;
					break;
				case 105://success
					missionEnd = true;
					oterObj[0].SetActive(true);
					UnityRuntimeServices.Invoke(oterObj[0].GetComponent("Bf_end"), "END", new object[]{true}, typeof(MonoBehaviour));
					break;
				case 106:
					spamBox[3] = null;
					// Losing a spawn slot lowers the target; for example, 15 becomes 12 with
					// waveDecrase 3, and SpamPos no longer uses the nulled slot.
					nextWave -= waveDecrase;
					break;
				case 107:
					spamBox[1] = null;
					nextWave -= waveDecrase;
					break;
				case 108://failure
					missionEnd = true;
					oterObj[0].SetActive(true);
					UnityRuntimeServices.Invoke(oterObj[0].GetComponent("Bf_end"), "END", new object[]{false}, typeof(MonoBehaviour));
					break;
				case 109:
					spamBox[2] = null;
					nextWave -= waveDecrase;
					break;
				case 303://Goal
					// Flag 16 makes the closing messages play once, even if 303 arrives again.
					if(codeDOne[16] != 1)
					{
						codeDOne[16] = 1;
						MSG("街を制圧しました！",4,1);
						yield return new WaitForSeconds(4);
						MSG("これでプレビュー版のミッションは完了です",5,1);
						yield return new WaitForSeconds(5);
						MSG("いかがでしたか？感想をぜひコメント欄に残してください",5,1);
						yield return new WaitForSeconds(5);
						MSG("ベータ版はいくつかのミッションを追加する予定です",5,1);
						yield return new WaitForSeconds(5);
						MSG("ベータ版は11月1日公開予定です。ブログをチェックして下さい！",5,1);
						yield return new WaitForSeconds(5);
					}
					break;
				case 405:
					Dc[5] ++;
					// Runs once, from the second 405 on. It lifts the air lock on CameraRay,
					// explains air support, then starts nordS[0].
					if(Dc[5] > 1 && codeDOne[5] != 1)
					{
						Debug.Log("prepare to advance");
						codeDOne[5] = 1;
						yield return new WaitForSeconds (15);
						UnityRuntimeServices.Invoke(CameraRaySC, "Airlock", new object[]{false}, typeof(MonoBehaviour));
						MSG("航空支援が可能になりました",5,1);
						ArrowOff();
						yield return new WaitForSeconds (5);
						MSG("Rキーを押して敵のユニットをクリックすると攻撃できます",5,1);
						yield return new WaitForSeconds (10);
						ForceSpread(0);
					}
					// Has no one-time flag, so every 405 after the fourth runs this reinforcement
					// and flank-attack sequence again.
					if(Dc[5] > 4)
					{
						Debug.Log("2nd wave all dead");
						yield return new WaitForSeconds(10);
						UnityRuntimeServices.Invoke(spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[]{2,2,1,2,3,"BLUE",-1,-1,6}, typeof(MonoBehaviour));
						yield return new WaitForSeconds(1);
						// UL[6] is filled only through Register; it is read one second after the
						// spawn whose last argument is also 6.
						FCamera("味方の中戦車が到着しました！",UL[6],4,UL[6],4,null,0,null,0,1);
						yield return new WaitForSeconds(20);
						MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！",8,1);
						yield return new WaitForSeconds(30);
						UnityRuntimeServices.Invoke(spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[]{0,0,1,5,4,"RED",-1,0.1f,7}, typeof(MonoBehaviour));
						UnityRuntimeServices.Invoke(spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[]{2,1,0.6f,4,3,"RED",-1,1,8}, typeof(MonoBehaviour));
						yield return new WaitForSeconds(8);
						FCamera("左翼・右翼から来襲！",UL[7],4,null,0,null,0,null,0,1);
						yield return new WaitForSeconds(4);
						FCamera("左翼・右翼から来襲！",UL[8],4,null,0,null,0,null,0,1);
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Shows msg for sec seconds through EventManager.OnlyMsg, passing tati along unchanged.
	/// </summary>
	public virtual void MSG (string msg, object sec, object tati)
	{
		UnityRuntimeServices.Invoke(EM, "OnlyMsg", new object[]{msg,sec,tati}, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// Forwards a message and up to four target and duration pairs to EventManager.Request2;
	/// callers pass null and 0 for unused pairs.
	/// </summary>
	public virtual void FCamera (string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		UnityRuntimeServices.Invoke(EM, "Request2", new object[]{msg,tgt1,sec1,tgt2,sec2,tgt3,sec3,tgt4,sec4,tatie}, typeof(MonoBehaviour));
	}
	
	public virtual void Register (object code, object unit)
	{
		// The code must lie from 0 to 19, the size of UL.
		UL[Convert.ToInt32(code)] = (GameObject) unit;
	}
	
	public virtual void ForceSpread (object i)
	{
		// Index i selects which nordSpread object receives ForceGO.
		UnityRuntimeServices.Invoke(nordS[Convert.ToInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[0], typeof(MonoBehaviour));
	}
	
	public virtual void ArrowOn (Vector3 pos)
	{
	}
	
	public virtual void ArrowOff ()
	{
	}
	
	public virtual void GoPhase ()
	{
		// Only a phase of exactly 2 moves on to 2.5; any other value is left alone.
		if (phase == 2)
		{
			phase = 2.5f;
			Debug.Log("oui!");
		}
	}
	
	/// <summary>
	/// Ends the mission as a failure, the same way code 108 does in SR.
	/// </summary>
	public virtual void timeOut ()
	{
		missionEnd = true;
		oterObj[0].SetActive(true);
		UnityRuntimeServices.Invoke(oterObj[0].GetComponent("Bf_end"), "END", new object[]{false}, typeof(MonoBehaviour));
	}
	
	public virtual void SpamPos ()
	{
		// Rounding a roll between -0.5 and 3.4 gives a slot from 0 to 3.
		var i = Mathf.Round(UnityEngine.Random.Range(-0.5f, 3.4f));
		if (( spamBox[(int) i] != null))
		{
			Spam(i);
		}else{
			// A removed slot is retried on the next frame, and retrying goes on each frame until
			// the roll lands on a slot that still exists.
			StartCoroutine(SpamPosAgain());
		}
	}
	
	public virtual IEnumerator SpamPosAgain ()
	{
		yield return null;
		SpamPos();
	}
	
	public virtual void Spam (object s)
	{
		// Rounding a roll between 0.5 and 5.4 picks one of the five squad variants in each
		// difficulty table.
		var i = Mathf.Round(UnityEngine.Random.Range(0.5f, 5.4f));
		if (spamBox[Convert.ToInt32(s)] != null)
		{
			// Each table adds its squad size to totalSpam: 4 on difficulty 1, and 5 on
			// difficulties 2 and 3. Other values match no case.
			switch (nanido)
			{
				case 1:
					switch ((int) i)
					{
						case 1:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{1,1,1,4,5,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 4;
							break;
						case 2:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{2,0,0.2f,4,5,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 4;
							break;
						case 3:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{1,0,0.5f,4,5,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 4;
							break;
						case 4:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{0,0,1,4,5,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 4;
							break;
						case 5:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{1,2,0.8f,4,5,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 4;
							break;
					}
					break;
				case 2:
					switch ((int) i)
					{
						case 1:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{2,0,0.6f,5,4,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 2:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{2,1,0.6f,5,4,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 3:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{1,0,0.7f,5,4,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 4:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{0,0,1,5,4,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 5:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{1,3,0.8f,5,4,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
					}
					break;
				case 3:
					switch ((int) i)
					{
						case 1:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{1,3,0.6f,5,2,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 2:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{2,0,0.7f,5,2,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 3:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{2,3,0.6f,5,2,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 4:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{0,0,1,5,2,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
						case 5:
							UnityRuntimeServices.Invoke(spamBox[Convert.ToInt32(s)].GetComponent("unitSpamBox"), "Spam", new object[]{1,2,0.3f,5,2,"RED",101,1,-1}, typeof(MonoBehaviour));
							totalSpam += 5;
							break;
					}
					break;
			}
		}else{
			// Rewinds both timers so that the next Update check passes them at once and tries
			// another spawn.
			lastSpamTime -= intervalTime[nanido];
			lastCheck -= 3;
		}
	}
	
	public virtual void Nanido (object n)
	{
		// The value is used as is; Spam has tables only for 1, 2 and 3, and it also indexes
		// intervalTime.
		nanido = Convert.ToInt32(n);
		Debug.Log("nanido:" + nanido);
	}
	
	public virtual void Main ()
	{
	}
}
