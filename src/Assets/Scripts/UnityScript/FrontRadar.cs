/*
 * Detects obstacles in front of a unit and reports them to the movementManager script on the
 * unit's root. Every half second while the radar is on, Update casts up to four parallel forward
 * rays of length radarRngA. A qualifying hit sends DoDodge with the obstacle. A scan with no hit
 * sends DoDodge with no target, because LateUpdate resets the detection state each frame.
 * LongRngRadar is a separate on-demand check: it casts toward a destination and asks a struck
 * building to activate a beacon for this unit. RadarOn and BackScan switch flags from outside.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class FrontRadar : MonoBehaviour
{
	private string UnitScript = "movementManager";
	private Transform ROOT;
	private bool backRadar = false;
	private GameObject P;
	public float radarRngA = 15;
	private float radarRngB = 3;
	private int LongDis = 1;
	private Vector3 DesPos;
	private int minDisToBigObs = 10;
	private string FRIENDtag = "FRND";
	public float rayInterval = 5;
	private string detectedF;
	private bool detectedFL;
	private bool radarOn = false;
	private object hitobsname;
	private int noObsAng;
	private int recmndGoAng;
	private bool backScan;
	private bool ignoreObsB;
	private object lastScan;
	private Color c1 = Color.white;
	private Color c2 = Color.white;
	private LineRenderer lineRenderer;

	public virtual void Start()
	{
		lastScan = Time.time;
		ROOT = transform.root;
		ignoreObsB = true;
		// The friend tag is copied from the root object's own tag.
		FRIENDtag = ROOT.gameObject.tag;
		// An object named BackRadar starts switched off and only scans after RadarOn(true).
		if (name != "BackRadar")
			radarOn = true;
	}

	public virtual void Update()
	{
            // lastScan limits scanning to at most once every 0.5 seconds.
            if (radarOn && ((float) lastScan + 0.5f)<Time.time)
            {
                int direction = 1;
                // The side ray origins sit rayInterval units (default 5) to the right and left of
                // the radar, and they cast parallel to its forward axis.
                Vector3 rightN = transform.position + transform.TransformDirection(new Vector3(1, 0, 0) * rayInterval);
                Vector3 leftN = transform.position + transform.TransformDirection(new Vector3(-1, 0, 0) * rayInterval);
                RaycastHit hit = new RaycastHit();
                object hitObject = null;
                // Both masks skip layer 2, Unity's Ignore Raycast layer, and layer 12. With
                // ignoreObsB, which Start sets to true, layer 11 is skipped as well.
                if (!ignoreObsB)
                {
                    // Rays are tried in order: centre, right, left, then from the root. Only the
                    // first ray that hits anything is examined, so a STEALTH or ground hit on that
                    // ray ends the scan without trying the remaining rays.
                    if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1<<2 | 1<<12)))
                    {
                        if (hit.collider.tag != "STEALTH" && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(transform.position, hit.point, Color.yellow);
                        }
                    }
                    else if (Physics.Raycast (rightN, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1<<2 | 1<<12)))
                    {
                        if (hit.collider.tag != "STEALTH" && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(rightN, hit.point, Color.yellow);
                        }
                    }
                    else if (Physics.Raycast (leftN, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1<<2 | 1<<12)))
                    {
                        if (hit.collider.tag != "STEALTH" && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(leftN, hit.point, Color.yellow);
                        }
                    }
                    else if (Physics.Raycast(ROOT.position, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1<<2 | 1<<12)))
                    {
                        // This ray starts at the unit's root, so a collider with the root's name
                        // is excluded and the unit does not detect itself.
                        if (hit.collider.tag != "STEALTH" && hit.collider.name != ROOT.name && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(transform.position, hit.point, Color.yellow);
                        }
                    }
                }
                else
                {
                    if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1 << 2 | 1 << 11 | 1 << 12)))
                    {
                        if (hit.collider.tag != "STEALTH" && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(transform.position, hit.point, Color.yellow);
                        }
                    }
                    else if (Physics.Raycast(rightN, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1 << 2 | 1 << 11 | 1 << 12)))
                    {
                        if (hit.collider.tag != "STEALTH" && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(rightN, hit.point, Color.yellow);
                        }
                    }
                    else if (Physics.Raycast(leftN, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1 << 2 | 1 << 11 | 1 << 12)))
                    {
                        if (hit.collider.tag != "STEALTH" && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(leftN, hit.point, Color.yellow);
                        }
                    }
                    else if (Physics.Raycast(ROOT.position, transform.TransformDirection(new Vector3(0, 0, 1) * direction), out hit, radarRngA, ~(1 << 2 | 1 << 11 | 1 << 12)))
                    {
                        if (hit.collider.tag != "STEALTH" && hit.collider.name != ROOT.name && hit.collider.tag != "ground")
                        {
                            detectedF = "obs";
                            hitObject = hit.collider.gameObject;
                            Debug.DrawLine(transform.position, hit.point, Color.yellow);
                        }
                    }
                }
                // A hit makes the movement script dodge the obstacle with a "short" dodge. A scan
                // that finds nothing still sees the "none" set by LateUpdate and tells the script
                // to stop dodging.
                if (detectedF == "obs")
                {
                    UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "DoDodge", new object[] { true, "short", hitObject }, typeof(MonoBehaviour));
                }
                else if (detectedF == "none"
                    )
                {
                    UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "DoDodge", new object[] { false, "none", null }, typeof(MonoBehaviour));
                }
                lastScan = Time.time;
		    }
    }

    public virtual void LateUpdate()
    {
        // Runs after every Update, so a detection lasts only for the frame in which the scan
        // happened.
        detectedF = "none";
    }

    public virtual void LongRngRadar(object Dis, object pos)
	{
		RaycastHit hit = new RaycastHit();
		// The distance is measured from the root, flattened to y = 0, and truncated to int. A
		// result below 1 is clamped to 1 so the ray keeps a length; for example, 0.4 truncates to
		// 0 and becomes 1.
		LongDis = (int)Vector3.Distance((Vector3)pos, new Vector3(ROOT.position.x, 0, ROOT.position.z));
		if (LongDis <= 0)
			LongDis = 1;
		DesPos = (Vector3)pos;
		Vector3 theAngle = (DesPos - new Vector3(ROOT.position.x, 0, ROOT.position.z)).normalized;
		GameObject building = null;
		// Only layer 9 is tested. On a hit, the struck object's BeaconManage component receives
		// ActiveBeacon with this unit's root object and the destination.
		if (Physics.Raycast(transform.position, theAngle, out hit, (float)LongDis, 1 << 9))
		{
			hitobsname = hit.collider.name;
			Debug.DrawLine(transform.position, hit.point, new Color(1.0f, 0.0f, 0.5f));
			building = hit.collider.gameObject;
			if (building != null)
				UnityRuntimeServices.Invoke(building.GetComponent("BeaconManage"), "ActiveBeacon", new object[] { ROOT.gameObject, DesPos }, typeof(MonoBehaviour));
		}
	}

	public virtual void BackScan(object i)
	{
		// Unboxing throws if the argument is not a bool.
		backScan = (bool) i;
	}

	public virtual void RadarOn(object i)
	{
		// As in BackScan, the argument must be a boxed bool.
		radarOn = (bool) i;
	}

	public void Main()
	{
	}
}
