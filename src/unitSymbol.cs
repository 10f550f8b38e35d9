/*
 * Draws a screen-space GUITexture marker over one unit, with a health bar, a team icon and panic
 * and forest badges. It passes mouse actions on the marker to the camera's CameraRay component and
 * the unit's movementManager. Start hides the marker off-screen, finds the PL camera scripts and
 * sets initial after one second. Target binds the unit: it caches the child components, colours
 * everything from CC by teamNum, registers with the unit and reads its symbol number. Update then
 * moves everything through MoveSymbol each frame and destroys the marker once the unit is gone.
 * Other scripts push state in through MYHP, PanicP, ForestP, ChangeAlpha and InAction.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class unitSymbol : MonoBehaviour
{
    private float SetAlpha;
    private Boolean panic;
    private Boolean bigPanic;
    private object lastTime;
    private Boolean SHITDWN;
    /// <summary>
    /// Symbol textures indexed by sn. Start applies the texture for the default sn of 1.
    /// </summary>
    public Texture2D[] normalTexA;
    /// <summary>
    /// Team colours indexed by the unit's teamNum, so teamNum must be 0 to 9.
    /// </summary>
    public Color[] CC;
    private int sn;
    private object HPSC;
    private Transform PANICo;
    private Transform FORESTo;
    private object PANIC;
    private object FOREST;
    private object Icon;
    /// <summary>
    /// Panic badge state: -1 hides the badge, and 0 to 4 are set by PanicP and passed to the panic
    /// component.
    /// </summary>
    private int panicR;
    /// <summary>
    /// Forest badge state: -1 hides the badge, and any other value from ForestP shows it.
    /// </summary>
    private int forestR;
    private object CameraRaySC;
    private object SymbolSC;
    private object PLCamera;
    private GameObject TGT;
    /// <summary>
    /// Height above the unit, in world units, at which the marker is projected. Target raises it to
    /// 20 for symbol 8.
    /// </summary>
    public int posOfAboveUnit;
    private Boolean initial;
    private string UnitScript;
    /// <summary>
    /// Extra opacity, set to 0.2 while InAction runs.
    /// </summary>
    private float addAlpha;
    private Boolean enemy;
    private float HPP;
    private Vector2 My2dPos;
    /// <summary>
    /// True for half a second after the marker is hovered with LeftShift held. OnMouseDown reads it
    /// to choose same-symbol selection.
    /// </summary>
    private Boolean sameUnitSelect;
    public unitSymbol()
    {
        this.SetAlpha = 1;
        this.normalTexA = new Texture2D[7];
        this.CC = new Color[10];
        this.sn = 1;
        this.posOfAboveUnit = 10;
        this.UnitScript = "movementManager";
        this.HPP = 1;
    }

    public virtual IEnumerator Start()
    {
        // Placing the marker beyond the screen corner hides it until MoveSymbol positions it.
        this.guiTexture.pixelInset = new Rect(Screen.width + 100, Screen.height + 100, 32, 20);
        // This requires an object named PL with a child named Camera, or the chain throws.
        this.PLCamera = GameObject.Find("PL").transform.Find("Camera");
        this.CameraRaySC = UnityRuntimeServices.Invoke(this.PLCamera, "GetComponent", new object[] {
                    "CameraRay"}, typeof(MonoBehaviour));
        this.SymbolSC = UnityRuntimeServices.Invoke(this.PLCamera, "GetComponent", new object[] {
                    "SymbolGenerator"}, typeof(MonoBehaviour));
        var color = this.guiTexture.color;
        color.a = 0.1f;
        this.guiTexture.color = color;
        this.lastTime = Time.time;
        this.guiTexture.texture = this.normalTexA[this.sn];
        this.HPSC = this.transform.Find("healthBar").GetComponent("healthBarUI");
        // Because initial turns true only after this second, a marker with no TGT is not destroyed
        // during its first second, which gives Target time to bind a unit.
        yield return new WaitForSeconds(1);
        this.initial = true;
    }

    public virtual void Target(object t)
    {
        this.PANICo = this.transform.Find("panic");
        this.FORESTo = this.transform.Find("forest");
        this.HPSC = this.transform.Find("healthBar").GetComponent("healthBarUI");
        this.PANIC = this.PANICo.GetComponent("panic");
        // The forest child is driven through the same panic component type as the panic child.
        this.FOREST = this.FORESTo.GetComponent("panic");
        this.FORESTo.gameObject.SetActive(false);
        this.PANICo.gameObject.SetActive(false);
        // Both badges start hidden until PanicP or ForestP report a state.
        this.forestR = -1;
        this.panicR = -1;
        this.gameObject.SetActive(true);
        this.TGT = ((GameObject)(t is GameObject ? t : Boo.Lang.Runtime.RuntimeServices.Coerce(t, typeof(GameObject))));
        var teamNum = UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "teamNum", new object[0], typeof(MonoBehaviour));
        // teamNum indexes CC here and in the next two calls, so a value outside 0 to 9 throws.
        this.guiTexture.color = this.CC[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(teamNum)];
        UnityRuntimeServices.Invoke(this.HPSC, "MYCLR", new object[] {
                    this.CC[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(teamNum)]}, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "UIcolor", new object[] {
                    this.CC[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(teamNum)]}, typeof(MonoBehaviour));
        // A RED unit is treated as an enemy, so clicking its marker reports ClickedEnemy instead
        // of selecting it.
        if (this.TGT.tag == "RED")
        {
            this.enemy = true;
        }
        UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "registerSymbol", new object[] {
                    this.gameObject}, typeof(MonoBehaviour));
        // When teamL is false the icon is hidden and Icon keeps its previous value. If Icon was
        // never set it stays null, and MoveSymbol skips it.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "teamL", new object[0], typeof(MonoBehaviour))))
        {
            this.transform.Find("icon").gameObject.SetActive(true);
            this.Icon = this.transform.Find("icon").GetComponent("icon");
            UnityRuntimeServices.Invoke(this.Icon, "Change", new object[] {
                        teamNum}, typeof(MonoBehaviour));
        }
        else
        {
            this.transform.Find("icon").gameObject.SetActive(false);
        }
        // The symbol number comes from the unit's unitSymbol method. Symbol 8 lifts the marker
        // higher above the unit.
        this.sn = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "unitSymbol", new object[0], typeof(MonoBehaviour)));
        if (this.sn == 8)
        {
            this.posOfAboveUnit = 20;
        }
    }

    public virtual void Update()
    {
        if (this.TGT != null)
        {
            this.MoveSymbol();
            var color = this.guiTexture.color;
            // With SetAlpha 0.2 after a mouse exit and InAction active, alpha is 0.2 + 0.15 + 0.2
            // = 0.55.
            color.a = this.SetAlpha + 0.15f + this.addAlpha;
            this.guiTexture.color = color;
        }
        else
        {
            if (this.TGT == null)
            {
                // Before initial is set, a missing TGT leaves the marker in place instead of
                // destroying it.
                if (this.initial)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    public virtual void MoveSymbol()
    {
        // Projects the point posOfAboveUnit above the unit through the PL camera.
        var screenPos = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.PLCamera, "camera"), "WorldToScreenPoint", new object[] {
                    this.TGT.transform.position + (Vector3.up * this.posOfAboveUnit)}, typeof(MonoBehaviour));
        // Screen coordinates become offsets from the screen centre (the half width uses integer
        // division). The extra -16 centres the 32-pixel rect. On a 1280x720 screen, a point at
        // (700, 400) gives x = -640 + 700 - 16 = 44 and y = 400 - 360 = 40.
        this.guiTexture.pixelInset = new Rect(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", -Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")), 16)), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), Screen.height / 2)), 32, 20);
        // The health bar and icon get the same centre-relative point without the -16, plus HPP for
        // the bar.
        UnityRuntimeServices.Invoke(this.HPSC, "DrawBar", new object[] {
                    Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", -Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")),
                    Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), Screen.height / 2),
                    this.HPP}, typeof(MonoBehaviour));
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.Icon, null))
        {
            UnityRuntimeServices.Invoke(this.Icon, "MyPos", new object[] {
                        Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", -Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")),
                        Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), Screen.height / 2),
                        1}, typeof(MonoBehaviour));
        }
        // This covers four cases: no badge, panic only, forest only, or both. When both show,
        // forest moves 9 pixels right and panic 9 left so they sit side by side. Forest always
        // gets 0 as its third argument, and panic gets panicR.
        if (this.forestR == -1)
        {
            if (this.panicR == -1)
            {
                this.FORESTo.gameObject.SetActive(false);
                this.PANICo.gameObject.SetActive(false);
            }
            else
            {
                this.FORESTo.gameObject.SetActive(false);
                this.PANICo.gameObject.SetActive(true);
                UnityRuntimeServices.Invoke(this.PANIC, "MyPos", new object[] {
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", -Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")),
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), Screen.height / 2),
                            this.panicR}, typeof(MonoBehaviour));
            }
        }
        else
        {
            if (this.panicR == -1)
            {
                this.FORESTo.gameObject.SetActive(true);
                this.PANICo.gameObject.SetActive(false);
                UnityRuntimeServices.Invoke(this.FOREST, "MyPos", new object[] {
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", -Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")),
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), Screen.height / 2),
                            0}, typeof(MonoBehaviour));
            }
            else
            {
                this.FORESTo.gameObject.SetActive(true);
                this.PANICo.gameObject.SetActive(true);
                UnityRuntimeServices.Invoke(this.FOREST, "MyPos", new object[] {
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", -Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")), 9),
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), Screen.height / 2),
                            0}, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.PANIC, "MyPos", new object[] {
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", -Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")), 9),
                            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), Screen.height / 2),
                            this.panicR}, typeof(MonoBehaviour));
            }
        }
    }

    public virtual void OnMouseEnter()
    {
        // Hovering makes the marker and bar fully opaque, notifies the unit, and calls
        // Freeze(true) on CameraRay. OnMouseExit reverses all three, and both methods need a bound
        // TGT.
        this.SetAlpha = 1;
        UnityRuntimeServices.Invoke(this.HPSC, "ChangeAlpha", new object[] {
                    1}, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "OnMouseOver", new object[0], typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.CameraRaySC, "Freeze", new object[] {
                    true}, typeof(MonoBehaviour));
    }

    public virtual void OnMouseExit()
    {
        // An alpha of 0.2 here gives 0.35 in Update when InAction is not active.
        this.SetAlpha = 0.2f;
        UnityRuntimeServices.Invoke(this.HPSC, "ChangeAlpha", new object[] {
                    0.3f}, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "OnMouseExit", new object[0], typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(this.CameraRaySC, "Freeze", new object[] {
                    false}, typeof(MonoBehaviour));
    }

    public virtual void OnMouseOver()
    {
        // Each frame with LeftShift held starts another SameUnit coroutine, and each one clears
        // the flag half a second after it starts.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            this.StartCoroutine(this.SameUnit());
        }
    }

    public virtual IEnumerator OnMouseDown()
    {
        // For own units, DeSelect runs first and the new selection follows one fixed update later.
        if (!this.enemy)
        {
            UnityRuntimeServices.Invoke(this.CameraRaySC, "DeSelect", new object[0], typeof(MonoBehaviour));
            yield return typeof(WaitForFixedUpdate);
            if (this.sameUnitSelect)
            {
                // During the shift-hover window, StartSpS receives the unit's position and symbol
                // number instead of selecting just this unit.
                UnityRuntimeServices.Invoke(this.CameraRaySC, "StartSpS", new object[] {
                            this.TGT.transform.position,
                            this.sn}, typeof(MonoBehaviour));
            }
            else
            {
                UnityRuntimeServices.Invoke(this.TGT.GetComponent(this.UnitScript), "Selected", new object[] {
                            false}, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(this.CameraRaySC, "SwitchParameta", new object[] {
                            this.TGT}, typeof(MonoBehaviour));
            }
        }
        else
        {
            // Clicking an enemy also calls Freeze(false) that OnMouseExit would otherwise send.
            UnityRuntimeServices.Invoke(this.CameraRaySC, "ClickedEnemy", new object[] {
                        this.TGT}, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(this.CameraRaySC, "Freeze", new object[] {
                        false}, typeof(MonoBehaviour));
        }
    }

    public virtual Color CCC(float x, float y, float z)
    {
        // Converts 0–255 channels to Unity's 0–1 range with alpha 1. For example, (255, 128, 0)
        // becomes about (1, 0.502, 0).
        return new Color(x / 255, y / 255, z / 255);
    }

    public virtual void ChangeAlpha(object aa)
    {
        // aa must be a boxed number. The bar is kept 0.1 above the marker, so 0.5 gives the marker
        // 0.5 and the bar 0.6.
        this.SetAlpha = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(aa);
        UnityRuntimeServices.Invoke(this.HPSC, "ChangeAlpha", new object[] {
                    Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", aa, 0.1f)}, typeof(MonoBehaviour));
    }

    public virtual void MYHP(float hp)
    {
        this.HPP = hp;
    }

    public virtual IEnumerator InAction()
    {
        // For three seconds the marker gains 0.2 opacity and the bar shows SetAlpha + 0.3, then
        // the bar drops to SetAlpha + 0.1. If calls overlap, the first one to finish clears
        // addAlpha while later ones are still waiting.
        this.addAlpha = 0.2f;
        UnityRuntimeServices.Invoke(this.HPSC, "ChangeAlpha", new object[] {
                    this.SetAlpha + 0.3f}, typeof(MonoBehaviour));
        yield return new WaitForSeconds(3);
        UnityRuntimeServices.Invoke(this.HPSC, "ChangeAlpha", new object[] {
                    this.SetAlpha + 0.1f}, typeof(MonoBehaviour));
        this.addAlpha = 0;
    }

    public virtual Vector2 Return2DdPos()
    {
        return this.My2dPos;
    }

    public virtual void AutoSelect()
    {
        Debug.Log("autoSelect");
        // Only the marker's base alpha changes here; the health bar's alpha is left as it was.
        this.SetAlpha = 1;
    }

    public virtual void PanicP(float p, object inZone)
    {
        // The mapping is: p below 0.2 gives 1 in zone or 2 outside; p below 0.6 gives 0 or 3;
        // otherwise -1 (badge hidden) or 4. For example, p 0.5 outside the zone gives 3.
        if (p < 0.2f)
        {
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(inZone))
            {
                this.panicR = 1;
            }
            else
            {
                this.panicR = 2;
            }
        }
        else
        {
            if (p < 0.6f)
            {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(inZone))
                {
                    this.panicR = 0;
                }
                else
                {
                    this.panicR = 3;
                }
            }
            else
            {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(inZone))
                {
                    this.panicR = -1;
                }
                else
                {
                    this.panicR = 4;
                }
            }
        }
    }

    public virtual void ForestP(int p)
    {
        // -1 hides the forest badge in MoveSymbol, and any other value shows it.
        this.forestR = p;
    }

    public virtual IEnumerator SameUnit()
    {
        this.sameUnitSelect = true;
        yield return new WaitForSeconds(0.5f);
        this.sameUnitSelect = false;
    }

    public virtual Color rtrnClr(object teamnum)
    {
        // teamnum must unbox to an int from 0 to 9, the range CC covers.
        return this.CC[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(teamnum)];
    }
}
