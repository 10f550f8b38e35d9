/// <summary>
/// Keeps this object at offset addPos from tgt, always facing it; scroll wheel or C/V step it along
/// its facing axis, Z/X strafe, arrow keys tune the step. Every half second a raycast toward tgt
/// picks mateA or mateB for both obj1 and obj2.
/// </summary>
[System.Serializable]
public class alwaysLookat : UnityEngine.MonoBehaviour
{
public UnityEngine.Transform tgt;
private int upSpeed = 20;
private UnityEngine.Vector3 addPos;
/// <summary>
/// Holds a boxed value, and only floats are stored in it, so the float cast in Update succeeds.
/// </summary>
private object lastTime = 0f;
public UnityEngine.Transform obj1;
public UnityEngine.Transform obj2;
public UnityEngine.Material mateA;
public UnityEngine.Material mateB;

public virtual void Start ()
{
    if (tgt != null)
    {
        addPos = transform.position - tgt.transform.position;
        lastTime = UnityEngine.Time.time;
    }
}

public virtual void Update ()
{
    if (tgt != null)
    {
        transform.position = tgt.transform.position + addPos;
        if (UnityEngine.Input.GetAxis("Mouse ScrollWheel") > 0 || UnityEngine.Input.GetKey(UnityEngine.KeyCode.C))
        {
            // Forward steps happen only while addPos.y plus upSpeed exceeds 100: addPos.y 110 with
            // upSpeed 20 gives 130, so it moves.
            if (!((addPos.y + upSpeed <= 100)))
            {
                transform.Translate(UnityEngine.Vector3.forward * upSpeed);
            }
        }
        else if (UnityEngine.Input.GetAxis("Mouse ScrollWheel") < 0 || UnityEngine.Input.GetKey(UnityEngine.KeyCode.V))
        {
            // Backward steps stop once addPos.y reaches 300.
            if (!((addPos.y >= 300)))
            {
                transform.Translate(UnityEngine.Vector3.back * upSpeed);
            }
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Z))
        {
            transform.Translate(UnityEngine.Vector3.left * 2);
        }
        else if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.X))
        {
            transform.Translate(UnityEngine.Vector3.right * 2);
        }
        // upSpeed changes by one per held frame, rising to at most 100 and falling to at least 5.
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) && upSpeed < 100)
        {
            upSpeed += 1;
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) && upSpeed > 5)
        {
            upSpeed -= 1;
        }
        // Recapturing the offset after input keeps these moves for the next frame instead of
        // snapping back.
        addPos = transform.position - tgt.transform.position;
        transform.LookAt(tgt.transform.position);
        if (((float)lastTime + 0.5f) < UnityEngine.Time.time)
        {
            UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
            // Aims 3 units above tgt, up to 6000 units; a miss gives the same result as a BLUE
            // hit.
            if (UnityEngine.Physics.Raycast(transform.position, (tgt.transform.position + (UnityEngine.Vector3.up * 3) - transform.position).normalized, out hit, 6000))
            {
                if (hit.transform.tag != "BLUE")
                {
                    obj1.renderer.material = mateB;
                    obj2.renderer.material = mateB;
                }
                else
                {
                    obj1.renderer.material = mateA;
                    obj2.renderer.material = mateA;
                }
            }
            else
            {
                obj1.renderer.material = mateA;
                obj2.renderer.material = mateA;
            }
            lastTime = UnityEngine.Time.time;
        }
    }
}

}
