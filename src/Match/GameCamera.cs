using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The match camera: the shots of the camera table (CameraDataTBL) put on the scene's camera,
	/// following a target (the ball, a fielder) when one is set, and a short shake on big hits.
	/// While locked (the simulation), the shot stays as it is.
	/// </summary>
	public class GameCamera
	{
		private const float ShakeTime = 0.3f;
		private const float ShakePower = 0.2f;

		private ICameraData[] camData = null;
		private CameraLevel camLevel = CameraLevel._02;
		private CameraData curCameraData = null;
		private Animation animation = null;
		private GameObject ownCamera = null;	// made here when the scene has no main camera

		private Transform target = null;
		private bool followHeight = false;		// the camera rises and falls with its target
		private bool isMove = false;			// glides to its place (damping) instead of jumping there
		private bool isTraceBall = false;		// keeps looking at its target
		private bool isLock = false;
		private bool isAfterError = false;
		private bool isMirror = false;			// the shot mirrored (left-handed batter)
		private float shakeTime = 0f;
		private Vector3 shakeOffset = Vector3.zero;

		public Camera camera { get; private set; }
		public CameraType cameraType { get; private set; }
		public CameraType curViewCamera { get; private set; }
		public float curCamTime { get; private set; }

		public CameraActionType actionType
		{
			get { return curCameraData != null ? curCameraData.action : CameraActionType.None; }
		}

		public bool isActiveName
		{
			get { return curCameraData == null || curCameraData.activeName; }
		}

		public bool isActiveCatcherArm
		{
			get { return curCameraData == null || curCameraData.activeCatcherArm; }
		}

		// The view game's shot as a number of the auto-play shots (from 0).
		public int curCameraNO
		{
			get
			{
				if (curViewCamera < CameraType.AutoPlayCameraStart || CameraType.AutoPlayCameraEnd < curViewCamera)
					return 0;
				return (int)curViewCamera - (int)CameraType.AutoPlayCameraStart;
			}
		}

		public GameCamera()
		{
			cameraType = CameraType.None;
			curViewCamera = CameraType.Max;
		}

		public bool Initialize()
		{
			camera = Camera.main;
			if (camera == null)
			{
				ownCamera = new GameObject("GameCamera");
				ownCamera.tag = "MainCamera";
				camera = ownCamera.AddComponent<Camera>();
			}

			animation = camera.GetComponent<Animation>();
			if (animation == null)
				animation = camera.gameObject.AddComponent<Animation>();

			camData = new ICameraData[(int)CameraType.Max];
			List<CameraData> camList = new List<CameraData>();
			for (int i = 0; i < (int)CameraType.Max; ++i)
			{
				if (!CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, camList))
					continue;

				camData[i] = (1 < camList.Count) ? new CameraDataEx(camList) : camList[0];

				foreach (CameraData data in camList)
				{
					if (!string.IsNullOrEmpty(data.animationClip) && animation.GetClip(data.animationClip) == null)
					{
						AnimationClip clip = Resources.Load(string.Format("{0}/{1}", CameraSetting.resourceDir, data.animationClip)) as AnimationClip;
						if (clip != null)
							animation.AddClip(clip, data.animationClip);
					}
				}
			}
			isLock = false;
			return true;
		}

		public void Destroy()
		{
			if (ownCamera != null)
				GameObject.Destroy(ownCamera);
			ownCamera = null;
			camera = null;
			camData = null;
			curCameraData = null;
			target = null;
			isLock = isMove = isTraceBall = isAfterError = false;
			shakeTime = 0f;
		}

		public void Update()
		{
			curCamTime += Time.deltaTime;
			if (camera == null)
				return;

			Transform camTrans = camera.transform;
			camTrans.localPosition -= shakeOffset;
			shakeOffset = Vector3.zero;

			// Beside the target it follows, or (moving) to the shot's own place.
			if (curCameraData != null && (target != null || isMove))
			{
				Vector3 goal = (target != null) ? GetTargetPos() : MirrorPos(curCameraData.position);
				camTrans.localPosition = isMove ? Vector3.Lerp(camTrans.localPosition, goal, curCameraData.damping * Time.deltaTime) : goal;
			}

			if (0f < shakeTime)
			{
				shakeTime -= Time.deltaTime;
				shakeOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * ShakePower * Mathf.Clamp01(shakeTime / ShakeTime);
				camTrans.localPosition += shakeOffset;
			}
		}

		public void FixedUpdate()
		{
			if (camera == null || target == null || !isTraceBall)
				return;

			// Looks at the target, the tilt held within limitAngleX of the shot's own.
			Transform camTrans = camera.transform;
			camTrans.LookAt(target.position);
			if (curCameraData != null)
			{
				Vector3 euler = camTrans.localEulerAngles;
				float limit = Singleton<GameGlobal>.Inst.limitAngleX;
				float tilt = (euler.x - curCameraData.rotation.x) % 360f;
				if (180f < tilt) tilt -= 360f;
				else if (tilt < -180f) tilt += 360f;
				euler.x = curCameraData.rotation.x + Mathf.Clamp(tilt, -limit, limit);
				camTrans.localEulerAngles = euler;
			}
		}

		/// <param name="mirror">the shot mirrored left to right (a left-handed batter)</param>
		/// <param name="targetObj">the object the shot follows, none if null</param>
		public void ActiveCamera(CameraType type, bool mirror = false, GameObject targetObj = null)
		{
			if (isLock)
				return;
			if (!SetCameraData(type, mirror))
				return;

			isMove = false;
			SetTarget(targetObj);

			Transform camTrans = camera.transform;
			camTrans.localPosition = MirrorPos(curCameraData.position);
			camTrans.localEulerAngles = MirrorRot(curCameraData.rotation);
			if (target != null)
				SetTargetPos();

			if (!string.IsNullOrEmpty(curCameraData.animationClip))
				animation.Play(curCameraData.animationClip);
			else
				animation.Stop();
		}

		public void ActiveBatterCamera(bool isLeftHand)
		{
			ActiveCamera(CameraType.Batter_View_02, isLeftHand);
		}

		public void ActivePitcherCamera()
		{
			ActiveCamera(CameraType.Pitcher_View_01);
		}

		public void ActiveViewCamera()
		{
			ActiveCamera(curViewCamera);
		}

		// The shot changes to type from where the camera stands; SetMove then brings it there.
		public void OnHitCamera(CameraType type)
		{
			if (isLock)
				return;
			if (SetCameraData(type, false))
				animation.Stop();
		}

		public void SetMove()
		{
			isMove = true;
		}

		public void SetLock(bool bLock)
		{
			isLock = bLock;
		}

		public void SetTarget(GameObject targetObj, bool bFollowHeight = false)
		{
			if (isLock)
				return;
			target = (targetObj != null) ? targetObj.transform : null;
			followHeight = bFollowHeight;
			isTraceBall = (target != null);
		}

		// Puts the camera at its place beside the target at once.
		public void SetTargetPos()
		{
			if (camera != null && target != null && curCameraData != null)
				camera.transform.localPosition = GetTargetPos();
		}

		public void SetTraceBall(bool bTrace)
		{
			isTraceBall = bTrace;
		}

		public void SetAfterError(bool bAfterError)
		{
			isAfterError = bAfterError;
		}

		// At a fielder's throw: after an error, or with the batter running past first, the wide
		// trace shot takes over (the thrown ball becomes its target next).
		public void CheckDefenderCamera(bool isLongRun)
		{
			if (isAfterError || isLongRun)
			{
				ActiveCamera(CameraType.TraceCamera_02);
				isAfterError = false;
			}
		}

		public void Shake()
		{
			shakeTime = ShakeTime;
		}

		private bool SetCameraData(CameraType type, bool mirror)
		{
			if (camera == null || camData == null || type < 0 || CameraType.Max <= type || camData[(int)type] == null)
				return false;
			CameraData data = camData[(int)type].getData;
			if (data == null)
				return false;

			curCameraData = data;
			cameraType = type;
			curCamTime = 0f;
			isMirror = mirror;
			camera.fieldOfView = data.fov;
			camera.nearClipPlane = data.near;
			camera.farClipPlane = data.far;
			return true;
		}

		private Vector3 GetTargetPos()
		{
			Vector3 pos = target.position + MirrorPos(curCameraData.offset);
			if (!followHeight)
				pos.y = curCameraData.offset.y;
			else
				pos.y = Mathf.Min(pos.y, curCameraData.offset.y + Singleton<GameGlobal>.Inst.moveCameraY);
			return pos;
		}

		private Vector3 MirrorPos(Vector3 pos)
		{
			if (isMirror)
				pos.x = -pos.x;
			return pos;
		}

		private Vector3 MirrorRot(Vector3 euler)
		{
			if (isMirror)
			{
				euler.y = -euler.y;
				euler.z = -euler.z;
			}
			return euler;
		}
	}
}
