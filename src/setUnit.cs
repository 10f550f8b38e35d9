/*
 * Manages one panel for choosing how many of five unit kinds to bring, capped at unitLimit.
 * Unum[0] to Unum[4] are per-kind counters and Unum[5] shows a name, while unitAll tracks the sum
 * of the counters. Button clicks reach UnitNum, which checks the cap and forwards the request to
 * the Bf component on the parent. The accepted change comes back through UnitNumDis, which updates
 * the counter and the total. Move shifts the panel and every button and counter together.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class setUnit : MonoBehaviour
{
    public GameObject[]  Btn = new GameObject[10];
    public GameObject[]  Unum = new GameObject[6];
    public int moveX = 30;
    public int moveY = 30;
    /// <summary>
    /// Identifies this panel in calls to Bf; it is set by SetIcon.
    /// </summary>
    private int CN;
    private float oriX;
    private float oriY;
    private float orisizeX;
    private float orisizeY;
    private int unitAll = 0;
    public int unitLimit = 10;

    public virtual void Start()
    {

    }
	
    public virtual void SetIcon(object icon, object num)
    {
	guiTexture.texture = (Texture)icon;
	CN = System.Convert.ToInt32(num);
    }
	
    public virtual void SetCname(object cname)
    {
	Unum[5].guiText.text = (string)cname;
    }
	
    public virtual void SetInitialUnit(object inf, object lt, object mt, object ht, object at, object ul)
    {      
      ((setUnitP)Unum[0].GetComponent("setUnitP")).SetNum(inf);
      ((setUnitP)Unum[1].GetComponent("setUnitP")).SetNum(lt);
      ((setUnitP)Unum[2].GetComponent("setUnitP")).SetNum(mt);
      ((setUnitP)Unum[3].GetComponent("setUnitP")).SetNum(ht);
      ((setUnitP)Unum[4].GetComponent("setUnitP")).SetNum(at);
      unitLimit = System.Convert.ToInt32(ul);
      // The total is rebuilt from the five starting counts: for example 3+2+0+1+0 gives 5, shown
      // as 5/10 for a limit of 10.
      unitAll = System.Convert.ToInt32(inf) + System.Convert.ToInt32(lt) + System.Convert.ToInt32(mt) + System.Convert.ToInt32(ht) + System.Convert.ToInt32(at);
      Unum[6].guiText.text = unitAll + "/" + unitLimit;
    }

    public virtual void Update()
    {	
    }
			
    public virtual void Move(object moveX, object moveY)
    {
	 // The current inset is read on each call, so moves add up: two moves of (30,0) shift the
	 // panel 60 pixels right.
	 oriX = guiTexture.pixelInset.x;
         oriY = guiTexture.pixelInset.y;
	 orisizeX = guiTexture.pixelInset.width;
	 orisizeY = guiTexture.pixelInset.height;

         guiTexture.pixelInset = new Rect(oriX + System.Convert.ToSingle(moveX),oriY + System.Convert.ToSingle(moveY),orisizeX ,orisizeY);
	 
	
	for(var i=0; i<Btn.Length; i++){
	  ((setUnitP)Btn[i].GetComponent("setUnitP")).Move(moveX,moveY);
	}
        
	for(var k=0; k<Unum.Length; k++){
	  ((setUnitP)Unum[k].GetComponent("setUnitP")).Move(moveX,moveY);
	}
    }
	
    public virtual void UnitNum(object ucode, object num)
    {
	Debug.Log(unitAll);
	// An add of 1 is forwarded only below the limit; any other value counts as a removal and is
	// forwarded only while the total is above zero. At 10/10 an add is dropped but a removal still
	// goes through.
	if (System.Convert.ToInt32(num) == 1){
	  if (unitAll < unitLimit){
	   ((Bf)transform.parent.GetComponent("Bf")).unitAdd(CN,ucode,num);
	  }
	}
	else{
	  if(unitAll >0){
	   ((Bf)transform.parent.GetComponent("Bf")).unitAdd(CN,ucode,num);
	  }
	}
    }

    /// <summary>
    /// Applies a change that Bf accepted: the kind's counter and unitAll both move by num, so the
    /// displayed total stays in step.
    /// </summary>
    public virtual void UnitNumDis(object ucode, object num)
    {
      ((setUnitP)Unum[System.Convert.ToInt32(ucode)].GetComponent("setUnitP")).AddNum(num);
      unitAll = unitAll + System.Convert.ToInt32(num);
      Unum[6].guiText.text = unitAll + "/" + unitLimit;
	
    }

    public virtual void SetUnitNum(object ucode, object num)
    {
      ((setUnitP)Unum[System.Convert.ToInt32(ucode)].GetComponent("setUnitP")).SetNum(num);
    }
	
}
