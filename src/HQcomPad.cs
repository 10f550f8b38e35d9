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


	var b = Aicon.color;
	b.a = 0.2f;
	Aicon.color = b;
	var i = Bicon.color;
	i.a = 0.2f;
	Bicon.color = i;
	var o = Cicon.color;
	o.a = 0.2f;
	Cicon.color = o;
	
	if(Rnum >= nanido_cost[nanido].z){
	 var j = 1;
	 var r = Cicon.color;
	 r.a = j;
	 Cicon.color = r;
	}

	if(Rnum >= nanido_cost[nanido].y){
	 var s = 1;
	 var t = Bicon.color;
	 t.a = s;
	 Bicon.color = t;
	}

	if(Rnum >= nanido_cost[nanido].x){
	 var u =1;
	 var v = Aicon.color;
	 v.a = u;
	 Aicon.color = v;
	}

    }

    public virtual void Btn(object i)
    {
	switch(System.Convert.ToInt32(i)){
	 case 1:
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
