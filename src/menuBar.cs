/*
 * Lays out a menu bar: Start places its title text, description text and 171 by 35 picture
 * relative to this object's GUITexture pixel inset, and a mouse release loads scene Snum if it can
 * be loaded.
 */
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class menuBar : MonoBehaviour
{
    public string  titleL;
    public string  setumeiL;
    public Texture2D  titlePicture;
    public GameObject  title;
    public GameObject  setsumei;
    public GameObject  titlePic;
    public int Snum = 8;

	
    public virtual void Start()
    {
	var pos = guiTexture.pixelInset;
	title.guiText.text = titleL;
	setsumei.guiText.text = setumeiL;
	title.guiText.pixelOffset = new Vector2(pos.x + 100,pos.y+30);
	setsumei.guiText.pixelOffset = new Vector2(pos.x + 475, pos.y-2);
	titlePic.guiTexture.texture = titlePicture;
	titlePic.guiTexture.pixelInset = new Rect(pos.x,pos.y,171,35);
    }
	
	
    public virtual void Update()
    {	
    }
			
    public virtual void OnMouseUp()
    {
	print(titleL);
	if(Application.CanStreamedLevelBeLoaded(Snum))
	{
	  Application.LoadLevel(Snum);
	}
    }
	
}
