/*
 * Runs one mission's script. A startup coroutine shows opening messages and enables objects.
 * Update periodically adds enemy groups through a spawner, and SR reacts to numeric event codes
 * sent by other scripts. The spawned total and the reported deaths together decide whether another
 * group is added. Outside work mostly goes through Call, which invokes methods by name on
 * components also found by name. Victory, defeat or timeOut set missionEnd, after which Update and
 * SR do nothing.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class customEventManager108 : MonoBehaviour {
	private Component EM;
	private Transform PLCamera;
	private GameObject PL;
	public GameObject[] spamBox = new GameObject[10];//簡易ユニット生成器
	public GameObject[] nordS = new GameObject[10];//ノルドムーバ
	public GameObject[] oterObj = new GameObject[10];//その他
	private int[] Dc /* code delay counter */ = new int[50];
	private int[] codeDOne /* code done */ = new int[20];
	private GameObject[] UL = new GameObject[20];//Unitリスト
	private int CT;
	private Component CameraRaySC;
	private Component SymbolSC;
	private string UnitScript = "movementManager";
	private float phase = 0.0f;
	private float lastSpamTime;//ユニット生成器で使用
	private int totalSpam = 0;
	private int dead = 0;
	private int maxUnit = 15;
	/// <summary>
	/// Update adds a group only while totalSpam minus dead is below this value. With 16 spawned and
	/// 3 dead, 13 are alive, so a group can still be added.
	/// </summary>
	private int nextWave = 14;

	/// <summary>
	/// Looks up the method by its string name at runtime, so renaming a target method or component
	/// breaks only when this call runs.
	/// </summary>
	private static object Call(object target, string method, params object[] args) {
		return UnityRuntimeServices.Invoke(target, method, args, typeof(MonoBehaviour));
	}

	public IEnumerator Start () { //コードを感知して、イベントを開始する
		// Both timers are set 8 seconds in the past. The first Update check then passes at once,
		// and a spawn follows if intervalTime[nanido] is under 8.
		lastSpamTime = lastCheck = Time.time - 8.0f;
		EM = transform.GetComponent ("EventManager");//呼び出したいスクリプトを指定します
		PLCamera = GameObject.Find ("PL").transform.Find ("Camera");//呼び出したい子要素を指定します
		CameraRaySC = PLCamera.GetComponent ("CameraRay");//呼び出したいスクリプト名を指定します
		PL = GameObject.Find ("PL");
		yield return new WaitForSeconds (6.0f);
		MSG ("防御を固めて迎撃準備！", 4, 2);
		yield return new WaitForSeconds (10.0f);
		oterObj [1].SetActive (true);
		oterObj [2].SetActive (true);
		yield return new WaitForSeconds (6.0f);
		MSG ("空挺が支援に投入されました", 5, 1);
		yield return new WaitForSeconds (5.0f);
	}
	private int nanido = 2;
	public int[] intervalTime = new int[4];//値が小さいほうが難しくなる
	private bool missionEnd = false;
	private float lastCheck;

	public void Update () {
		// Throttles the spawn check to once every 3 seconds. The real spawn spacing is the larger
		// of this and intervalTime[nanido].
		if (missionEnd == false && lastCheck + 3.0f < Time.time)
		{
			lastCheck = Time.time;
			// nanido indexes the 4-slot intervalTime array, so a difficulty above 3 would be out
			// of range here.
			if (totalSpam - dead < nextWave && lastSpamTime + intervalTime[nanido] < Time.time) {
				Debug.Log("Add unit");
				lastSpamTime = Time.time;
				Spam();
			}
		}
	}

	public IEnumerator SR (object code, GameObject OBJ) {//コードをイベントマネージャーから受取る
		if (missionEnd == false) {
			switch (System.Convert.ToInt32(code)) {
			case 1:
				//何もしない
				yield break;
			case 101:	//敵ユニット死亡
				// Each code 101 raises dead, which lowers the alive count in Update. Spam passes
				// 101 to the spawner, matching this code.
				dead++;
				break;
			case 102:	//勝利
				missionEnd = true;
				oterObj [0].SetActive(true);
				Call(oterObj [0].GetComponent("Bf_end"), "END", true);
				break;
			case 103:	//敗北
				missionEnd = true;
				oterObj [0].SetActive(true);
				Call(oterObj [0].GetComponent("Bf_end"), "END", false);
				break;
			case 303:	//敵基地
				// codeDOne[16] makes the closing message sequence run once, even if 303 arrives
				// again.
				if (codeDOne [16] != 1) {	//ミッション完了
					codeDOne [16] = 1;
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
				break;
			case 405:
				Dc [5]++;
				// Only the second and later 405 events pass. codeDOne[5] is set before the
				// 15-second wait, so more 405s arriving during the wait do not start the sequence
				// again.
				if (Dc [5] > 1) {
					if (codeDOne [5] != 1) {//航空支援が解禁される
						Debug.Log("prepare to advance");
						codeDOne [5] = 1;
						yield return new WaitForSeconds (15.0f);
						Call(CameraRaySC, "Airlock", false);
						MSG ("航空支援が可能になりました", 5, 1);
						ArrowOff();
						yield return new WaitForSeconds (5.0f);
						MSG ("Rキーを押して敵のユニットをクリックすると攻撃できます", 5, 1);
						yield return new WaitForSeconds (10.0f);
						ForceSpread(0);
					}
				}
				// This branch runs on exactly the fifth 405 event, in its own coroutine, apart
				// from the second event's sequence.
				if (Dc [5] == 5) {//2波
					Debug.Log("2nd wave all dead");
					yield return new WaitForSeconds (10.0f);
					// The last argument, 6, matches the UL slot read by FCamera below. After the
					// one-second wait, that slot must already be filled through Register.
					Call(spamBox [12].GetComponent("unitSpamBox"), "Spam", 2, 2, 1, 2, 3, "BLUE", -1, -1, 6);
					yield return new WaitForSeconds (1);
					FCamera ("味方の中戦車が到着しました！", UL[6], 4, UL[6], 4, null, 0, null, 0, 1);
					yield return new WaitForSeconds (20.0f);
					MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", 8, 1);
					yield return new WaitForSeconds(30.0f);
					Call(spamBox [6].GetComponent("unitSpamBox"), "Spam", 0, 0, 1, 5, 4, "RED", -1, 0.1f, 7);
					Call(spamBox [7].GetComponent("unitSpamBox"), "Spam", 2, 1, 0.6f, 4, 3, "RED", -1, 1, 8);
					yield return new WaitForSeconds (8.0f);
					FCamera ("左翼・右翼から来襲！", UL[7], 4, null, 0, null, 0, null, 0, 1);
					yield return new WaitForSeconds (4.0f);
					FCamera ("左翼・右翼から来襲！", UL[8], 4, null, 0, null, 0, null, 0, 1);
				}
				break;
			}
		}
	}

	public void MSG (string msg, object sec, object tati) {
		Call(EM, "OnlyMsg", msg, sec, tati);
	}

	public void FCamera (string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie) {
		Call(EM, "Request2", msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie);
	}

	public void Register (object code, object unit) {//あらかじめ登録しておく
		// Throws if code is outside 0–19 or unit is not a GameObject. A later Register with the
		// same code replaces the earlier unit.
		UL[System.Convert.ToInt32(code)] = (GameObject)unit;
	}

	public void ForceSpread (object i) {
		Call(nordS [System.Convert.ToInt32(i)].GetComponent("nordSpread"), "ForceGO");
	}
	public void ArrowOn (Vector3 pos) {//ミッションで使用する矢印をオンにする
		oterObj[1].SetActive(true);
		// pos is a copy of the caller's vector, so only the arrow's height is forced to 300 and
		// the caller's vector is unchanged.
		pos.y = 300;
		oterObj [1].transform.position = pos;
	}
	public void ArrowOff () {
		oterObj [1].SetActive(false);
	}
	public void GoPhase () {
		// Advances phase only from exactly 2. Any other value leaves it unchanged.
		if (phase == 2) {
			phase = 2.5f;
			Debug.Log("oui!");
		}
	}
	/// <summary>
	/// Ends the mission the same way as defeat code 103.
	/// </summary>
	public void timeOut () {
		missionEnd = true;
		oterObj [0].SetActive(true);
		Call(oterObj [0].GetComponent("Bf_end"), "END", false);
	}

	public void Spam () {
		// Rounding a value drawn from 0.5–5.4 gives 1–5. An exact 0.5 rounds to even 0, matches no
		// case, and adds nothing.
		float rand1 = Mathf.Round(Random.Range(0.5f, 5.4f));//0.5-5
		// Each difficulty sends spamBox[0] a different group size and adds that same size to
		// totalSpam. For example, difficulty 2 adds 4 per call. Any nanido other than 1–3 spawns
		// nothing.
		switch (nanido) {
		case 1:	//簡単
			switch ((int)rand1) {
			case 1://ニート
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 1, 1, 3, 7, "RED", 101, 1, -1);
				totalSpam += 3;
				break;
			case 2://ケイロス
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 2, 0, 0.2f, 3, 7, "RED", 101, 1, -1);
				totalSpam += 3;
				break;
			case 3://スペイサー
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 0, 0.5f, 3, 7, "RED", 101, 1, -1);
				totalSpam += 3;
				break;
			case 4://グランザード
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 0, 0, 1, 3, 7, "RED", 101, 1, -1);
				totalSpam += 3;
				break;
			case 5://ヘイローグ
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 2, 0.8f, 3, 7, "RED", 101, 1, -1);
				totalSpam += 3;
				break;
			}
			break;
		case 2:	//普通
			switch ((int)rand1) {
			case 1:
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 1, 1, 4, 6, "RED", 101, 1, -1);
				totalSpam += 4;
				break;
			case 2:
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 2, 1, 0.3f, 4, 6, "RED", 101, 1, -1);
				totalSpam += 4;
				break;
			case 3:
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 0, 0.7f, 4, 6, "RED", 101, 1, -1);
				totalSpam += 4;
				break;
			case 4:
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 0, 0, 1, 4, 6, "RED", 101, 1, -1);//騎兵のみ
				totalSpam += 4;
				break;
			case 5:
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 2, 0.7f, 4, 6, "RED", 101, 1, -1);
				totalSpam += 4;
				break;
			}
			break;
		case 3://難しい
			switch ((int)rand1) {
			case 1://騎兵とグランザード
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 3, 0.8f, 5, 5, "RED", 101, 1, -1);
				totalSpam += 5;
				break;
			case 2://騎兵とエイルス
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 2, 0, 0.7f, 5, 5, "RED", 101, 1, -1);
				totalSpam += 5;
				break;
			case 3://後衛騎兵
				// Unlike the other hard cases, this one spawns 3 units, and totalSpam rises by 3
				// to match.
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 0, 0.6f, 3, 5, "RED", 101, 1, -1);
				totalSpam += 3;
				break;
			case 4://後衛ELAMのみ
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 0, 0, 1, 5, 5, "RED", 101, 1, -1);
				totalSpam += 5;
				break;
			case 5://騎兵ヘイローグ
				Call(spamBox [0].GetComponent("unitSpamBox"), "Spam", 1, 2, 0.5f, 5, 5, "RED", 101, 1, -1);
				totalSpam += 5;
				break;
			}
			break;
		}
	}
	public void Nanido (object n) {//二度目の難易度変更
		// Takes effect on the next Update check, both for intervalTime and for the group choice in
		// Spam.
		nanido = System.Convert.ToInt32(n);
		Debug.Log("nanido:" + nanido);
	}
}
