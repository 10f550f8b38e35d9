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
	public float gravity = default(float);
	public int LowestY = 10;
	CharacterController controller;
	Vector3 moveDirection = Vector3.zero;
	bool grounded = true;
	Transform Cam;
	bool upCamMode;
	public bool mouseEdgeMove = true;
	object recordRot;
	object recordRot2;
	Vector2 mousePos;
	Vector3 iniPos;
	int moveType;
	public float camRect = 300;

	public virtual void Start()
	{
		if (!PlayerPrefs.HasKey("speed"))
		{
			PlayerPrefs.SetInt("upSpeed", ((int)upSpeed));
			PlayerPrefs.SetInt("speed", ((int)speed));
		}
		controller = (GetComponent(typeof(CharacterController)) as CharacterController);
		Cam = (transform as Component).transform.Find("Camera");
		iniPos = (transform as Component).transform.position;
		upSpeed = PlayerPrefs.GetInt("upSpeed");
		speed = PlayerPrefs.GetInt("speed");
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Tab))
		{
			if (!upCamMode)
			{
				recordRot = (Cam as Component).transform.rotation;
				recordRot2 = (transform as Component).transform.rotation;
				(Cam as Component).camera.orthographic = true;
				(transform as Component).transform.rotation = Quaternion.Euler(((float)0), ((float)0), ((float)0));
				(Cam as Component).transform.rotation = Quaternion.Euler(((float)80), ((float)0), ((float)0));
				UnityEngine.Camera.main.orthographicSize = camRect;
				upCamMode = true;
			}
			else
			{
				(Cam as Component).camera.orthographic = false;
				(transform as Component).transform.rotation = ((Quaternion)recordRot2);
				(Cam as Component).transform.rotation = ((Quaternion)recordRot);
				upCamMode = false;
			}
		}
		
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
			(transform as Component).transform.position = iniPos;
		moveDirection = new Vector3(Input.GetAxis("Horizontal"), ((float)0), Input.GetAxis("Vertical"));
		moveDirection = (transform as Component).transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		if ((Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey(KeyCode.C)) && !controller.isGrounded)
		{
			if (!upCamMode)
			{
				if (!(((transform as Component).transform.position.y - upSpeed) >= LowestY))
				{
					if (!((transform as Component).transform.position.y <= LowestY))
						(transform as Component).transform.Translate((Vector3.down * (float)5));
				}
				else
				{
					(transform as Component).transform.Translate((Vector3.down * upSpeed));
				}
			}
			else
			{
				if (!(camRect <= 100))
					camRect = Mathf.Max(camRect - (upSpeed * 5), 100);
				UnityEngine.Camera.main.orthographicSize = camRect;
			}
		}
		else
		{
			if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey(KeyCode.V))
			{
				if (!upCamMode)
					(transform as Component).transform.Translate((Vector3.up * upSpeed));
				else
				{
					camRect += (upSpeed * 5);
					UnityEngine.Camera.main.orthographicSize = camRect;
				}
			}
		}
		
		if (Input.GetKey(KeyCode.Z) && !upCamMode)
			(transform as Component).transform.Rotate(new Vector3(((float)0), ((float)-2), ((float)0)));
		else
			if (Input.GetKey(KeyCode.X) && !upCamMode)
			(transform as Component).transform.Rotate(new Vector3(((float)0), ((float)2), ((float)0)));
		if (Input.GetKey(KeyCode.F) && !upCamMode)
			Cam.Rotate(new Vector3(((float)1), ((float)0), ((float)0)));
		else
			if (Input.GetKey(KeyCode.G) && !upCamMode)
			Cam.Rotate(new Vector3(((float)-1), ((float)0), ((float)0)));
		moveDirection.y = 0;
		CharacterController cc = (GetComponent(typeof(CharacterController)) as CharacterController);
		CollisionFlags flags = cc.Move(moveDirection * Time.deltaTime);
	}

	public virtual void FixedUpdate()
	{
		switch (moveType)
		{
			case 1:
			{
				(transform as Component).transform.Translate(speed / 60, ((float)0), ((float)0));
				break;
			}

			case 2:
			{
				(transform as Component).transform.Translate(-speed / 60, ((float)0), ((float)0));
				break;
			}

			case 3:
			{
				(transform as Component).transform.Translate(((float)0), ((float)0), -speed / 60);
				break;
			}

			case 4:
			{
				(transform as Component).transform.Translate(((float)0), ((float)0), speed / 60);
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
} // Class FPSWalker
