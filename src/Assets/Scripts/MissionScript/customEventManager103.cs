/*
 * Runs a timed mission: it opens by locking the camera's air and artillery controls and later
 * unlocks them. During play it keeps topping up enemy waves at the chosen difficulty, and it
 * reacts to numeric event codes sent to SR by spawning scripted reinforcements, showing messages
 * or ending the mission. Update and SR share the spawn and death counters. Setting missionEnd
 * stops both spawning and event handling.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class customEventManager103 : MonoBehaviour
{
    /// <summary>
    /// Event manager component, reached through dynamic calls; MSG and FCamera hand their text and
    /// camera requests to it.
    /// </summary>
    private dynamic EM;

    private dynamic PLCamera;
    private object PL;

    public GameObject[] spamBox = new GameObject[10];
    public GameObject[] nordS = new GameObject[10];
    public GameObject[] oterObj = new GameObject[10];
    
    /// <summary>
    /// Per-code counters; only slot 5 is used, counting code 405 reports.
    /// </summary>
    private int[] Dc = new int[50];
    /// <summary>
    /// Once-only flags: slot 5 is set by code 405 and slot 16 by code 303.
    /// </summary>
    private int[] codeDOne = new int[20];
    
    /// <summary>
    /// Units stored by Register, indexed by the code they were registered with.
    /// </summary>
    private GameObject[] UL = new GameObject[20];
    
    private int CT;
    
    private dynamic CameraRaySC;
    private object SymbolSC;
    private string UnitScript = "movementManager";
    
    public int maxUnit = 20;
    
    /// <summary>
    /// Highest number of spawned enemies still alive before Update stops adding waves.
    /// </summary>
    public int nextWave = 15;
    
    public  int nanido = 2;
    /// <summary>
    /// Seconds between waves, indexed by nanido, so nanido must stay within 0–3.
    /// </summary>
    public  int[] intervalTime = new int[4];
    
    private float phase;
    
    private bool missionEnd;

    private dynamic lastSpamTime;
    private int totalSpam;
    private int dead;
    
    private dynamic lastCheck;

    public virtual IEnumerator Start()
    {
        // Back-dated by 8 seconds so the first Update check runs at once and a wave can spawn as
        // soon as the interval allows.
        lastSpamTime = lastCheck = Time.time - 8;
        EM = transform.GetComponent("EventManager");
        PLCamera = GameObject.Find("PL").transform.Find("Camera");
        CameraRaySC = PLCamera.GetComponent("CameraRay");
        
        PL = GameObject.Find("PL");

        yield return new WaitForSeconds(0.1f);

        // Both camera controls stay locked for about 60 seconds (0.1 + 5 + 55), with the opening
        // message shown after about 5 seconds.
        CameraRaySC.Airlock(true);
        CameraRaySC.Artlock(true);
        yield return new WaitForSeconds(5);

        MSG("攻撃開始！帝国軍を蹴散らせ！", 5,6);

        yield return new WaitForSeconds(55);

        CameraRaySC.Airlock(false);
        CameraRaySC.Artlock(false);
    }

    public virtual void Update ()
    {
        // Throttled to one check every 3 seconds.
        if (!missionEnd && lastCheck + 3 < Time.time)
        {
            lastCheck = Time.time;

            // Alive count is totalSpam minus dead. Example with nanido 2 (4 per wave) and nextWave
            // 15: waves bring totalSpam to 4, 8, 12, 16, then spawning pauses until at least two
            // deaths make 16 − dead < 15.
            if (totalSpam-dead < nextWave && lastSpamTime + intervalTime[nanido] < Time.time)
            {
                Debug.Log("Add unit");
                lastSpamTime = Time.time;
                Spam();
            }
        }
    }

    public virtual IEnumerator SR(object code, GameObject OBJ)
    {
        if(!missionEnd)
        {
			// code is an object, so each case matches only a boxed int of that value.
			switch(code)
			{
				case 1:
					yield break;
				case 101: // enemy dead
					// Code 101 is the same code Spam passes to every enemy wave.
					dead ++;
				break;
				case 102:
					missionEnd = true;
					// oterObj[1] is the same object ArrowOn and ArrowOff move and toggle.
					oterObj[1].SetActive(true);
					((dynamic)oterObj[1].GetComponent("Bf_end")).StartCoroutine(((dynamic)oterObj[1].GetComponent("Bf_end")).END(true));
				break;
				case 103:
					missionEnd = true;
					oterObj[1].SetActive(true);
					((dynamic)oterObj[1].GetComponent("Bf_end")).StartCoroutine(((dynamic)oterObj[1].GetComponent("Bf_end")).END(false));
				break;
				
				case 303:
					// The flag makes the closing message sequence play only once.
					if(codeDOne[16]!=1)
					{
						codeDOne[16]=1;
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
					Dc[5]++;
					// On the second 405 report the air lock opens, the arrow hides and spreading
					// group 0 is forced forward, once.
					if(Dc[5]>1 && codeDOne[5]!=1)
					{
						Debug.Log("prepare to advance");
						codeDOne[5]=1;
						yield return new WaitForSeconds(15);
						CameraRaySC.Airlock(false);
						MSG("航空支援が可能になりました",5,1);
						ArrowOff();
						yield return new WaitForSeconds(5);
						MSG("Rキーを押して敵のユニットをクリックすると攻撃できます",5,1);
						yield return new WaitForSeconds(10);
						ForceSpread(0);
					}
					// Unlike the block above, this has no once-only flag, so it runs again on
					// every 405 report from the fifth onward.
					if(Dc[5]>4)
					{
						Debug.Log("2nd wave all dead");
						yield return new WaitForSeconds(10);
						((dynamic)spamBox[12].GetComponent("unitSpamBox")).Spam(2,2,1,2,3,"BLUE",-1,-1,6);
						yield return new WaitForSeconds(1);
						FCamera("味方の中戦車が到着しました！",UL[6],4,UL[6],4,null,0,null,0,1);
						yield return new WaitForSeconds(20);
						MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！",8,1);
						yield return new WaitForSeconds(30);
						((dynamic)spamBox[6].GetComponent("unitSpamBox")).Spam(0,0,1,5,4,"RED",-1,0.1f,7);
						((dynamic)spamBox[7].GetComponent("unitSpamBox")).Spam(2,1,0.6f,4,3,"RED",-1,1,8);
						yield return new WaitForSeconds(8);
						FCamera("左翼・右翼から来襲！",UL[7],4,null,0,null,0,null,0,1);
						yield return new WaitForSeconds(4);
						FCamera("左翼・右翼から来襲！",UL[8],4,null,0,null,0,null,0,1);
						
					}
				break;
			}
                                
		}
		
    }

    public virtual void MSG(string msg, object sec, object tati)
    {
        // The message coroutine runs on EM, not on this component.
        EM.StartCoroutine(EM.OnlyMsg(msg,sec,tati));
    }

    public virtual void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
    {
        EM.Request2(msg,tgt1,sec1,tgt2,sec2,tgt3,sec3,tgt4,sec4,tatie);
    }

    public virtual void Register(object code, object unit)
    {
        // code must be a boxed int within 0–19, the size of UL.
        UL[(int)code] = (GameObject)unit;
    }

    public virtual void ForceSpread(object i)
    {
        ((dynamic)nordS[(int)i].GetComponent("nordSpread")).ForceGO();
    }

    public virtual void ArrowOn(Vector3 pos)
    {
        oterObj[1].SetActive(true);
        // The arrow is shown at a fixed height of 300; pos is a struct copy, so the caller's
        // vector keeps its own y.
        pos.y = 300;
        oterObj[1].transform.position = pos;
    }

    public virtual void ArrowOff()
    {
        oterObj[1].SetActive(false);
    }

    public virtual void GoPhase()
    {
        // Only phase 2 advances, to 2.5; any other phase is left unchanged.
        switch(phase)
        {
            case 2:
                phase = 2.5f;
                Debug.Log("oui!");
            break;
        }
    }

    public virtual void timeOut()
    {
        // Same ending as event code 103.
        missionEnd = true;
        oterObj[1].SetActive(true);
        ((dynamic)oterObj[1].GetComponent("Bf_end")).StartCoroutine(((dynamic)oterObj[1].GetComponent("Bf_end")).END(false));
    }

    public virtual void Spam() // lv1-3
    {
        // Random values from 0.5 to 5.4 round to 1–5 and pick one of five spawn variants; a value
        // that rounds outside that range matches no case and spawns nothing.
        float rn = Mathf.Round(Random.Range(0.5f,5.4f));

        switch(nanido)
        {
            case 1: // easy
                switch(rn)
                {
                    case 1:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,1,1,3,5,"RED",101,1,-1);
                        // The amount added always equals the unit count passed as the fourth
                        // argument: 3 on easy, 4 on normal, 5 on hard.
                        totalSpam += 3;
                    break;
                    case 2:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(0,0,1,3,5,"RED",101,1,-1);
                        totalSpam += 3;
                    break;
                    case 3:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,0,0.5f,3,5,"RED",101,1,-1);
                        totalSpam += 3;
                    break;
                    case 4:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,1,1,3,5,"RED",101,1,-1);
                        totalSpam += 3;
                    break;
                    case 5:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,2,0.8f,3,5,"RED",101,1,-1);
                        totalSpam += 3;
                    break;
                    
                }
            break;
            case 2: // normal
                switch(rn)
                {
                    case 1:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,1,1,4,3,"RED",101,1,-1);
                        totalSpam += 4;
                    break;
                    case 2:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,1,0.4f,4,3,"RED",101,1,-1);
                        totalSpam += 4;
                    break;
                    case 3:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,0,0.7f,4,3,"RED",101,1,-1);
                        totalSpam += 4;
                    break;
                    case 4:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,0,0.5f,4,3,"RED",101,1,-1);
                        totalSpam += 4;
                    break;
                    case 5:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(0,0,1,4,3,"RED",101,1,-1);
                        totalSpam += 4;
                    break;
                }
            break;
            case 3: // hard
                switch(rn)
                {
                    case 1:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,3,0.7f,5,2,"RED",101,1,-1);
                        totalSpam += 5;
                    break;
                    case 2:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,0,0.6f,5,2,"RED",101,1,-1);
                        totalSpam += 5;
                    break;
                    case 3:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,3,0.6f,5,2,"RED",101,1,-1);
                        totalSpam += 5;
                    break;
                    case 4:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,2,1,5,2,"RED",101,1,-1);
                        totalSpam += 5;
                    break;
                    case 5:
                        ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,2,0.4f,5,2,"RED",101,1,-1);
                        totalSpam += 5;
                    break;
                    
                }
                
            break;
        }
    }

    public virtual void Nanido(object n)
    {
        // n must be a boxed int; Spam handles 1–3, and Update reads intervalTime with it.
        nanido = (int)n;
        Debug.Log("nanido:"+nanido);
    }
}
