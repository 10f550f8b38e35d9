/*
 * Runs a scripted mission from one component. Start opens with enemy spawns and an escort unit.
 * After that, numbered event codes sent to the SR coroutine play timed dialogue, music changes,
 * objective pop-ups and further spawns. Nearly every call into another script goes through
 * UnityRuntimeServices.Invoke by method or component name, so a renamed target fails only at
 * runtime. Dialogue and camera requests go through MSG and FCamera to the EventManager component
 * that Start caches, so Start must run before any event arrives. Once missionEnd is set, SR does
 * nothing and Update stops pinning the player; Spam and Nanido let outside code add random waves
 * at a chosen difficulty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Keeps scene references in inspector arrays addressed by fixed slot numbers, plus private
/// per-event counters and once-only flags.
/// </summary>
[Serializable]
public class customEventManager106 : MonoBehaviour
{
    /// <summary>
    /// EventManager component on this same object, cached in Start; MSG and FCamera send every
    /// dialogue and camera request to it.
    /// </summary>
    private object EM;
    /// <summary>
    /// Child named Camera under the object named PL; Start needs both names to exist in the scene.
    /// </summary>
    private object PLCamera;
    private object PL;
    /// <summary>
    /// Unity's serialized inspector array replaces this 10-element initializer. SR reads slot 12,
    /// so the inspector must hold at least 13 entries, each with a unitSpamBox component.
    /// </summary>
    public GameObject[] spamBox = new GameObject[10];
    /// <summary>
    /// Each slot needs a nordSpread component; ForceSpread picks one by index.
    /// </summary>
    public GameObject[] nordS = new GameObject[10];
    /// <summary>
    /// Slots have fixed roles: 0 takes movement orders through UnitScript, 1 is toggled by ArrowOn,
    /// ArrowOff and event 3, 2 carries the reactor component, and 10 carries Bf_end. Event 4
    /// deactivates slots 11 to 19, so at least 20 entries are required.
    /// </summary>
    public GameObject[] oterObj = new GameObject[10];
    /// <summary>
    /// Per-code event counters; only slot 5, the count of code 405 calls, is used.
    /// </summary>
    private int[] Dc = new int[50];
    /// <summary>
    /// Once-only flags: a slot is set to 1 as its sequence starts, so a repeated code skips it.
    /// </summary>
    private int[] codeDOne = new int[20];
    /// <summary>
    /// Filled by Register with indices 0 to 19; event 405 passes slots 6, 7 and 8 to FCamera, so
    /// those must be registered first.
    /// </summary>
    private GameObject[] UL = new GameObject[20];
    public AudioClip music_dark;
    public AudioClip music_intense;
    /// <summary>
    /// Start time in seconds for the player pin in Update; 0 means no pin is active.
    /// </summary>
    private int CT;
    private object CameraRaySC;
    private object SymbolSC;
    /// <summary>
    /// Component name looked up by string on oterObj units for ForcedHalt, SetPoint, Target and
    /// nextNord.
    /// </summary>
    private string UnitScript = "movementManager";
    /// <summary>
    /// Changed only by GoPhase, which moves it from 2 to 2.5.
    /// </summary>
    private float phase;
    private object lastSpamTime;
    /// <summary>
    /// Running total that each Spam branch increases by a fixed amount.
    /// </summary>
    private int totalSpam;
    private int dead;
    private int maxUnit = 20;
    private int nextWave = 15;
    /// <summary>
    /// Difficulty selector for Spam; 2 by default and replaced through Nanido.
    /// </summary>
    private int nanido = 2;
    public int[] intervalTime = new int[4];
    /// <summary>
    /// Set by the ending paths (event 5, event 105, timeOut); SR and Update check it first.
    /// </summary>
    private bool missionEnd;
    public IEnumerator Start()
    {
        // Stores a time 8 seconds before the component started.
        this.lastSpamTime = Time.time - 8;
        this.EM = this.transform.GetComponent("EventManager");
        this.PLCamera = GameObject.Find("PL").transform.Find("Camera");
        // CameraRay is resolved on the camera now but is only used after the 0.1 s wait below.
        this.CameraRaySC = UnityRuntimeServices.Invoke(this.PLCamera, "GetComponent", new object[] { "CameraRay" }, typeof(MonoBehaviour));
        this.PL = GameObject.Find("PL");
        yield return new WaitForSeconds(0.1f);
        UnityRuntimeServices.Invoke(this.CameraRaySC, "Airlock", new object[] { true }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.CameraRaySC, "Artlock", new object[] { true }, typeof(MonoBehaviour));
        // Slots 0, 1 and 2 each get the same opening spawn call with identical arguments.
        UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.2f, 3, 10, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.spamBox[1].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.2f, 3, 10, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.spamBox[2].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.2f, 3, 10, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
        this.oterObj[0].SetActive(true);
        // Pauses the coroutine before SetPoint, so oterObj[0] has been active for at least one
        // frame when its UnitScript receives the order.
        yield return typeof(WaitForFixedUpdate);
        // Both Vector3 arguments are the same point, so the unit is given one destination.
        UnityRuntimeServices.Invoke(this.oterObj[0].GetComponent(this.UnitScript), "SetPoint", new object[] { new Vector3(197, 300, 80), new Vector3(197, 300, 80), false, false }, typeof(MonoBehaviour));
    }

    public void Update()
    {
        // Runs only while the mission is live and a pin time is set. For example, with CT = 12 the
        // player is pinned while Time.time < 13, and on the first frame at or after 13, CT returns
        // to 0.
        if (!this.missionEnd && this.CT != 0)
        {
            if (!(Time.time >= (this.CT + 1)))
            {
                Vector3 vec = new Vector3(521.9258f, 38.04266f, 15.6681f);
                // The position is written through the dynamic runtime: the transform is fetched,
                // its position set, and the change propagated back to PL. Doing this every frame
                // overrides any other movement of PL during the window.
                object plTransform = UnityRuntimeServices.GetProperty(this.PL, "transform");
                RuntimeServices.SetProperty(plTransform, "position", vec);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(this.PL, "transform", plTransform) });
            }
            else
            {
                this.CT = 0;
            }
        }
    }

    /// <summary>
    /// One coroutine per event code. Each branch runs its steps with waits between them, so several
    /// sequences can overlap if codes arrive close together. OBJ is not read.
    /// </summary>
    public IEnumerator SR(object code, GameObject OBJ)
    {
        // missionEnd is checked only on entry; a sequence already running keeps going after an
        // ending sets the flag.
        if (!this.missionEnd)
        {
            object eventCode = code;
            // Codes arrive boxed as object, so each is compared with
            // RuntimeServices.EqualityOperator rather than a switch; an unmatched code does
            // nothing.
            if (RuntimeServices.EqualityOperator(eventCode, 1))
            {
                Debug.Log("Event 1");
                // Stops the escort unit first, then runs the dialogue. Each wait after an MSG
                // matches that message's duration argument, so lines appear in turn without
                // overlapping.
                UnityRuntimeServices.Invoke(this.oterObj[0].GetComponent(this.UnitScript), "ForcedHalt", new object[0], typeof(MonoBehaviour));
                this.MSG("あらオーウェル中尉、遠路ご苦労様", 4, 8);
                yield return new WaitForSeconds(4f);
                this.MSG("任務とは何ですか？", 3, 6);
                yield return new WaitForSeconds(3f);
                this.MSG("はじめまして、私はレニ・ベルクナップ。考古学者だ", 5, 10);
                yield return new WaitForSeconds(5f);
                this.MSG("ベルクナップ博士は主に旧文明のコンピュータを発掘してるの", 5, 8);
                yield return new WaitForSeconds(5f);
                this.MSG("この前線でやりたいことがあるそうよ", 4, 8);
                yield return new WaitForSeconds(4f);
                this.MSG("この地に眠る人工知能のコアをぜひ調査したい", 4, 10);
                yield return new WaitForSeconds(4f);
                this.MSG("帝国軍の攻勢が弱まった今がチャンスなんだ！", 4, 10);
                yield return new WaitForSeconds(4f);
                this.MSG("博士とともにここから北東に向かって調査を手伝いなさい", 6, 8);
                yield return new WaitForSeconds(6f);
                this.MSG("帝国軍との交戦は極力避けるのよ", 3, 8);
                yield return new WaitForSeconds(3f);
                this.MSG("了解しました", 2, 6);
                yield return new WaitForSeconds(2f);
                this.MSG("出発前に私のコンピュータを装甲車に積んでくれよ", 6, 10);
                yield return new WaitForSeconds(6f);
                // Shows the objective text through the POP component on the object named POP; that
                // object must exist when the sequence reaches this point.
                UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[] { "北東にある人工知能のコアを発見せよ！ ", 0 }, typeof(MonoBehaviour));
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 2))
            {
                Debug.Log("Event 2");
                UnityRuntimeServices.Invoke(this.oterObj[0].GetComponent(this.UnitScript), "ForcedHalt", new object[0], typeof(MonoBehaviour));
                this.MSG("どうも見かけない建物だ。宇宙コロニーの廃墟とも違う", 6, 6);
                yield return new WaitForSeconds(6f);
                this.MSG("これは冷凍カプセルタワーだ", 4, 10);
                yield return new WaitForSeconds(4f);
                this.MSG("5000人もの人間がカプセルの中で冬眠している", 5, 10);
                yield return new WaitForSeconds(5f);
                this.MSG("もっとも施設のエネルギーが切れて４世紀半、もはや人の形を保ってないだろう", 7, 10);
                yield return new WaitForSeconds(7f);
                this.MSG("そう聞くと気の毒だな", 4, 6);
                yield return new WaitForSeconds(4f);
                this.MSG("「墓」があるだけマシさ。先の大戦の時人類の大半は宇宙の深淵に飛ばされたって話だ", 7, 10);
                yield return new WaitForSeconds(7f);
                this.MSG("さあ行こう。このまま北東に行けば目当ての物に出会えるはずだ", 6, 10);
                yield return new WaitForSeconds(6f);
                // Switches the background track on this object's AudioSource once the dialogue
                // finishes.
                this.audio.clip = this.music_dark;
                this.audio.Play();
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 3))
            {
                // Runs only if oterObj[2] has a parent; event 4 is where the shown code gives it
                // one by attaching it to oterObj[0].
                if (this.oterObj[2].transform.parent != null)
                {
                    Debug.Log("Event 3");
                    UnityRuntimeServices.Invoke(this.oterObj[0].GetComponent(this.UnitScript), "ForcedHalt", new object[0], typeof(MonoBehaviour));
                    // Starts three enemy spawns from slots 3, 4 and 5 with the same arguments.
                    UnityRuntimeServices.Invoke(this.spamBox[3].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 0.8f, 2, 5, "RED", -1, 1, -1 }, typeof(MonoBehaviour));
                    UnityRuntimeServices.Invoke(this.spamBox[4].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 0.8f, 2, 5, "RED", -1, 1, -1 }, typeof(MonoBehaviour));
                    UnityRuntimeServices.Invoke(this.spamBox[5].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 0.8f, 2, 5, "RED", -1, 1, -1 }, typeof(MonoBehaviour));
                    UnityRuntimeServices.Invoke(this.oterObj[2].GetComponent("reactor"), "EVACUATE", new object[0], typeof(MonoBehaviour));
                    // Setting the world position keeps the parent link, so the object stays
                    // attached but is moved to this fixed point.
                    this.oterObj[2].transform.position = new Vector3(1371, 305, 1396);
                    this.MSG("少し解析の時間をくれ…", 5, 10);
                    this.oterObj[8].SetActive(true);
                    // This 30 s wait, plus the 5 s and 40 s waits below, gives about 75 s between
                    // the first message and the final one.
                    yield return new WaitForSeconds(30f);
                    this.MSG("おい、まずい。包囲されるぞ", 5, 6);
                    yield return new WaitForSeconds(5f);
                    this.MSG("も少しだ…！", 4, 10);
                    yield return new WaitForSeconds(40f);
                    this.MSG("よしコンピュータを回収して戻ろう", 5, 10);
                    yield return new WaitForSeconds(10f);
                    UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[] { "コンピュータを回収した後、司令部まで撤収せよ！ ", 0 }, typeof(MonoBehaviour));
                    // Turns the arrow marker back on; event 405's ArrowOff and the ArrowOn and
                    // ArrowOff methods act on the same object.
                    this.oterObj[1].SetActive(true);
                }
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 4))
            {
                Debug.Log("Event 4");
                UnityRuntimeServices.Invoke(this.oterObj[0].GetComponent(this.UnitScript), "ForcedHalt", new object[0], typeof(MonoBehaviour));
                // Attaches the carried object to the escort unit at a fixed local offset and
                // rotation, so it follows the unit from now on. Events 3 and 5 depend on this
                // parent link.
                this.oterObj[2].transform.parent = this.oterObj[0].transform;
                this.oterObj[2].transform.localPosition = new Vector3(0f, 2.7f, -2.72f);
                this.oterObj[2].transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                this.oterObj[3].SetActive(true);
                this.oterObj[4].SetActive(true);
                this.oterObj[5].SetActive(true);
                this.oterObj[6].SetActive(true);
                this.oterObj[7].SetActive(true);
                yield return new WaitForSeconds(3f);
                // Sends the same Target orders to slots 4 to 7 twice, before and after a 5 s
                // message, and then gives all four a fixed nextNord point.
                UnityRuntimeServices.Invoke(this.oterObj[4].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[5].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[6].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[7].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                this.MSG("コンピュータを積んだ。帰ろう", 5, 10);
                yield return new WaitForSeconds(5f);
                UnityRuntimeServices.Invoke(this.oterObj[4].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[5].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[6].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[7].GetComponent(this.UnitScript), "Target", new object[] { this.oterObj[0] }, typeof(MonoBehaviour));
                this.MSG("追手がかかった！", 4, 6);
                this.audio.clip = this.music_intense;
                this.audio.Play();
                yield return new WaitForSeconds(4f);
                this.MSG("私のコンピュータには指一本触れさせないぞ！", 7, 10);
                UnityRuntimeServices.Invoke(this.oterObj[4].GetComponent(this.UnitScript), "nextNord", new object[] { new Vector3(122, 306, 106) }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[5].GetComponent(this.UnitScript), "nextNord", new object[] { new Vector3(122, 306, 106) }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[6].GetComponent(this.UnitScript), "nextNord", new object[] { new Vector3(122, 306, 106) }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.oterObj[7].GetComponent(this.UnitScript), "nextNord", new object[] { new Vector3(122, 306, 106) }, typeof(MonoBehaviour));
                // Deactivates slots 11 to 19; with fewer than 20 entries in oterObj this throws
                // and ends the sequence.
                for (int i = 11; i < 20; i++)
                {
                    this.oterObj[i].SetActive(false);
                }
                yield return new WaitForSeconds(5f);
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 5))
            {
                // Same parent check as event 3, so the ending plays only after event 4 has
                // attached the carried object.
                if (this.oterObj[2].transform.parent != null)
                {
                    Debug.Log("Event 5 ,mission END");
                    UnityRuntimeServices.Invoke(this.oterObj[0].GetComponent(this.UnitScript), "ForcedHalt", new object[0], typeof(MonoBehaviour));
                    this.MSG("おかえりなさい。首尾はどう？", 4, 8);
                    yield return new WaitForSeconds(4f);
                    this.MSG("成功です。ちょっとした運動になりました", 5, 6);
                    yield return new WaitForSeconds(5f);
                    this.MSG("熱い紅茶をいれたわ。どうぞ", 4, 8);
                    yield return new WaitForSeconds(4f);
                    this.MSG("ありがとうございます。いただきます", 5, 6);
                    yield return new WaitForSeconds(5f);
                    this.MSG("私は先にデータをチェックするぞ！", 5, 10);
                    yield return new WaitForSeconds(5f);
                    this.MSG("まあ、そんなにせっかちにならなくても", 6, 8);
                    yield return new WaitForSeconds(6f);
                    this.MSG("（さて、今回のような出来事もこの戦争や歴史の流れを変えたりするのかな…？）", 8, 6);
                    // Waits 11 s after an 8 s message, leaving a 3 s pause before the ending
                    // starts.
                    yield return new WaitForSeconds(11f);
                    // Sets missionEnd before starting the ending so that later SR calls and Update
                    // do nothing; Bf_end receives false here.
                    this.missionEnd = true;
                    this.oterObj[10].SetActive(true);
                    UnityRuntimeServices.Invoke(this.oterObj[10].GetComponent("Bf_end"), "END", new object[] { false }, typeof(MonoBehaviour));
                }
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 6))
            {
                Debug.Log("Event 6");
                this.MSG("あの球体が人工知能「リーラ」のコアだ", 4, 10);
                yield return new WaitForSeconds(4f);
                this.MSG("もともとは宇宙輸送船の制御AIだ。輸送船は火星近くで沈没したそうだけどね", 6, 10);
                yield return new WaitForSeconds(6f);
                UnityRuntimeServices.Invoke(this.oterObj[0].GetComponent(this.UnitScript), "ForcedHalt", new object[0], typeof(MonoBehaviour));
                this.MSG("彼女自身は死んでるが旧文明の知識データが大量に詰まってるはずだ！", 6, 10);
                yield return new WaitForSeconds(6f);
                this.MSG("まさかあの馬鹿でかい球体を持って帰る気じゃ…", 5, 6);
                yield return new WaitForSeconds(5f);
                this.MSG("そうしたいが今回は時間がない。ターミナルに接続してデータをコピーしよう", 7, 10);
                yield return new WaitForSeconds(7f);
                UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[] { "リーラのターミナルにコンピュータを接続せよ！ ", 0 }, typeof(MonoBehaviour));
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 105))
            {
                // Ends the mission at once with no dialogue and passes true to Bf_end, unlike
                // event 5 and timeOut, which pass false.
                this.missionEnd = true;
                this.oterObj[10].SetActive(true);
                UnityRuntimeServices.Invoke(this.oterObj[10].GetComponent("Bf_end"), "END", new object[] { true }, typeof(MonoBehaviour));
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 303))
            {
                // Once-only message sequence guarded by flag slot 16.
                if (this.codeDOne[16] != 1)
                {
                    this.codeDOne[16] = 1;
                    this.MSG("街を制圧しました！", 4, 1);
                    yield return new WaitForSeconds(4f);
                    this.MSG("これでプレビュー版のミッションは完了です", 5, 1);
                    yield return new WaitForSeconds(5f);
                    this.MSG("いかがでしたか？感想をぜひコメント欄に残してください", 5, 1);
                    yield return new WaitForSeconds(5f);
                    this.MSG("ベータ版はいくつかのミッションを追加する予定です", 5, 1);
                    yield return new WaitForSeconds(5f);
                    this.MSG("ベータ版は11月1日公開予定です。ブログをチェックして下さい！", 5, 1);
                    yield return new WaitForSeconds(5f);
                }
            }
            else if (RuntimeServices.EqualityOperator(eventCode, 405))
            {
                // Counts every code 405 call, including calls that arrive while the mission is
                // live but start no sequence.
                this.Dc[5] = this.Dc[5] + 1;
                // Fires once, on the second or a later call. For example, call 1 gives Dc[5] = 1
                // and nothing runs; call 2 gives 2 and the block runs; calls 3 and 4 find the flag
                // set and skip it.
                if ((this.Dc[5] > 1) && (this.codeDOne[5] != 1))
                {
                    Debug.Log("prepare to advance");
                    this.codeDOne[5] = 1;
                    yield return new WaitForSeconds(15f);
                    // After a 15 s delay, releases the Airlock call that Start locked with true,
                    // hides the arrow marker and shows two messages. ForceSpread(0) is last.
                    UnityRuntimeServices.Invoke(this.CameraRaySC, "Airlock", new object[] { false }, typeof(MonoBehaviour));
                    this.MSG("航空支援が可能になりました", 5, 1);
                    this.ArrowOff();
                    yield return new WaitForSeconds(5f);
                    this.MSG("Rキーを押して敵のユニットをクリックすると攻撃できます", 5, 1);
                    yield return new WaitForSeconds(10f);
                    this.ForceSpread(0);
                }
                // Dc[5] is read again after the waits above, so any coroutine that reaches this
                // line while the count is exactly 5 runs the second-wave sequence. The fifth call
                // is the usual case.
                if (this.Dc[5] == 5)
                {
                    Debug.Log("2nd wave all dead");
                    yield return new WaitForSeconds(10f);
                    // Starts a BLUE spawn from slot 12, then waits 1 s before FCamera reads UL[6],
                    // so the spawned unit has time to register.
                    UnityRuntimeServices.Invoke(this.spamBox[12].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 2, 1, 2, 3, "BLUE", -1, -1, 6 }, typeof(MonoBehaviour));
                    yield return new WaitForSeconds(1f);
                    // Unused target slots are passed as null with duration 0; only the first pair,
                    // UL[6] for 4 s, and a second copy of it are filled.
                    this.FCamera("味方の中戦車が到着しました！", this.UL[6], 4, this.UL[6], 4, null, 0, null, 0, 1);
                    yield return new WaitForSeconds(20f);
                    this.MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！", 8, 1);
                    yield return new WaitForSeconds(30f);
                    UnityRuntimeServices.Invoke(this.spamBox[6].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 5, 4, "RED", -1, 0.1f, 7 }, typeof(MonoBehaviour));
                    UnityRuntimeServices.Invoke(this.spamBox[7].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 1, 0.6f, 4, 3, "RED", -1, 1, 8 }, typeof(MonoBehaviour));
                    yield return new WaitForSeconds(8f);
                    // Shows UL[7] and then UL[8] 4 s apart with the same caption, one per flank
                    // spawn started above.
                    this.FCamera("左翼・右翼から来襲！", this.UL[7], 4, null, 0, null, 0, null, 0, 1);
                    yield return new WaitForSeconds(4f);
                    this.FCamera("左翼・右翼から来襲！", this.UL[8], 4, null, 0, null, 0, null, 0, 1);
                }
            }
        }
    }

    /// <summary>
    /// Forwards text, duration and the third value unchanged to EventManager.OnlyMsg; EM must
    /// already be set by Start.
    /// </summary>
    public void MSG(string msg, object sec, object tati)
    {
        UnityRuntimeServices.Invoke(this.EM, "OnlyMsg", new object[] { msg, sec, tati }, typeof(MonoBehaviour));
    }

    /// <summary>
    /// Forwards a caption and up to four target and duration pairs to EventManager.Request2 in one
    /// call.
    /// </summary>
    public void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
    {
        UnityRuntimeServices.Invoke(this.EM, "Request2", new object[] { msg, tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie }, typeof(MonoBehaviour));
    }

    public void Register(object code, object unit)
    {
        // Stores a unit in UL under its code; a code outside 0 to 19 throws, and a later Register
        // with the same code overwrites the earlier unit.
        this.UL[RuntimeServices.UnboxInt32(code)] = (GameObject)RuntimeServices.Coerce(unit, typeof(GameObject));
    }

    public void ForceSpread(object i)
    {
        // Unboxes the index and calls ForceGO on that nordS entry's nordSpread component.
        UnityRuntimeServices.Invoke(this.nordS[RuntimeServices.UnboxInt32(i)].GetComponent("nordSpread"), "ForceGO", new object[0], typeof(MonoBehaviour));
    }

    public void ArrowOn(Vector3 pos)
    {
        this.oterObj[1].SetActive(true);
        // pos is a value-type copy, so forcing y to 300 does not change the caller's vector.
        pos.y = 300;
        this.oterObj[1].transform.position = pos;
    }

    public void ArrowOff()
    {
        this.oterObj[1].SetActive(false);
    }

    /// <summary>
    /// Acts only when phase is exactly 2; any other value leaves phase unchanged.
    /// </summary>
    public void GoPhase()
    {
        if (this.phase == 2)
        {
            this.phase = 2.5f;
            Debug.Log("oui!");
        }
    }

    /// <summary>
    /// Same ending as event 5 without dialogue: sets missionEnd, activates slot 10 and passes false
    /// to Bf_end.
    /// </summary>
    public void timeOut()
    {
        this.missionEnd = true;
        this.oterObj[10].SetActive(true);
        UnityRuntimeServices.Invoke(this.oterObj[10].GetComponent("Bf_end"), "END", new object[] { false }, typeof(MonoBehaviour));
    }

    public void Spam()
    {
        // Picks a pattern from 1 to 5. For example, a draw of 2.7 rounds to 3 and 5.4 rounds to 5.
        // Mathf.Round rounds halves to even, so a draw of exactly 0.5 gives 0 and matches no
        // branch.
        float roll = Mathf.Round(UnityEngine.Random.Range(0.5f, 5.4f));
        // Each difficulty has five hard-coded spawn calls on spamBox[0]; a nanido outside 1 to 3
        // spawns nothing and leaves totalSpam unchanged.
        if (nanido == 1)
        {
            float pick = roll;
            if (pick == 1f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 1, 1, 4, 5, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                // Each branch adds its own fixed amount to totalSpam after the spawn call.
                this.totalSpam += 4;
            }
            else if (pick == 2f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 0, 0.2f, 4, 5, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 4;
            }
            else if (pick == 3f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 0, 0.5f, 4, 5, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 4;
            }
            else if (pick == 4f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 4, 5, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 4;
            }
            else if (pick == 5f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.8f, 4, 5, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 4;
            }
        }
        else if (nanido == 2)
        {
            float pick = roll;
            if (pick == 1f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 1, 1, 5, 3, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 5;
            }
            else if (pick == 2f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 0, 0.3f, 5, 3, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 5;
            }
            else if (pick == 3f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 0, 0.7f, 3, 3, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 3;
            }
            else if (pick == 4f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 5, 3, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 3;
            }
            else if (pick == 5f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.7f, 5, 3, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 5;
            }
        }
        else if (nanido == 3)
        {
            float pick = roll;
            if (pick == 1f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 3, 0.9f, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 5;
            }
            else if (pick == 2f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 2, 0, 0.7f, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 5;
            }
            else if (pick == 3f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 0, 0.6f, 3, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 3;
            }
            else if (pick == 4f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 0, 0, 1, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 2;
            }
            else if (pick == 5f)
            {
                UnityRuntimeServices.Invoke(this.spamBox[0].GetComponent("unitSpamBox"), "Spam", new object[] { 1, 2, 0.4f, 5, 2, "RED", 101, 1, -1 }, typeof(MonoBehaviour));
                this.totalSpam += 5;
            }
        }
    }

    public void Nanido(object n)
    {
        // Unboxes the difficulty from object and logs it; the next Spam call uses the new value.
        this.nanido = RuntimeServices.UnboxInt32(n);
        Debug.Log(RuntimeServices.op_Addition("nanido:", this.nanido));
    }

    public void Main()
    {
    }
}
