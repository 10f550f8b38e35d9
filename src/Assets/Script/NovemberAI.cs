/*
 * Every few seconds this component reads a Vector4 status from each registered team AI, scores
 * every other registered slot for each team, and orders each team toward its best-scoring slot.
 * Slots 0–9 are teams on two sides (0–5 and 6–9). Slots 10–14 are scored by a separate formula.
 * Start and then Update call RequestReport and then Strategy; this order matters because Strategy
 * reads the stats that RequestReport fills. Strategy runs four passes over the shared disE,
 * spplyE, myP and point arrays, and each pass needs the results of the one before it.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Runtime = Boo.Lang.Runtime;

[Serializable]
public class NovemberAI : MonoBehaviour
{
	public string octAIName;

	/// <summary>
	/// Boxed float time of the last run; Update runs again once five seconds have passed since it.
	/// </summary>
	private object lastTime;

	/// <summary>
	/// Indexed by slot 0–14; a null entry means the slot is skipped by every pass.
	/// </summary>
	private Component[] octAI;

	/// <summary>
	/// Only slots 0–9 are filled by RequestReport; Strategy reads .z as a strength value and .w in
	/// the supply formulas.
	/// </summary>
	private Vector4[] octAIStat;

	/// <summary>
	/// Each slot's GameObject; its position feeds the distance weights and is the target of move
	/// commands.
	/// </summary>
	private GameObject[] octAICV;

	private Vector3[] supplyPos;

	private Vector3[] strategicPos;

	/// <summary>
	/// Score of slot s for team i. Pairs on the same side are never written, so they stay 0.
	/// </summary>
	private int[,] point;

	private int[] pointMax;

	/// <summary>
	/// Chosen target slot per team; 0 means no order is sent.
	/// </summary>
	private int[] teamTask;

	/// <summary>
	/// Symmetric proximity weight between slots, from 1 (near) to 0 (far).
	/// </summary>
	private float[,] disE;

	private float[,] spplyE;

	/// <summary>
	/// Per-team net strength: own .z plus allies' weighted strength minus enemies' weighted
	/// strength.
	/// </summary>
	private int[] myP;

	public NovemberAI()
	{
		octAIName = "OctoberAI";
		octAI = new Component[15];
		octAIStat = new Vector4[15];
		octAICV = new GameObject[15];
		supplyPos = new Vector3[5];
		strategicPos = new Vector3[5];
		// Rows are teams 0–9 and columns are all 15 slots, because only teams are scored from.
		point = (int[,])System.Array.CreateInstance(typeof(int), new int[2] { 10, 15 });
		pointMax = new int[10];
		teamTask = new int[10];
		disE = (float[,])System.Array.CreateInstance(typeof(float), new int[2] { 15, 15 });
		spplyE = (float[,])System.Array.CreateInstance(typeof(float), new int[2] { 15, 15 });
		myP = new int[10];
	}

    public virtual IEnumerator Start()
    {
        // With lastTime two seconds ahead, Update's first trigger also comes about seven seconds
        // in.
        lastTime = Time.time + 2;
        yield return new WaitForSeconds(7);
        RequestReport();
        Strategy();
    }

    public virtual void RegisterAI(object AIobj, object i, GameObject CV)
    {
        // Fetches the component named by octAIName from AIobj; i must unbox to an int from 0 to
        // 14.
        octAI[Runtime.RuntimeServices.UnboxInt32(i)] = (Component)UnityRuntimeServices.Invoke(AIobj, "GetComponent", new object[] { octAIName }, typeof(MonoBehaviour));
        octAICV[Runtime.RuntimeServices.UnboxInt32(i)] = CV;
        Debug.Log("register AI team " + i);
    }

    public virtual void Update()
    {
        if ((float)lastTime + 5 < Time.time)
        {
            lastTime = Time.time;
            RequestReport();
            Strategy();
        }
    }

    public virtual void RequestReport()
    {
        for (int i = 0; i < 10; i++)
        {
            if (octAI[i] != null)
            {
                octAIStat[i] = (Vector4)UnityRuntimeServices.Invoke(octAI[i], "ReturnTeamStat", new object[0], typeof(MonoBehaviour));
                Debug.Log("AI " + i + " " + octAIStat[i]);
            }
        }
    }

    public virtual void Strategy()
    {
        int i = 0;
        int other;
        for (; i < 10; i++)
        {
            if (octAI[i] != null)
            {
                // Resets the per-team results so that scores from the previous run cannot carry
                // over.
                myP[i] = 0;
                myP[i] = (int)octAIStat[i].z;
                pointMax[i] = 0;
                teamTask[i] = 0;
                for (other = 0; other < 15; other++)
                {
                    if (i != other && octAI[other] != null)
                    {
                        // Each pair is computed once. When i > other, disE[i,other] was already
                        // written while the loop was at other, so CalSpplyE can read it here.
                        if (i < other) CalDisE(i, other);
                        CalSpplyE(i, other);
                    }
                }
            }
        }
        i = 0;
        for (; i < 10; i++)
        {
            if (octAI[i] != null)
            {
                for (other = 0; other < 15; other++)
                {
                    if (i != other && octAI[other] != null)
                    {
                        // myP needs every team's spplyE from pass one, so it is built in its own
                        // pass before any team is scored in the third pass.
                        if (other < 10) myPower(i, other);
                        else CalSpplyP(i, other);
                    }
                }
            }
        }
        i = 0;
        for (; i < 10; i++)
        {
            if (octAI[i] != null)
            {
                for (other = 0; other < 15; other++)
                {
                    if (i != other && octAI[other] != null)
                    {
                        // CalPoint1 writes enemy-team scores and Select compares them; slot scores
                        // were already written in pass two.
                        CalPoint1(i, other);
                        Select(i, other);
                    }
                }
            }
        }
        i = 0;
        for (; i < 10; i++)
        {
            if (octAI[i] != null)
            {
                Debug.Log("team" + i + " go to " + teamTask[i] + " (point:" + pointMax[i] + ")");
                // A positive best score is needed for a team to be ordered to move.
                if (teamTask[i] != 0)
                {
                    UnityRuntimeServices.Invoke(octAI[i], "StrCommand",
                        new object[] { 1, octAICV[teamTask[i]].transform.position, octAICV[teamTask[i]], null }, typeof(MonoBehaviour));
                }
            }
        }
    }

    public virtual void CalDisE(object i, object s)
    {
        int m = 0;
        float n = 0;
        m = (int)CalDis(
            octAICV[Runtime.RuntimeServices.UnboxInt32(i)].transform.position,
            octAICV[Runtime.RuntimeServices.UnboxInt32(s)].transform.position);
        // m is a squared distance, so the bounds mean 300 and 900 world units.
        if (m < 90000) n = 1;
        else if (m > 810000) n = 0;
        else
        {
            Debug.Log("cal");
            // This is linear in squared distance: 90000 gives 1.0, 810000 gives 0, and 450000
            // gives -0.625 + 1.125 = 0.5.
            n = -1.3888889E-06f * UnityBuiltins.parseFloat(m) + 1.125f;
        }
        disE[Runtime.RuntimeServices.UnboxInt32(s), Runtime.RuntimeServices.UnboxInt32(i)] = disE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] = n;
    }

    public virtual void CalSpplyE(object i, object s)
    {
        int n = 0;
        // The divisor grows as proximity drops. disE 1 gives 60, 0.5 gives 280, and 0 gives 500,
        // so with w = 120 and disE 1, spplyE = 2.
        n = (int)(-440 * disE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] + 500);
        spplyE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] = UnityBuiltins.parseFloat(octAIStat[Runtime.RuntimeServices.UnboxInt32(i)].w / n);
    }

    public virtual void myPower(object i, object s)
    {
        // Same side is 0–5 or 6–9. An ally's weighted .z is added to myP[s] and an enemy's is
        // subtracted.
        if ((Runtime.RuntimeServices.UnboxInt32(i) < 6 && Runtime.RuntimeServices.UnboxInt32(s) < 6) || (Runtime.RuntimeServices.UnboxInt32(i) > 5 && Runtime.RuntimeServices.UnboxInt32(s) > 5))
            myP[Runtime.RuntimeServices.UnboxInt32(s)] = (int)(myP[Runtime.RuntimeServices.UnboxInt32(s)] + octAIStat[Runtime.RuntimeServices.UnboxInt32(i)].z * disE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] * spplyE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)]);
        else myP[Runtime.RuntimeServices.UnboxInt32(s)] = (int)(myP[Runtime.RuntimeServices.UnboxInt32(s)] - octAIStat[Runtime.RuntimeServices.UnboxInt32(i)].z * disE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] * spplyE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)]);
    }

    public virtual void CalSpplyP(object i, object s)
    {
        // Example: w = 10 and disE 1 give spplyE 10/60 ≈ 0.167, so 200 − 10 − 10·1·0.167·10 ≈ 173.
        // A large w drives the score negative, and that slot is then never selected.
        point[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] = (int)(200 - octAIStat[Runtime.RuntimeServices.UnboxInt32(i)].w - octAIStat[Runtime.RuntimeServices.UnboxInt32(i)].w * disE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] * spplyE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] * 10);
        Debug.Log(i + " > " + s + "spply point: " + point[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] + "(" + disE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] + " " + spplyE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] + ")");
    }

    public virtual void CalPoint1(object i, object s)
    {
        // Only enemy teams get a score here. A well-supported target (high myP) scores lower.
        if (Runtime.RuntimeServices.UnboxInt32(s) < 10)
            if ((Runtime.RuntimeServices.UnboxInt32(i) < 6 && Runtime.RuntimeServices.UnboxInt32(s) >= 6) || (Runtime.RuntimeServices.UnboxInt32(i) >= 6 && Runtime.RuntimeServices.UnboxInt32(s) < 6))
                point[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] = (int)(200 + octAIStat[Runtime.RuntimeServices.UnboxInt32(i)].z * disE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] * spplyE[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] - myP[Runtime.RuntimeServices.UnboxInt32(s)]);
    }

    public virtual void Select(object i, object s)
    {
        // The comparison is strict, so on a tie the lower slot index is kept. Scores at or below 0
        // never beat the reset value.
        if (point[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)] > pointMax[Runtime.RuntimeServices.UnboxInt32(i)])
        {
            pointMax[Runtime.RuntimeServices.UnboxInt32(i)] = point[Runtime.RuntimeServices.UnboxInt32(i), Runtime.RuntimeServices.UnboxInt32(s)];
            teamTask[Runtime.RuntimeServices.UnboxInt32(i)] = Runtime.RuntimeServices.UnboxInt32(s);
        }
    }

    /// <summary>
    /// These duck-typed helpers resolve operators at runtime on boxed operands: Y_X = x·w, Y_1X =
    /// w/(x+n), Y_Xsqr = w·x², Z_X2Y2 = A·x² + B·y², Z_1X1Y = A/x + B/y, Z_XY = A·x − B·y.
    /// </summary>
    [Boo.Lang.DuckTyped()]
    public virtual object Y_X(object x, object w)
    {
        return Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", x, w);
    }

    [Boo.Lang.DuckTyped()]
    public virtual object Y_1X(object x, object w, object n)
    {
        return Runtime.RuntimeServices.InvokeBinaryOperator("op_Division",
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", w, 1),
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", x, n));
    }

    [Boo.Lang.DuckTyped()]
    public virtual object Y_Xsqr(object x, object w)
    {
        return Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", w, x), x);
    }

    [Boo.Lang.DuckTyped()]
    public virtual object Z_X2Y2(object x, float A, object y, float B)
    {
        return Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", x, x), A),
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", y, y), B));
    }

    [Boo.Lang.DuckTyped()]
    public virtual object Z_1X1Y(object x, float A, object y, float B)
    {
        return Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition",
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Division", A, x),
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Division", B, y));
    }

    [Boo.Lang.DuckTyped()]
    public virtual object Z_XY(object x, float A, object y, float B)
    {
        return Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction",
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", A, x),
            Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", B, y));
    }

    public virtual float CalDis(Vector3 p1, Vector3 p2)
    {
        // Returns the squared distance without a square root; callers compare it against squared
        // thresholds.
        return (p1 - p2).sqrMagnitude;
    }

	public virtual void Main()
	{
	}
}
