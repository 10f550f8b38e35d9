/*
 * Shows a pad of three options that each cost reactors, and greys out the ones the player cannot
 * afford. AskRnum must run before Btn: its first call finds the reactorHQ component, reads the
 * level into nanido and writes that level's three costs into the labels. Every call then re-reads
 * the reactor count and sets each icon's alpha to 1 if the count covers its cost, otherwise to
 * 0.2. Btn uses that alpha as the affordability test, spends the cost through KillR, starts
 * reactorHQ's Spam coroutine with the option number and hides the pad.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HQcomPad : MonoBehaviour
{
    public GUIText  Acost;
    public GUIText  Bcost;
    public GUIText  Ccost;
    public GUITexture  Aicon;
    public GUITexture  Bicon;
    public GUITexture  Cicon;
    private int  nanido = 2;
    /// <summary>
    /// Costs per level, indexed by nanido, with x, y and z for options 1, 2 and 3; with the default
    /// length of 4, the level must be 0 to 3.
    /// </summary>
    public Vector3[] nanido_cost = new Vector3[4];
    public GameObject[] unit = new GameObject[6];
    

    private bool  initial;
    private GameObject  Rdetector;
    private Component RdetectorSC;

    private int Rnum;
    
    public virtual void Start()
    {
	transform.parent = null;
	transform.position = new Vector3(0.5f,0.5f,15);
	RdetectorSC = GameObject.Find("HQreactorDetecter").GetComponent("reactorHQ");
    }
	
    public virtual void Update()
    {	
    }

    public virtual void AskRnum()
    {
	if(!initial){
	
	 Rdetector = GameObject.Find("HQreactorDetecter");
	 RdetectorSC = Rdetector.GetComponent("reactorHQ");
	 transform.parent = null;
	 transform.position = new Vector3(0.5f,0.5f,15);

	 nanido = ((reactorHQ)RdetectorSC).ReturnLVL();
	

	 Acost.text = nanido_cost[nanido].x.ToString();
	 Bcost.text = nanido_cost[nanido].y.ToString();
	 Ccost.text = nanido_cost[nanido].z.ToString();
	 initial = true;
	}
	
	Rnum = ((reactorHQ)RdetectorSC).ReturnRnum();
	Debug.Log("we got " + Rnum + " reactor(s)");


	var aColor = Aicon.color;
	aColor.a = 0.2f;
	Aicon.color = aColor;
	var bColor = Bicon.color;
	bColor.a = 0.2f;
	Bicon.color = bColor;
	var cColor = Cicon.color;
	cColor.a = 0.2f;
	Cicon.color = cColor;
	
	// Example: with costs (2,4,6) and Rnum 4, C stays at 0.2 while B and A become fully opaque.
	if(Rnum >= nanido_cost[nanido].z){
	 var color = Cicon.color;
	 color.a = 1;
	 Cicon.color = color;
	}

	if(Rnum >= nanido_cost[nanido].y){
	 var color = Bicon.color;
	 color.a = 1;
	 Bicon.color = color;
	}

	if(Rnum >= nanido_cost[nanido].x){
	 var color = Aicon.color;
	 color.a = 1;
	 Aicon.color = color;
	}

    }

    public virtual void Btn(object i)
    {
	switch(System.Convert.ToInt32(i)){
	 case 1:
	  // Only AskRnum sets alpha to exactly 1, and only when the count covered the cost, so
	  // clicking an unaffordable option does nothing.
	  if(Aicon.color.a == 1){
	   ((reactorHQ)RdetectorSC).KillR(nanido_cost[nanido].x);
 	   ((reactorHQ)RdetectorSC).StartCoroutine(((reactorHQ)RdetectorSC).Spam(i));
	   gameObject.SetActive(false);
          }
	  break;

	 case 2:
	  if(Bicon.color.a == 1){
	   ((reactorHQ)RdetectorSC).KillR(nanido_cost[nanido].y);
 	   ((reactorHQ)RdetectorSC).StartCoroutine(((reactorHQ)RdetectorSC).Spam(i));
	   gameObject.SetActive(false);
	  }
	  break;

	 case 3:
	  if(Cicon.color.a == 1){
	   ((reactorHQ)RdetectorSC).KillR(nanido_cost[nanido].z);
 	   ((reactorHQ)RdetectorSC).StartCoroutine(((reactorHQ)RdetectorSC).Spam(i));
	   gameObject.SetActive(false);
	  }
	  break;
        }
    }
}
