/*
 * Runs a short scripted opening. Start is a coroutine: it finds the EventManager component on this
 * object, the Camera child of the PL object and that camera's CameraRay script, waits briefly, and
 * calls Airlock(true) and Artlock(true). Two seconds later it shows one message through MSG. MSG
 * hands the text, duration and third argument to EventManager's OnlyMsg coroutine.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections;


  public class customEventManager107 : MonoBehaviour {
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

    public IEnumerator Start () {

      lastSpamTime=-8+Time.time;
      
      EM=transform.GetComponent("EventManager");
      PLCamera = GameObject.Find("PL").transform.Find("Camera");
	   
   	 	 CameraRaySC = PLCamera.GetComponent("CameraRay");
      PL = GameObject.Find("PL");

       // The CameraRay calls below run only after this 0.1 second delay, not in the same frame as
       // the lookups above.
       yield return new WaitForSeconds(0.1f);

      CameraRaySC.Airlock(true);
      CameraRaySC.Artlock(true);
      yield return new WaitForSeconds(2);

      MSG("ゲーム情報を確認できます。家やコンピュータ、ユニットをクリックして下さい",5,1);

      
    }

    public void Update () {
     
    }

    
    public void MSG(string msg, object sec, object tati){
      // EM is dynamic, so OnlyMsg is resolved at run time and sec and tati keep their runtime
      // types. EM starts the coroutine, so the coroutine belongs to EM's object rather than this
      // one.
      EM.StartCoroutine(EM.OnlyMsg(msg, (dynamic)sec, (dynamic)tati));
    } 

}
