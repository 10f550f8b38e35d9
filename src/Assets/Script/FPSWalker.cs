/*
 * Flying overhead camera rig moved with a CharacterController. Update reads keys and mouse: Tab
 * toggles an orthographic top view, arrow keys tune speed and upSpeed and save them to
 * PlayerPrefs, scroll or C/V change height or zoom, Z/X and F/G turn body and camera, and the axes
 * drive horizontal movement. Mouse-edge scrolling is decided in Update as moveType and applied in
 * FixedUpdate.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour
{
	public float speed = 200f;
	public float upSpeed = 10f;
	public float jumpSpeed = 8f;
	public float gravity;
	public int LowestY = 10;
	CharacterController controller;
	Vector3 moveDirection = Vector3.zero;
	bool grounded = true;
	Transform Cam;
	bool upCamMode;
	public bool mouseEdgeMove = true;
	object recordCamRot;
	object recordBodyRot;
	Vector2 mousePos;
	Vector3 iniPos;
	int moveType;
	public float camRect = 300;

	public virtual void Start()
	{
		// Seeds both preferences from the inspector values only when "speed" is missing; later
		// runs load the saved values over them.
		if (!PlayerPrefs.HasKey("speed"))
		{
			PlayerPrefs.SetInt("upSpeed", ((int)upSpeed));
			PlayerPrefs.SetInt("speed", ((int)speed));
		}
		controller = (GetComponent(typeof(CharacterController)) as CharacterController);
		Cam = transform.Find("Camera");
		iniPos = transform.position;
		upSpeed = PlayerPrefs.GetInt("upSpeed");
		speed = PlayerPrefs.GetInt("speed");
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Tab))
		{
			if (!upCamMode)
			{
				// Saves both rotations so the next Tab press restores the perspective view.
				recordCamRot = Cam.rotation;
				recordBodyRot = transform.rotation;
				Cam.camera.orthographic = true;
				transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				Cam.rotation = Quaternion.Euler(80f, 0f, 0f);
				UnityEngine.Camera.main.orthographicSize = camRect;
				upCamMode = true;
			}
			else
			{
				Cam.camera.orthographic = false;
				transform.rotation = ((Quaternion)recordBodyRot);
				Cam.rotation = ((Quaternion)recordCamRot);
				upCamMode = false;
			}
		}
		
		// Held keys change values every frame: upSpeed stays within 5–100 in steps of 1, and speed
		// within 30–800 in steps of 10 from the default 200.
		if (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.LeftShift))
		{
			if (!(upSpeed >= 100))
				upSpeed += 1;
			PlayerPrefs.SetInt("upSpeed", ((int)upSpeed));
		}
		
		if (Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.LeftShift))
		{
			if (!(upSpeed <= 5))
				upSpeed -= 1;
			PlayerPrefs.SetInt("upSpeed", ((int)upSpeed));
		}
		
		if (Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.LeftShift))
		{
			if (!(speed >= 800))
				speed += 10;
			PlayerPrefs.SetInt("speed", ((int)speed));
		}
		
		if (Input.GetKey(KeyCode.DownArrow) && !Input.GetKey(KeyCode.LeftShift))
		{
			if (!(speed <= 30))
				speed -= 10;
			PlayerPrefs.SetInt("speed", ((int)speed));
		}
		
		moveType = 0;
		// Edges are 20 pixels wide, and later checks override earlier ones, so at a corner the top
		// or bottom edge wins.
		if (mouseEdgeMove)
		{
			mousePos = Input.mousePosition;
			if (!(mousePos.x <= (Screen.width - 20)))
				moveType = 1;
			if (!(mousePos.x >= 20))
				moveType = 2;
			if (!(mousePos.y >= 20))
				moveType = 3;
			if (!(mousePos.y <= (Screen.height - 20)))
				moveType = 4;
		}
		
		if (Input.GetKey(KeyCode.L))
			transform.position = iniPos;
		moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		// Lowering needs the controller to be off the ground; in top view the same input zooms in
		// instead.
		if ((Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey(KeyCode.C)) && !controller.isGrounded)
		{
			if (!upCamMode)
			{
				// Descent stops at LowestY: with y 15, upSpeed 10 and LowestY 10, a full step
				// would land at 5, so the rig moves down 5 instead, and at or below 10 it doesn't
				// move.
				if (!((transform.position.y - upSpeed) >= LowestY))
				{
					if (!(transform.position.y <= LowestY))
						transform.Translate((Vector3.down * 5f));
				}
				else
				{
					transform.Translate((Vector3.down * upSpeed));
				}
			}
			else
			{
				// Zooming in shrinks the view by upSpeed×5 per frame down to a floor of 100.
				if (!(camRect <= 100))
					camRect = Mathf.Max(camRect - (upSpeed * 5), 100);
				UnityEngine.Camera.main.orthographicSize = camRect;
			}
		}
		else
		{
			// Rising and zooming out have no upper limit.
			if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey(KeyCode.V))
			{
				if (!upCamMode)
					transform.Translate((Vector3.up * upSpeed));
				else
				{
					camRect += (upSpeed * 5);
					UnityEngine.Camera.main.orthographicSize = camRect;
				}
			}
		}
		
		if (Input.GetKey(KeyCode.Z) && !upCamMode)
			transform.Rotate(new Vector3(0f, -2f, 0f));
		else
			if (Input.GetKey(KeyCode.X) && !upCamMode)
			transform.Rotate(new Vector3(0f, 2f, 0f));
		if (Input.GetKey(KeyCode.F) && !upCamMode)
			Cam.Rotate(new Vector3(1f, 0f, 0f));
		else
			if (Input.GetKey(KeyCode.G) && !upCamMode)
			Cam.Rotate(new Vector3(-1f, 0f, 0f));
		// Zeroing y keeps axis movement horizontal; height changes come only from the Translate
		// calls above.
		moveDirection.y = 0;
		CharacterController cc = (GetComponent(typeof(CharacterController)) as CharacterController);
		cc.Move(moveDirection * Time.deltaTime);
	}

	public virtual void FixedUpdate()
	{
		switch (moveType)
		{
			case 1:
			{
				// Edge scrolling moves speed/60 per physics step along local axes, not scaled by
				// deltaTime; speed 200 gives about 3.33 units per step.
				transform.Translate(speed / 60, 0f, 0f);
				break;
			}

			case 2:
			{
				transform.Translate(-speed / 60, 0f, 0f);
				break;
			}

			case 3:
			{
				transform.Translate(0f, 0f, -speed / 60);
				break;
			}

			case 4:
			{
				transform.Translate(0f, 0f, speed / 60);
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
} // Class FPSWalker
