/*
 * Scripts a mission. Start calls Airlock and Artlock on CameraRay with true for sixty seconds.
 * Update spawns an enemy wave every few seconds while fewer than nextWave spawned enemies remain
 * alive. SR reacts to numbered event codes with messages, camera requests and scripted spawns.
 * Code 101 raises dead, which lowers the alive count that Update checks. Register fills UL so that
 * camera requests can target particular units. nanido, set through Nanido, chooses both the spawn
 * interval from intervalTime and the pattern set in Spam. timeOut sets missionEnd, which stops
 * both spawning and event handling.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections;


  public class customEventManagerORIGINAL : MonoBehaviour {
    private dynamic EM;
    private dynamic PLCamera;
    private dynamic PL;
    public GameObject[] spamBox = new GameObject[10];
    public GameObject[] nordS = new GameObject[10];
    public GameObject[] oterObj = new GameObject[10];
    private int[] Dc = new int[50];
    private int[] codeDOne = new int[20];
    private GameObject[] UL = new GameObject[20];
    private int CT;
    private dynamic CameraRaySC;
    private dynamic SymbolSC;

    private string UnitScript = "movementManager";
    private float phase;

    private float lastSpamTime;

    private int totalSpam;
    private int dead;
    private int maxUnit = 20;
    private int nextWave = 15;
    private int nanido = 2;
    

    public int[] intervalTime = new int[4];

    private bool missionEnd;

    /// <summary>
    /// Time of the last wave check in Update, used to allow at most one check every three seconds.
    /// </summary>
    private float lastCheck;

    /* code
     * 101:UnitDestroyed
     * 303:3 place all occupy
    */

    public IEnumerator Start () {
      // Both timers start eight seconds in the past. The first check therefore passes in Update's
      // first frame, and the first wave spawns at once if intervalTime[nanido] is eight or less.
      lastSpamTime=lastCheck=-8+Time.time;
      
      EM=transform.GetComponent("EventManager");
      PLCamera = GameObject.Find("PL").transform.Find("Camera");
	   
   	  CameraRaySC = PLCamera.GetComponent("CameraRay");
      PL = GameObject.Find("PL");
      
      yield return new WaitForSeconds(0.1f);

      CameraRaySC.Airlock(true);
      CameraRaySC.Artlock(true);

      // After this wait both modes are unlocked again, but code 405 in SR can unlock Airlock
      // earlier.
      yield return new WaitForSeconds (60);

      CameraRaySC.Airlock(false);
      CameraRaySC.Artlock(false);
    }

    public void Update () {
      if(!missionEnd && lastCheck+3 < Time.time)
      {
        lastCheck = Time.time;

        // totalSpam minus dead is the alive count. Example: with totalSpam 15 and dead 3, 12 < 15,
        // so a wave spawns if intervalTime[nanido] seconds have passed since the last one. nanido
        // must lie in 0..3 because intervalTime has four entries.
        if(((totalSpam-dead) < nextWave) && lastSpamTime+intervalTime[nanido] < Time.time)
        {
          Debug.Log("Add unit");
          lastSpamTime = Time.time;
          Spam();
        }
      }

    }


    /// <summary>
    /// Callers must start SR with StartCoroutine for its waits to run. code goes through
    /// Convert.ToInt32, so any boxed number works. Codes not listed, and every code after
    /// missionEnd, do nothing.
    /// </summary>
    public IEnumerator SR(object code, GameObject OBJ){
      if(missionEnd){

      }else{
        switch(Convert.ToInt32(code)){

          case 1:
          break;

          case 101:
            // Each 101 counts one dead enemy, which makes room for Update's next wave.
            dead++;
          break;

          case 303:

          //街を制圧した
          if(codeDOne[16] != 1)
          {
            // codeDOne[16] is set before the first wait, so a repeat 303 is ignored, even one that
            // arrives while these messages are still showing.
            codeDOne[16] = 1;
        
            MSG("街を制圧しました！",4,1);
            // Each wait equals the duration of the message before it, so the messages appear one
            // after another.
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
          // Dc[5] counts 405 events. The second one starts the advance sequence, and from the
          // fifth on each one starts the reinforcement sequence.
          Dc[5]+=1;

          //前線まで前進しなさい
          if(Dc[5] > 1 && codeDOne[5] != 1)
          {
              Debug.Log("prepare to advance");
              codeDOne[5] = 1;
        
              yield return new WaitForSeconds(15);
              // Only Airlock is unlocked here; Artlock stays as Start left it.
              CameraRaySC.Airlock(false);
              MSG("航空支援が可能になりました",5,1);
              ArrowOff();

              yield return new WaitForSeconds(5);

              MSG("Rキーを押して敵のユニットをクリックすると攻撃できます",5,1);


              yield return new WaitForSeconds(10);

              // Sends the first nordSpread node forward.
              ForceSpread(0);
          }

          if(Dc[5] > 4){
            Debug.Log("2nd wave all dead");

            yield return new WaitForSeconds(10);

            ((dynamic)spamBox[12].GetComponent("unitSpamBox")).Spam(2,2,1,2,3,"BLUE",-1,-1,6);
            // UL[6] is read one second after this spawn, and UL entries are filled only through
            // Register.
            yield return new WaitForSeconds(1);

  	        // The first two target slots both point at UL[6]. The other two are null with zero
  	        // seconds.
  	        FCamera("味方の中戦車が到着しました！",UL[6],4,UL[6],4,null,0,null,0,1);
            yield return new WaitForSeconds(20);

            MSG("敵は３方向から総攻撃を準備しているようです！防備を固めてください！",8,1);
            yield return new WaitForSeconds(30);

            ((dynamic)spamBox[6].GetComponent("unitSpamBox")).Spam(0,0,1,5,4,"RED",-1,0.1f,7);
            ((dynamic)spamBox[7].GetComponent("unitSpamBox")).Spam(2,1,0.6f,4,3,"RED",-1,1,8);

            // The last spawn arguments, 7 and 8, equal the UL indexes focused below, one every
            // four seconds.
            yield return new WaitForSeconds(8);
            FCamera("左翼・右翼から来襲！",UL[7],4,null,0,null,0,null,0,1);
            yield return new WaitForSeconds(4);
            FCamera("左翼・右翼から来襲！",UL[8],4,null,0,null,0,null,0,1);
          } 
          break;
        }
      }
    }


    public void MSG(string msg, object sec, object tati){
      EM.StartCoroutine(EM.OnlyMsg(msg, (dynamic)sec, (dynamic)tati));
    } 

    /// <summary>
    /// Every argument goes unchanged to EM.Request2, which is resolved at run time.
    /// </summary>
    public void FCamera(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie){
      EM.Request2(msg, (dynamic)tgt1, (dynamic)sec1, (dynamic)tgt2, (dynamic)sec2, (dynamic)tgt3, (dynamic)sec3, (dynamic)tgt4, (dynamic)sec4, (dynamic)tatie);
    } 

    public void Register(object code, object unit){
        // code is the UL index, so it must lie in 0..19. A repeated code overwrites the earlier
        // unit, and unit must be a GameObject or the cast throws.
        UL[Convert.ToInt32(code)] = (GameObject)unit;
    }

    /// <summary>
    /// i indexes nordS, and the nordSpread component found there must offer ForceGO.
    /// </summary>
    public void ForceSpread(object i){
      ((dynamic)nordS[Convert.ToInt32(i)].GetComponent("nordSpread")).ForceGO();
    }

    public void ArrowOn(Vector3 pos){

      oterObj[1].SetActive(true);

      // pos is a struct copy, so forcing its height to 300 leaves the caller's vector unchanged.
      pos.y=300;

      oterObj[1].transform.position = pos;
    } 
    public void ArrowOff(){
      oterObj[1].SetActive(false);
    } 

    public void GoPhase(){
      // Only a phase of exactly 2 moves to 2.5; any other value is left as it is.
      if(phase == 2){
        phase = 2.5f;
        Debug.Log("oui!");
      }
    }

    public void timeOut(){
      // missionEnd is set first, so Update and SR stop acting before oterObj[1] is shown and its
      // Bf_end END(false) coroutine starts.
      missionEnd = true;
      oterObj[1].SetActive(true);
      ((dynamic)oterObj[1].GetComponent("Bf_end")).StartCoroutine(((dynamic)oterObj[1].GetComponent("Bf_end")).END(false));
    }

    

    public void Spam(){

      // Rounding Range(0.5, 5.4) gives 1 to 5: 0.7 becomes 1 and 5.3 becomes 5. Mathf.Round takes
      // halves to the even number, so 2.5 becomes 2. An exact 0.5 becomes 0, which matches no case
      // and spawns nothing.
      int roll = (int)Mathf.Round(UnityEngine.Random.Range (0.5f,5.4f));

      // A nanido outside 1..3 spawns nothing, but Update has already reset lastSpamTime.
      switch(nanido){
        // Every branch spawns from spamBox[0] with code 101, so these enemies' deaths can reach
        // SR's dead counter. totalSpam grows by the amount written in that branch.
        case 1:
          switch(roll){
            case 1:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,1,1,4,5,"RED",101,1,-1);
              totalSpam += 4;
              break;
            case 2:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,0,0.2f,4,5,"RED",101,1,-1);
              totalSpam += 4;
              break;
            case 3:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,0,0.5f,4,5,"RED",101,1,-1);
              totalSpam += 4;
              break;
            case 4:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(0,0,1,4,5,"RED",101,1,-1);
              totalSpam += 4;
              break;
            case 5:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,2,0.8f,4,5,"RED",101,1,-1);
              totalSpam += 4;
              break;
          }
        break;
        case 2:
          switch(roll){
            case 1:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,1,1,5,3,"RED",101,1,-1);
              totalSpam += 5;
              break;
            case 2:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,1,0.6f,5,3,"RED",101,1,-1);
              totalSpam += 5;
              break;
            case 3:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,0,0.7f,3,3,"RED",101,1,-1);
              totalSpam += 3;
              break;
            case 4:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(0,0,1,5,3,"RED",101,1,-1);
              totalSpam += 3;
              break;
            case 5:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,2,0.6f,5,3,"RED",101,1,-1);
              totalSpam += 5;
              break;

          }
        break;
        case 3:
          switch(roll){
            case 1:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,3,0.9f,4,2,"RED",101,1,-1);
              totalSpam += 4;
              break;
            case 2:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,0,0.7f,5,2,"RED",101,1,-1);
              totalSpam += 5;
              break;
            case 3:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(2,3,0.6f,3,2,"RED",101,1,-1);
              totalSpam += 5;
              break;
            case 4:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(0,0,1,5,2,"RED",101,1,-1);
              totalSpam += 2;
              break;
            case 5:
              ((dynamic)spamBox[0].GetComponent("unitSpamBox")).Spam(1,2,0.4f,4,2,"RED",101,1,-1);
              totalSpam += 4;
              break;
          }
        break;

      }

    }

    public void Nanido(object n){
      // Besides choosing the Spam pattern set, nanido indexes intervalTime in Update, so only 1..3
      // both spawn and stay in range.
      nanido = Convert.ToInt32(n);
      Debug.Log("nanido:"+nanido);
    }

}
