/*
 * Moves a projectile forward and applies hit effects and damage when it touches something. Target
 * must be called to start the flight: it stores the firing root, target and squared distance, and
 * aims a non-homing shell once at a predicted position. While fired is set, Update moves the shell
 * forward every frame and steers a homing shell. OnTriggerEnter sorts each contact into enemy
 * unit, forest or other. DestroyShell ends the shell, and Start calls it when selfKillTime runs
 * out.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[System.Serializable]
public class shell : MonoBehaviour {
    GameObject target;
    
    object targetPos;
    
    float altitude;
    
    float perDis;
    
    bool fired;
    
    bool rdyKilled;
    
    bool throughForest;

    public int targetabove = 3;
    
    object ROOTobj;
    
    /// <summary>
    /// Dis is compared against squared ranges such as 220*220, so callers pass a squared distance.
    /// </summary>
    object Dis;
    
    /// <summary>
    /// flied becomes true flyTime seconds after Target; until then BunkerKill does nothing.
    /// </summary>
    bool flied;

    public bool horming;

    public bool hormingRealistic;

    public float hormingRotateSpd = 1F;
    
    object atkTag;

    public float spd = 5F;

    string unitScript = "movementManager";

    public int dmgType;

    public float dmg = 10F;

    public float panic = 10F;

    public int effectArea = 100;

    /// <summary>
    /// When nonzero, damage is shifted by an integer from -randomDmg to randomDmg-1, because the
    /// int overload of Random.Range excludes its maximum.
    /// </summary>
    public int randomDmg = 0;

    public GameObject hitEffect1;

    public int hitE1_unitType = 1;

    public GameObject hitEffect2;

    public int hitE2_unitType = 2;

    public bool allWayThrough;

    /// <summary>
    /// With allWayThrough set, this is the number of qualifying contacts the shell survives before
    /// it is destroyed.
    /// </summary>
    public int throughCount = 1;

    int thCount;

    public float flyTime = 0.05F;

    public float selfKillTime = 2F;

    /// <summary>
    /// This is the base argument for the target's FuturePos; nearer distance tiers subtract from
    /// it.
    /// </summary>
    public float futureTime = 1.3F;

    public bool hitGround;

    public Transform detachSmoke;
    

    
    /// <summary>
    /// A timed self-destruct: if nothing ends the shell first, after selfKillTime it spawns
    /// hitEffect1 one unit up and destroys itself.
    /// </summary>
    public virtual IEnumerator Start (){
        this.name = "shell";
        yield return new WaitForSeconds ( selfKillTime );
        if ( hitEffect1 != null ){
            GameObject Clone2 = (GameObject)GameObject.Instantiate(hitEffect1, transform.position+Vector3.up, transform.rotation);
        }
        DestroyShell ();
    }
    
    public virtual IEnumerator Target ( object tgt , object root , object ignoreforest , object targetTag , object dis  ){
        ROOTobj = root;
        Dis = dis;
        target = (GameObject)tgt;
        if (target != null)
            targetPos = target.transform.position;
        atkTag = targetTag;
        if (!horming && (target != null)){
            object aimPos = null;
            // Farther targets get a longer lead and a wider random spread. For example, Dis 50000
            // is above 48400, so it uses futureTime ±0.5. Dis 10000 is not above 16900, so it uses
            // futureTime-0.8 with no spread.
            if (RuntimeServices.UnboxSingle(Dis) > 220 * 220){
                aimPos = UnityRuntimeServices.Invoke(target.GetComponent(unitScript), "FuturePos", new object[]{futureTime+UnityEngine.Random.Range(-0.5F,0.5F)},typeof(MonoBehaviour));
            }
            else if (RuntimeServices.UnboxSingle(Dis) > 190 * 190){
                aimPos = UnityRuntimeServices.Invoke(target.GetComponent(unitScript), "FuturePos", new object[]{futureTime-0.2f+UnityEngine.Random.Range(-0.4F,0.4F)},typeof(MonoBehaviour));
            }
            else if (RuntimeServices.UnboxSingle(Dis) > 28100){
                aimPos = UnityRuntimeServices.Invoke(target.GetComponent(unitScript), "FuturePos", new object[]{futureTime-0.4f+UnityEngine.Random.Range(-0.3F,0.3F)},typeof(MonoBehaviour));
            }
            else if (RuntimeServices.UnboxSingle(Dis) > 130 * 130){
                aimPos = UnityRuntimeServices.Invoke(target.GetComponent(unitScript), "FuturePos", new object[]{futureTime-0.6f+UnityEngine.Random.Range(-0.2F,0.2F)},typeof(MonoBehaviour));
            }
            else{
                aimPos = UnityRuntimeServices.Invoke(target.GetComponent(unitScript), "FuturePos", new object[]{futureTime-0.8f},typeof(MonoBehaviour));
            }
            // The shell aims 2 units above the predicted position; homing shells are aimed in
            // Update instead.
            UnityRuntimeServices.Invoke(transform, "LookAt", new object[]{RuntimeServices.InvokeBinaryOperator("op_Addition", aimPos, Vector3.up*2f)},typeof(MonoBehaviour));
        }
        throughForest = RuntimeServices.UnboxBoolean(ignoreforest);
        // fired lets Update start moving the shell; flied only follows after the flyTime wait.
        fired = true;
        yield return new WaitForSeconds ( flyTime );
        flied = true;
    }
    
    public virtual void  Update (){
        if (fired){
			
            // Destroy is deferred until the end of the frame, so the rest of Update still runs
            // after this call.
            if (RuntimeServices.EqualityOperator(ROOTobj, null))
                DestroyShell();
            // Destroyed targets compare equal to null. Without a target, only an allWayThrough
            // shell keeps flying; any other shell spawns hitEffect2 and ends.
            if ((target != null) || allWayThrough){
                if (horming && (target != null)){
                    if (!hormingRealistic)
                        transform.LookAt(target.transform.position + Vector3.up * 2);
                    else
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position + Vector3.up * 2 - transform.position), hormingRotateSpd * Time.deltaTime * 60);
                }
                // spd is in units per frame at 60 fps, so spd 5 covers 300 units per second.
                transform.Translate(0, 0, spd*Time.deltaTime*60);
            }
            else{
                if (hitEffect2 != null){
                    GameObject Clone = (GameObject)GameObject.Instantiate(hitEffect2, transform.position, transform.rotation);
                }
                DestroyShell();
            }
        }
    }
    
    public virtual IEnumerator OnTriggerEnter ( Collider other  ){
        GameObject Clone;
        // A Terrain hit destroys the shell only when hitGround is set; the checks below still run
        // in this frame.
        if (hitGround){
            if (other.name == "Terrain"){
                if (hitEffect1 != null)
                Clone = (GameObject)GameObject.Instantiate(hitEffect1, transform.position, transform.rotation);
                DestroyShell();
            }
        }
        // The shell reacts only to units of the team opposite its firing root, to Forest, or to a
        // null tag; it passes through any other contact without effect.
        if ((RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ROOTobj, "tag"), "RED") && (other.tag == "BLUE")) || ((RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ROOTobj, "tag"), "BLUE") && (other.tag == "RED")) || ((other.tag == "Forest") || (other.tag == null)))){
            if ((other.tag == "BLUE") || (other.tag == "RED")){
                Collider[] hC;
                if ((RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ROOTobj, "tag"), "BLUE") && (effectArea > 0))){
                    // Blue shells also call IMakeUMad, passing the firing root, on every
                    // RED-tagged collider within effectArea in layer 8 (mask 256 = 1<<8).
                    hC = Physics.OverlapSphere(transform.position, effectArea, 256);
                    for (int i  = 0; i  < hC.Length  ; i ++){
                        if (hC[i].tag == "RED"){
                            UnityRuntimeServices.Invoke(hC[i].GetComponent(unitScript), "IMakeUMad", new object[]{ROOTobj},typeof(MonoBehaviour));
                        }
                    }
                }
                // The hit effect is chosen by whether the unit's UnitType matches hitE1_unitType
                // or hitE2_unitType.
                if ( RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(other.GetComponent(unitScript), "UnitType", new object[]{},typeof(MonoBehaviour)), hitE1_unitType) && (hitEffect1 != null) ){
                    GameObject Clone2 = (GameObject)GameObject.Instantiate(hitEffect1, transform.position, transform.rotation);
                }
                else if ( RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(other.GetComponent(unitScript), "UnitType", new object[]{},typeof(MonoBehaviour)), hitE2_unitType) && (hitEffect2 != null) ){
                    GameObject Clone3 = (GameObject)GameObject.Instantiate(hitEffect2, transform.position, transform.rotation);
                }
                // Setting spd to zero holds the shell at the hit point during the one-step wait
                // that comes before damage is applied.
                if (!allWayThrough)
                    spd = 0;
                // Damage is applied after the next fixed update, and the unit may be destroyed
                // during that wait, so other is checked again.
                yield return new WaitForFixedUpdate();
                if (other != null){
                    // Damage receives the type, the amount, the panic value, the shell position
                    // and the firing root.
                    if(randomDmg == 0)
                        UnityRuntimeServices.Invoke(other.GetComponent(unitScript), "Damage", new object[]{dmgType, dmg, RuntimeServices.Coerce(this.panic, typeof(System.Single)), transform.position, ROOTobj},typeof(MonoBehaviour));
                    else
                        UnityRuntimeServices.Invoke(other.GetComponent(unitScript), "Damage", new object[]{dmgType, dmg + UnityEngine.Random.Range(-randomDmg, randomDmg), RuntimeServices.Coerce(this.panic, typeof(System.Single)), transform.position, ROOTobj},typeof(MonoBehaviour));
                }
            }
            else if (other != null){
                // Non-unit hits other than Forest always show hitEffect1; Forest shows it only
                // when the shell cannot pass through forest.
                if (other.tag != "Forest"){
                    if (hitEffect1 != null){
                        GameObject Clone4 = (GameObject)GameObject.Instantiate(hitEffect1, transform.position+Vector3.up, transform.rotation);
                    }
                }
                else{
                    if (!throughForest){
                        Debug.Log ("hit!p");
                        if (hitEffect1 != null){
                            GameObject Clone5 = (GameObject)GameObject.Instantiate(hitEffect1, transform.position, transform.rotation);
                        }
                    }
                }
            }
            // Without allWayThrough, any contact ends the shell except Forest when throughForest
            // is set. With allWayThrough, every qualifying contact, Forest included, counts toward
            // throughCount.
            if (other != null){
                if (!allWayThrough){
                    if (other.tag != "Forest"){
                        DestroyShell ();
                    }
                    else if ((throughForest == false)){
                        DestroyShell ();
                    }
                }
                else{
                    thCount++;
                    if (thCount >= throughCount)
                        DestroyShell();
                }
            }
        }
    }
    
    /// <summary>
    /// Ends the shell with hitEffect1, but only once flyTime has passed since Target; earlier calls
    /// have no effect.
    /// </summary>
    public virtual void  BunkerKill (){
        if (flied){
            if (hitEffect1 != null){
                GameObject Clone = (GameObject)GameObject.Instantiate(hitEffect1, transform.position, transform.rotation);
            }
            DestroyShell ();
        }
    }
    
    /// <summary>
    /// Ends the shell the same way as BunkerKill, but without waiting for flyTime.
    /// </summary>
    public virtual void  BunkerAllKill (){
        if (hitEffect1 != null){
            GameObject Clone = (GameObject)GameObject.Instantiate(hitEffect1, transform.position, transform.rotation);
        }
        DestroyShell ();
    }
    
    /// <summary>
    /// Returns the firing root object that was passed to Target.
    /// </summary>
    public virtual object ReturnROOT (){
        return ROOTobj;
    }
    
    /// <summary>
    /// Unparents detachSmoke first so the smoke stays in the scene when the shell is destroyed.
    /// </summary>
    public virtual void  DestroyShell (){
        if (detachSmoke != null){
            detachSmoke.parent = null;
        }
        Destroy(gameObject);
    }
    public virtual void  Main (){
    }

}
