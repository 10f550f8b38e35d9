/*
 * Runs the pre-battle deployment panel. Start sends the briefing text to the camera's CameraRay,
 * builds one row per company 1–4 that has an icon, and totals the starting counts into per-type
 * totals and a cost, each shown as used/limit. Row clicks reach unitAdd, which moves one unit of a
 * type into or out of a company within the type limits and costLimit, and Diff picks the
 * difficulty. startGame spawns each company's chosen units, closes the briefing and calls KillBF,
 * which hands the difficulty to the AI objects and destroys the panel. UN, AllUnit and cost are
 * the shared state, and rows must exist before unitAdd runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bf : UnityEngine.MonoBehaviour
{
	public string missionTitle;
	public UnityEngine.GUIText mt;
	public string setumei = "setumei";
	public string jouken = "jouken";
	/// <summary>
	/// Cost of one unit of each type, indexed 0–4 by unit type (ucode). It is shown in unitCtxt and
	/// multiplied by counts to get the running cost.
	/// </summary>
	public int[] unitCost = new int[5];
	/// <summary>
	/// Upper bound on the total of one unit type across all companies. unitAdd refuses additions
	/// once AllUnit reaches it.
	/// </summary>
	public int[] unitLimit = new int[5];
	/// <summary>
	/// Per-company cap, indexed by company number 1–4 and passed to each row's SetInitialUnit.
	/// </summary>
	public int[] unitLimitperEachCompany = new int[6];
	public UnityEngine.GUIText[] unitCtxt = new GUIText[5];
	public UnityEngine.GUIText[] unitLtxt = new GUIText[5];
	/// <summary>
	/// Company icons indexed by company number. A null entry at 1–4 means that company gets no row
	/// and spawns no units.
	/// </summary>
	public UnityEngine.Texture2D[] icon = new Texture2D[10];
	/// <summary>
	/// Y position for the next row. It starts at 30 and drops by 80 for each row created.
	/// </summary>
	private int setUnitYpos = 30;
	/// <summary>
	/// Starting counts per unit type for companies 1–4. UN holds these same arrays, so edits made
	/// in unitAdd change them.
	/// </summary>
	public int[] iun1 = new int[5];
	public int[] iun2 = new int[5];
	public int[] iun3 = new int[5];
	public int[] iun4 = new int[5];
	public int costLimit = 100;
	public UnityEngine.GUIText costTxt;
	/// <summary>
	/// Spawner objects by company number, read at 1–4 in startGame. A null entry skips that
	/// company's spawn.
	/// </summary>
	public UnityEngine.GameObject[] unitSpamBox = new GameObject[5];
	/// <summary>
	/// Running cost: the sum over all companies and types of count × unitCost.
	/// </summary>
	private int cost;
	/// <summary>
	/// Row objects by company number, filled by GenerateSetUnit. unitAdd uses them to refresh a
	/// row's display.
	/// </summary>
	private UnityEngine.GameObject[] company = new GameObject[5];
	/// <summary>
	/// Slot 0 stays empty and slots 1–4 hold iun1–iun4, so UN[company][type] is the count of that
	/// type in that company.
	/// </summary>
	private UnityScript.Lang.Array UN = new UnityScript.Lang.Array(5);
	/// <summary>
	/// Total of each unit type summed across companies 1–4.
	/// </summary>
	private int[] AllUnit = new int[5];
	public UnityEngine.GameObject setUnit;
	private int team;
	public UnityEngine.GUITexture[] diffB = new GUITexture[4];
	/// <summary>
	/// Chosen difficulty, default 2. It matches the button Start leaves undimmed and is sent to the
	/// AI in KillBF.
	/// </summary>
	private int diffLvl = 2;
	public UnityEngine.GameObject frozenBox;
	private UnityEngine.Component CameraSC;
	public virtual IEnumerator Start()
	{
		// Needs an object named PL with a child Camera. The CameraRay found here receives the
		// briefing, lock and end messages later.
		CameraSC = UnityEngine.GameObject.Find("PL").transform.Find("Camera").GetComponent("CameraRay");
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "BF", new object[]
		{
			this.setumei,
			this.jouken
		}, typeof(UnityEngine.MonoBehaviour));
		// Labels each type's cost. unitCtxt must be at least as long as unitCost.
		for (int i = 0; i < unitCost.Length; i++)
		{
			this.unitCtxt[i].text = unitCost[i].ToString();
		}
		// Dims difficulty buttons 1 and 3 to alpha 0.15 and leaves button 2 as it is, matching
		// diffLvl's default of 2.
		Color dimmed = this.diffB[1].color;
		dimmed.a = 0.15f;
		this.diffB[1].color = dimmed;
		dimmed = this.diffB[3].color;
		dimmed.a = 0.15f;
		this.diffB[3].color = dimmed;
		// Must come before the rows and totals below, which read counts through UN.
		this.UN[1] = this.iun1;
		this.UN[2] = this.iun2;
		this.UN[3] = this.iun3;
		this.UN[4] = this.iun4;
		// Offsetting by half the size centers an 800×600 inset on this object's GUITexture.
		this.guiTexture.pixelInset = new UnityEngine.Rect(-400, -300, 800, 600);
		this.mt.text = this.missionTitle;
		// A row is built only when the company's icon is set. GenerateSetUnit takes its y from
		// setUnitYpos, so a skipped company moves later rows up: without company 1, company 2's
		// row sits at 30.
		int un_number = 1;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit(0, 30, 1, "A", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		un_number = 2;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit(0, -50, 2, "B", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		un_number = 3;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit(0, -130, 3, "C", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		un_number = 4;
		if (icon[un_number] != null)
		{
			this.GenerateSetUnit(0, -210, 4, "D", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }), un_number);
		}
		// Adds each company's count per type into AllUnit and adds count × unitCost to cost.
		// Example: unitCost[0]=10 with iun1[0]=2 and iun3[0]=1 gives AllUnit[0]=3 and adds 30 to
		// cost.
		for (int i = 0; i < AllUnit.Length; i++)
		{
			// Starts at 1 because UN slot 0 is empty. UN.length is 5, so companies 1–4 are read.
			for (int n = 1; n < this.UN.length; n++)
			{
				object count = Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[n], string.Empty, new object[] { i });
				AllUnit[i] = AllUnit[i] + System.Convert.ToInt32(count);
				cost = cost + System.Convert.ToInt32(count) * unitCost[i];
			}
			this.unitLtxt[i].text = string.Concat(string.Concat(this.AllUnit[i].ToString(), "/"), this.unitLimit[i].ToString());
		}
		this.costTxt.text = string.Concat(string.Concat(this.cost.ToString(), "/"), this.costLimit.ToString());
		// The Airlock and Artlock calls go to the camera 0.1 s after the setup above.
		yield return new UnityEngine.WaitForSeconds(0.1f);
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "Airlock", new object[]
		{
			true
		}, typeof(UnityEngine.MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "Artlock", new object[]
		{
			true
		}, typeof(UnityEngine.MonoBehaviour));
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// Instantiates setUnit, records it in company[CN] and configures it through its setUnit
	/// component: position, icon of company teamnum, label i, starting counts for the five types
	/// and that company's cap. x is forced to 0 and y to setUnitYpos, and each call lowers
	/// setUnitYpos by 80.
	/// </summary>
	public virtual void GenerateSetUnit(object x, object y, object teamnum, object i, object inf, object lt, object mt, object ht, object at, object CN)
	{
		x = 0;
		y = this.setUnitYpos;
		object setStat = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.setUnit, new UnityEngine.Vector3(0.5f, 0.5f, -1), this.transform.rotation);
		UnityEngine.Transform parentTransform = this.transform;
		object setStatTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(setStat, "transform");
		// Parenting the row under this panel means destroying the panel in KillBF removes the rows
		// too.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(setStatTransform, "parent", parentTransform);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
		{
			new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(setStat, "transform", setStatTransform)
		});
		company[System.Convert.ToInt32(CN)] = ((UnityEngine.GameObject)UnityScript.Lang.UnityRuntimeServices.GetProperty(setStat, "gameObject"));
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
			this.icon[System.Convert.ToInt32(teamnum)],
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
			this.unitLimitperEachCompany[System.Convert.ToInt32(teamnum)]
		}, typeof(UnityEngine.MonoBehaviour));
		// Successive rows land at 30, -50, -130 and -210.
		this.setUnitYpos -= 80;
	}
	
	/// <summary>
	/// Changes the count of unit type ucode in company CN by num, which must be 1 or -1; any other
	/// value fails the first test. A removal needs that company's count above 0, an addition needs
	/// AllUnit below unitLimit, and both need cost + unitCost × num ≤ costLimit. Example with cost
	/// 90, costLimit 100 and unitCost 15: adding gives 105 and is refused, while removing gives 75
	/// and passes.
	/// </summary>
	public virtual void unitAdd(object CN, object ucode, object num)
	{
		UnityEngine.Debug.Log("clicked");
		if (System.Convert.ToInt32(num) == 1 || (System.Convert.ToInt32(num) == -1 && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[System.Convert.ToInt32(CN)], string.Empty, new object[] { ucode }), 0))))
		{
			UnityEngine.Debug.Log("-1 check is OK");
			if (System.Convert.ToInt32(num) == -1 || ((System.Convert.ToInt32(num) == 1 && this.AllUnit[System.Convert.ToInt32(ucode)] < this.unitLimit[System.Convert.ToInt32(ucode)])))
			{
				UnityEngine.Debug.Log("unit limit chek is OK");
				// With num = -1 this test passes whenever cost is already within costLimit, so
				// removals are bounded only by the count check.
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.cost, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", this.unitCost[System.Convert.ToInt32(ucode)], num)), this.costLimit)))
				{
					// The type total, the cost and the company's count in UN change together, so
					// the sums built in Start stay true.
					AllUnit[System.Convert.ToInt32(ucode)] = System.Convert.ToInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.AllUnit[System.Convert.ToInt32(ucode)], num));
					cost = System.Convert.ToInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.cost, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", this.unitCost[System.Convert.ToInt32(ucode)], num)));
					Boo.Lang.Runtime.RuntimeServices.SetSlice(this.UN[System.Convert.ToInt32(CN)], string.Empty, new object[] { ucode, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[System.Convert.ToInt32(CN)], string.Empty, new object[] { ucode }), num) });
					this.unitLtxt[System.Convert.ToInt32(ucode)].text = string.Concat(string.Concat(this.AllUnit[System.Convert.ToInt32(ucode)].ToString(), "/"), this.unitLimit[System.Convert.ToInt32(ucode)].ToString());
					this.costTxt.text = string.Concat(string.Concat(this.cost.ToString(), "/"), this.costLimit.ToString());
					// Tells that company's row to adjust its shown count of the type by num.
					// company[CN] must have been set by GenerateSetUnit.
					UnityScript.Lang.UnityRuntimeServices.Invoke(this.company[System.Convert.ToInt32(CN)].GetComponent("setUnit"), "UnitNumDis", new object[]
					{
						ucode,
						num
					}, typeof(UnityEngine.MonoBehaviour));
				}
			}
		}
	}
	
	/// <summary>
	/// Records lvl as the difficulty, dims buttons 1–3 to alpha 0.15 and then restores the chosen
	/// one to full opacity, so only that button is lit. lvl is expected in 1–3.
	/// </summary>
	public virtual void Diff(object lvl)
	{
		this.diffLvl = System.Convert.ToInt32(lvl);
		Color buttonColor = this.diffB[1].color;
		buttonColor.a = 0.15f;
		this.diffB[1].color = buttonColor;
		buttonColor = this.diffB[2].color;
		buttonColor.a = 0.15f;
		this.diffB[2].color = buttonColor;
		buttonColor = this.diffB[3].color;
		buttonColor.a = 0.15f;
		this.diffB[3].color = buttonColor;
		buttonColor = this.diffB[System.Convert.ToInt32(lvl)].color;
		buttonColor.a = 1;
		this.diffB[System.Convert.ToInt32(lvl)].color = buttonColor;
	}
	
	/// <summary>
	/// Releases the frozenBox if one is set, spawns each company's units from its five UN counts,
	/// closes the briefing by sending "end" to the camera, and then calls KillBF.
	/// </summary>
	public virtual void startGame()
	{
		UnityEngine.Debug.Log("start game!");
		if (this.frozenBox != null)
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.frozenBox.GetComponent("frozenBox"), "Release", new object[0], typeof(UnityEngine.MonoBehaviour));
		}
		for (int un_number = 1; un_number < 5; un_number++)
		{
			// A company spawns only if it has both an icon and a spawner.
			if (this.icon[un_number] != null && this.unitSpamBox[un_number] != null)
			{
				((initialUnitSpam)this.unitSpamBox[un_number].GetComponent(typeof(initialUnitSpam))).spamUnit(un_number, Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 0 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 1 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 2 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 3 }), Boo.Lang.Runtime.RuntimeServices.GetSlice(this.UN[un_number], string.Empty, new object[] { 4 }));
			}
		}
		UnityScript.Lang.UnityRuntimeServices.Invoke(CameraSC, "BF", new object[]
		{
			"end",
			string.Empty
		}, typeof(UnityEngine.MonoBehaviour));
		KillBF();
	}
	
	public virtual void KillBF()
	{
		// Needs an object named SepAI. The component name is "customEventManager" plus whatever
		// CEMNUM returns, so 2 gives customEventManager2, and its Nanido receives the difficulty.
		object sepAIsc = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "customEventManager", UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("SepAI").GetComponent("SeptemberAI"), "CEMNUM", new object[0], typeof(UnityEngine.MonoBehaviour)));
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("SepAI"), "GetComponent", new object[]
		{
			sepAIsc
		}, typeof(UnityEngine.MonoBehaviour)), "Nanido", new object[]
		{
			this.diffLvl
		}, typeof(UnityEngine.MonoBehaviour));
		// The reactor HQ receives the level only if an object named HQreactorDetecter exists.
		// Otherwise the missing object is just logged.
		if (UnityEngine.GameObject.Find("HQreactorDetecter") != null)
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("HQreactorDetecter").GetComponent("reactorHQ"), "LEVEL", new object[]
			{
				this.diffLvl
			}, typeof(UnityEngine.MonoBehaviour));
		}
		else
		{
			UnityEngine.Debug.Log("HQreactorDetecter is null");
		}
		// Destroying the panel also removes the company rows parented under it.
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void Main()
	{
	}
}
