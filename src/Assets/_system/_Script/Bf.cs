using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bf : UnityEngine.MonoBehaviour
{
	public string missionTitle;
	public UnityEngine.GUIText mt;
	public string setumei = "setumei";
	public string jouken = "jouken";
	public int[] unitCost = new int[5];
	public int[] unitLimit = new int[5];
	public int[] unitLimitperEachCompany = new int[6];
	public UnityEngine.GUIText[] unitCtxt = new GUIText[5];
	public UnityEngine.GUIText[] unitLtxt = new GUIText[5];
	public UnityEngine.Texture2D[] icon = new Texture2D[10];
	private int setUnitYpos = 30;
	public int[] iun1 = new int[5];
	public int[] iun2 = new int[5];
	public int[] iun3 = new int[5];
	public int[] iun4 = new int[5];
	public int costLimit = 100;
	public UnityEngine.GUIText costTxt;
	public UnityEngine.GameObject[] unitSpamBox = new GameObject[5];
	private int cost;
	private UnityEngine.GameObject[] company = new GameObject[5];
	private UnityScript.Lang.Array UN = new UnityScript.Lang.Array(5);
	private int[] AllUnit = new int[5];
	public UnityEngine.GameObject setUnit;
	private int team;
	public UnityEngine.GUITexture[] diffB = new GUITexture[1 + 2 + 1];
	private int diffLvl = 2;
	public UnityEngine.GameObject frozenBox;
	private UnityEngine.Component CameraSC;
	public virtual IEnumerator Start()
	{
		CameraSC = ((UnityEngine.Component)UnityEngine.GameObject.Find("PL").transform.Find("Camera")).GetComponent("CameraRay");
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "BF", new object[]
		{
			this.setumei,
			this.jouken
		}, typeof(UnityEngine.MonoBehaviour));
		for (int i = 0; i < unitCost.Length; i++)
		{
			this.unitCtxt[i].text = unitCost[i].ToString();
		}
		Color dimmed = ((UnityEngine.GUITexture)this.diffB[1]).color;
		dimmed.a = 0.15f;
		((UnityEngine.GUITexture)this.diffB[1]).color = dimmed;
		dimmed = ((UnityEngine.GUITexture)this.diffB[3]).color;
		dimmed.a = 0.15f;
		((UnityEngine.GUITexture)this.diffB[3]).color = dimmed;
		this.UN[1] = (object)this.iun1;
		this.UN[2] = (object)this.iun2;
		this.UN[3] = (object)this.iun3;
		this.UN[4] = (object)this.iun4;
		((UnityEngine.Component)this).guiTexture.pixelInset = new UnityEngine.Rect((float)-400, (float)-300, (float)800, (float)600);
		this.mt.text = this.missionTitle;
		int un_number;
		un_number = 1;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit((object)0, (object)30, (object)1, (object)"A", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		un_number = 2;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit((object)0, (object)-50, (object)2, (object)"B", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		un_number = 3;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit((object)0, (object)-130, (object)3, (object)"C", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		un_number = 4;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit((object)0, (object)-210, (object)4, (object)"D", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		for (int i = 0; i < AllUnit.Length; i++)
		{
			for (int n = 1; n < this.UN.length; n++)
			{
				object count = Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[n], string.Empty, new object[] { i });
				AllUnit[i] = AllUnit[i] + System.Convert.ToInt32(count);
				cost = cost + System.Convert.ToInt32(count) * unitCost[i];
			}
			this.unitLtxt[i].text = string.Concat((object)string.Concat((object)this.AllUnit[i].ToString(), (object)"/"), (object)this.unitLimit[i].ToString());
		}
		this.costTxt.text = string.Concat((object)string.Concat((object)this.cost.ToString(), (object)"/"), (object)this.costLimit.ToString());
		yield return (object)new UnityEngine.WaitForSeconds((float)0.1f);
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "Airlock", new object[]
		{
			(object)true
		}, typeof(UnityEngine.MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "Artlock", new object[]
		{
			(object)true
		}, typeof(UnityEngine.MonoBehaviour));
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void GenerateSetUnit(object x, object y, object teamnum, object i, object inf, object lt, object mt, object ht, object at, object CN)
	{
		x = (object)0;
		y = (object)this.setUnitYpos;
		object setStat;
		setStat = null;
		setStat = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.setUnit, new UnityEngine.Vector3(0.5f, 0.5f, -1), ((UnityEngine.Component)this).transform.rotation);
		UnityEngine.Transform parentTransform = ((UnityEngine.Component)this).transform;
		object setStatTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(setStat, "transform");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(setStatTransform, "parent", (object)parentTransform);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
		{
			new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(setStat, "transform", setStatTransform)
		});
		company[System.Convert.ToInt32((object)CN)] = ((UnityEngine.GameObject)UnityScript.Lang.UnityRuntimeServices.GetProperty(setStat, "gameObject"));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.Invoke(setStat, "GetComponent", new object[]
		{
			"setUnit"
		}, typeof(UnityEngine.MonoBehaviour)), "Move", new object[]
		{
			x,
			y
		}, typeof(UnityEngine.MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.Invoke(setStat, "GetComponent", new object[]
		{
			"setUnit"
		}, typeof(UnityEngine.MonoBehaviour)), "SetIcon", new object[]
		{
			this.icon[System.Convert.ToInt32((object)teamnum)],
			CN
		}, typeof(UnityEngine.MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.Invoke(setStat, "GetComponent", new object[]
		{
			"setUnit"
		}, typeof(UnityEngine.MonoBehaviour)), "SetCname", new object[]
		{
			i
		}, typeof(UnityEngine.MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.Invoke(setStat, "GetComponent", new object[]
		{
			"setUnit"
		}, typeof(UnityEngine.MonoBehaviour)), "SetInitialUnit", new object[]
		{
			inf,
			lt,
			mt,
			ht,
			at,
			(object)this.unitLimitperEachCompany[System.Convert.ToInt32((object)teamnum)]
		}, typeof(UnityEngine.MonoBehaviour));
		this.setUnitYpos -= 80;
	}
	
	public virtual void unitAdd(object CN, object ucode, object num)
	{
		UnityEngine.Debug.Log((object)"clicked");
		object val;
		val = ucode;
		if (System.Convert.ToInt32((object)num) == 1 || (System.Convert.ToInt32((object)num) == - 1 && Boo.Lang.Runtime.RuntimeServices.ToBool((object)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", (object)Boo.Lang.Runtime.RuntimeServices.GetSlice((object)this.UN[System.Convert.ToInt32((object)CN)], string.Empty, new object[] { val }), (object)0))))
		{
			UnityEngine.Debug.Log((object)"-1 check is OK");
			if (System.Convert.ToInt32((object)num) == - 1 || ((System.Convert.ToInt32((object)num) == 1 && System.Convert.ToInt32((object)this.AllUnit[System.Convert.ToInt32((object)val)]) < System.Convert.ToInt32((object)this.unitLimit[System.Convert.ToInt32((object)val)]))))
			{
				UnityEngine.Debug.Log((object)"unit limit chek is OK");
				if (Boo.Lang.Runtime.RuntimeServices.ToBool((object)(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", (object)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object)this.cost, (object)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)this.unitCost[System.Convert.ToInt32((object)val)], num)), (object)this.costLimit))))
				{
					AllUnit[System.Convert.ToInt32((object)val)] = System.Convert.ToInt32((object)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object)this.AllUnit[System.Convert.ToInt32((object)val)], num));
					cost = System.Convert.ToInt32((object)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object)this.cost, (object)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)this.unitCost[System.Convert.ToInt32((object)val)], num)));
					Boo.Lang.Runtime.RuntimeServices.SetSlice((object)this.UN[System.Convert.ToInt32((object)CN)], string.Empty, new object[] { val, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object)Boo.Lang.Runtime.RuntimeServices.GetSlice((object)this.UN[System.Convert.ToInt32((object)CN)], string.Empty, new object[] { val }), num) });
					this.unitLtxt[System.Convert.ToInt32((object)val)].text = string.Concat((object)string.Concat((object)this.AllUnit[System.Convert.ToInt32((object)val)].ToString(), (object)"/"), (object)this.unitLimit[System.Convert.ToInt32((object)val)].ToString());
					this.costTxt.text = string.Concat((object)string.Concat((object)this.cost.ToString(), (object)"/"), (object)this.costLimit.ToString());
					UnityScript.Lang.UnityRuntimeServices.Invoke(this.company[System.Convert.ToInt32((object)CN)].GetComponent("setUnit"), "UnitNumDis", new object[]
					{
						val,
						num
					}, typeof(UnityEngine.MonoBehaviour));
				}
			}
		}
	}
	
	public virtual void Diff(object lvl)
	{
		this.diffLvl = System.Convert.ToInt32((object)lvl);
		Color buttonColor = ((UnityEngine.GUITexture)this.diffB[1]).color;
		buttonColor.a = 0.15f;
		((UnityEngine.GUITexture)this.diffB[1]).color = buttonColor;
		buttonColor = ((UnityEngine.GUITexture)this.diffB[2]).color;
		buttonColor.a = 0.15f;
		((UnityEngine.GUITexture)this.diffB[2]).color = buttonColor;
		buttonColor = ((UnityEngine.GUITexture)this.diffB[3]).color;
		buttonColor.a = 0.15f;
		((UnityEngine.GUITexture)this.diffB[3]).color = buttonColor;
		buttonColor = ((UnityEngine.GUITexture)this.diffB[System.Convert.ToInt32((object)lvl)]).color;
		buttonColor.a = 1;
		((UnityEngine.GUITexture)this.diffB[System.Convert.ToInt32((object)lvl)]).color = buttonColor;
	}
	
	public virtual void startGame()
	{
		UnityEngine.Debug.Log((object)"start game!");
		if (this.frozenBox != null)
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.frozenBox.GetComponent("frozenBox"), "Release", new object[0], typeof(UnityEngine.MonoBehaviour));
		}
		for (int un_number = 1; un_number < 5; un_number++)
		{
			if (this.icon[un_number] != null && this.unitSpamBox[un_number] != null)
			{
				((initialUnitSpam)this.unitSpamBox[un_number].GetComponent(typeof(initialUnitSpam))).spamUnit(un_number, Boo.Lang.Runtime.RuntimeServices.GetSlice((object)this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice((object)this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice((object)this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice((object)this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice((object)this.UN[un_number], string.Empty, new object[] { 4 }));
			}
		}
		UnityScript.Lang.UnityRuntimeServices.Invoke(CameraSC, "BF", new object[]
		{
			"end",
			string.Empty
		}, typeof(UnityEngine.MonoBehaviour));
		KillBF();
		return;
	}
	
	public virtual void KillBF()
	{
		object sepAIsc;
		sepAIsc = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object)"customEventManager", (object)UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("SepAI").GetComponent("SeptemberAI"), "CEMNUM", new object[0], typeof(UnityEngine.MonoBehaviour)));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("SepAI"), "GetComponent", new object[]
		{
			sepAIsc
		}, typeof(UnityEngine.MonoBehaviour)), "Nanido", new object[]
		{
			this.diffLvl
		}, typeof(UnityEngine.MonoBehaviour));
		if (UnityEngine.GameObject.Find("HQreactorDetecter") != null)
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("HQreactorDetecter").GetComponent("reactorHQ"), "LEVEL", new object[]
			{
				this.diffLvl
			}, typeof(UnityEngine.MonoBehaviour));
		}
		else
		{
			UnityEngine.Debug.Log((object)"HQreactorDetecter is null");
		}
		UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
	}
	
	public virtual void Main()
	{
	}
}
