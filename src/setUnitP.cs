/*
 * Acts as either a count label or an up/down button inside a setUnit panel, chosen by txt. A
 * button reports a press to the parent setUnit as UnitNum(Ucode, 1) or UnitNum(Ucode, -1). A label
 * holds the count Unum and redraws it on AddNum or SetNum. Move shifts a texture's pixel inset or
 * a label's pixel offset by the given amount.
 */
using UnityEngine;

[System.Serializable]
public class setUnitP : MonoBehaviour
{
    public bool  upBtn;
    public bool  txt;
    public int Ucode;
    private float oriX;
    private float oriY;
    private float orisizeX;
    private float orisizeY;
    private Component SU;
    public int Unum;

    public virtual void Start()
    {
	SU = transform.parent.GetComponent("setUnit");
    }
	
    public virtual void Update()
    {	
    }
			
    public virtual void Move(object x, object y)
    {
	SU = transform.parent.GetComponent("setUnit");
	if(!txt){
         oriX = guiTexture.pixelInset.x;
 	 oriY = guiTexture.pixelInset.y;
         orisizeX = guiTexture.pixelInset.width;
	 orisizeY = guiTexture.pixelInset.height;
	}
	else{
	 oriX = guiText.pixelOffset.x;
	 oriY = guiText.pixelOffset.y;
	 // Labels also redraw their count on every move.
	 guiText.text = Unum.ToString();
	}

	if(!txt){
	 guiTexture.pixelInset = new Rect(oriX + System.Convert.ToSingle(x),oriY + System.Convert.ToSingle(y),orisizeX,orisizeY);
	}
	else {
	 guiText.pixelOffset = new Vector2(oriX + System.Convert.ToSingle(x), oriY + System.Convert.ToSingle(y));
	}
    }

    public virtual void OnMouseDown()
    {
	// Label instances ignore clicks, so only buttons change counts.
	if(!txt){
	 if (upBtn){
	 print("up!");
	 ((setUnit)SU).UnitNum(Ucode,1);
	  
	 }
	 else{
	 print("dwn!");
	 ((setUnit)SU).UnitNum(Ucode,-1);
	 }
	} 
	}

    public virtual void AddNum(object num)
    {
	Unum = Unum + System.Convert.ToInt32(num);
	guiText.text = Unum.ToString();
    }

    public virtual void SetNum(object num)
    {
	Unum = System.Convert.ToInt32(num);
	guiText.text = Unum.ToString();
    }
}
