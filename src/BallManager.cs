/*
 * Drives the scene's single ball object through its modes: pitched along a spline, hit or thrown
 * under BallPhysics, caught and carried by a fielder, or hidden. Initialize must run before
 * anything else; it looks up "BaseBall" and its child objects, and if that object is missing it
 * returns early with every reference still null. SetBallType is the shared switch that each
 * launch, catch and reset path calls to reset the transform and toggle the shadow, motion blur,
 * indicator and trail. Update is called repeatedly to move the landing indicator, cycle trail
 * effects and hide thrown balls. A pitch advances only through UpdateBallLocation, which follows
 * the spline built by one of the BuildSplinePoint methods.
 */
using UnityEngine;
using Match;
public class BallManager
{
	/// <summary>
	/// Index into ballTrail that rotates 0, 1, 2, 0 as trails are activated.
	/// </summary>
	private int		curTrail;
	/// <summary>
	/// Action time after which a ThrowBall is hidden; any value of zero or less disables this, and
	/// MakeThrowBall sets it to -1.
	/// </summary>
	private float 	DestroyTime;

	public GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public GameObject ballObject	{	get; private set; }
	public GameObject ballShadow	{	get; private set; }
	public GameObject ballMotionBlur{	get; private set; }
	public Animation ballAnimation	{	get; private set; }
	public BallPhysics ballPhysics	{	get; private set; }
	public BallType ballType 		{	get; private set; }
	private GameObject ballIndicator{	get; set; }
	public GameObject[] ballTrail{	get; private set; }

	private SplineData splineData	{ get; set; }

	public Spline splineBall		{ get; private set; }
	public Vector2 splineZeroPos	{ get; private set; }
	/// <summary>
	/// Progress along splineBall; BuildSplinePoint methods reset it to 0, and it stops advancing
	/// once it reaches 1.
	/// </summary>
	public float pitchRatio			{ get; private set; }
	
	/// <summary>
	/// One-shot request set by SetBallType and consumed by the next Update, so each launch turns on
	/// at most one trail.
	/// </summary>
	private bool ballTrailActivate { get;  set; }
	//단위 m
	public float throwDistance { get; private set; }

	public void Initialize ()
	{
		ballObject = GameObject.Find ("BaseBall");
		if (ballObject == null) 
			return;

		// Three trail effects start hidden; Update turns on the next one in turn for each launch
		// that asks for a trail.
		ballTrail = new GameObject[3];
		ballTrail [0] = ballObject.transform.Find ("Eff_Trail_1").gameObject;
		ballTrail [1] = ballObject.transform.Find ("Eff_Trail_2").gameObject;
		ballTrail [2] = ballObject.transform.Find ("Eff_Trail_3").gameObject;
		ballTrail [0].SetActive (false);
		ballTrail [1].SetActive (false);
		ballTrail [2].SetActive (false);

		ballShadow = ballObject.transform.Find ("SHProjector").gameObject;
		ballMotionBlur = ballObject.transform.Find ("MotionBlur").gameObject;
		ballAnimation = ballObject.transform.GetComponentInChildren<Animation> ();
		ballIndicator = GameObject.Find ("BallPos");

		ballPhysics = ballObject.GetComponent<BallPhysics> ();
		ballPhysics.Initialize ();
		// Physics events from the ball are forwarded to the game manager's OnBallReport.
		ballPhysics.SetReportFunction (gameMgr.OnBallReport);

		SetBallType (BallType.None);

		splineData = new SplineData ();
		splineData.Initialize ();
		splineBall = new Spline ();
		// Starts at the configured distance; SetThrowDistance later measures any new distance
		// against this same config value.
		throwDistance = GameConfigTBL.GetData(GameConfigType.ThrowDistance);
	}

	public void Update ()
	{
		if (ballType == BallType.HitBall) {
			// The landing indicator follows a hit ball only once its live time reaches its action
			// time, and is hidden after impact.
			if (ballPhysics.GetLiveTime () >= ballPhysics.GetActionTime ()) {
				if (ballIndicator.activeSelf == true) {
					if (!ballPhysics.IsImpacted ())
						UpdateBallIndicator ();
					else
						ballIndicator.SetActive (false);
				}
			}
		}

		if (ballTrailActivate) {
			ballTrailActivate = false;
			curTrail++;
			// Wraps the index, so after trail 2 the next launch uses trail 0.
			if (curTrail > 2)
				curTrail = 0;
			ballTrail [curTrail].SetActive (true);
		}

		// if no catcher, remove ball on time
		if (ballType == BallType.ThrowBall) {
			// Only a positive DestroyTime that the physics action time has passed hides the thrown
			// ball.
			if (DestroyTime > 0 && ballPhysics.GetActionTime () > DestroyTime) {
				DestroyBall ();
			}
		}
	}

	public void DestroyBall ()
	{
		SetBallType (BallType.None);
	}

	public void UpdateBallLocation (float time, float ballSpeed)
	{
		if (ballType == BallType.PitchBall) {
			if (pitchRatio < 1f) {
				// Time as a fraction of ballSpeed; for example time 0.25 with ballSpeed 0.5 gives
				// 0.5. The last step can pass 1, and that position is then kept because the check
				// above stops further updates.
				pitchRatio = time / ballSpeed;
				
				Vector3 point = splineBall.FindPosition (pitchRatio);
				ballObject.transform.position = point;
			}
		}
	}

	// This is Plane or test indicator
	private void UpdateBallIndicator ()
	{
		Vector3 newPos = ballObject.transform.position;
		// Height is clamped to 50 so the lerp factor stays within 0..1; a ball at y = 25 gives a
		// projector size of 0.5 + 7.5 × 0.5 = 4.25, and the indicator itself is placed at y = 5
		// under the ball.
		if (newPos.y > 50.0f)
			newPos.y = 50.0f;
			
		ballIndicator.GetComponent<Projector> ().orthographicSize = Mathf.Lerp (0.5f, 8.0f, newPos.y / 50.0f);
		newPos.y = 5.0f;
		ballIndicator.transform.position = newPos;
	}

	public void Reset ()
	{
		SetBallType (BallType.None);
		ballObject.transform.position = Vector3.zero;
		ballPhysics.Initialize ();
	}

	public void ResetPhysics ()
	{
		ballPhysics.Initialize ();
	}

	public void SetThrowDistance(float dist)
	{
		throwDistance = dist;
		// The ratio is relative to the configured distance, so passing that same distance gives 1
		// and half of it gives 0.5.
		splineBall.SetThrowRatio(throwDistance/GameConfigTBL.GetData(GameConfigType.ThrowDistance));
	}

	public Vector3 GetBallPos ()
	{
		return ballObject.transform.position;
	}

	public void SetBallType (BallType type)
	{
		ballType = type;

		// Detaching and resetting scale each time keeps the 1.3 and 1.2 multipliers below from
		// compounding across calls.
		ballObject.transform.parent = null;
		ballObject.transform.localScale = Vector3.one;
		ballObject.transform.localRotation = Quaternion.identity;
		ballTrailActivate = false;

		switch (ballType) {
		case BallType.PitchBall:
			// Pitch and throw trails show only in AI games; a hit ball shows one only for a home
			// run in home run mode.
			ballTrailActivate = gameMgr.isAIGame;
			ballTrail [curTrail].SetActive (false);
			ballObject.SetActive (true);
			ballShadow.SetActive (true);
			ballMotionBlur.SetActive (true);
			ballIndicator.SetActive (false);
			ballAnimation.Play ();
			break;
		case BallType.ThrowBall:
			ballTrailActivate = gameMgr.isAIGame;
			ballTrail [curTrail].SetActive (false);
			ballObject.SetActive (true);
			ballShadow.SetActive (true);
			ballMotionBlur.SetActive (false);
			ballIndicator.SetActive (false);
			ballAnimation.Play ();
			ballObject.transform.localScale *= 1.3f;
			break;
		case BallType.HitBall:
			ballTrailActivate = gameMgr.isHomerunMode && gameMgr.gameInfo.hitResult == HitResult.Homerun ? true : false;
			ballObject.SetActive (true);
			ballShadow.SetActive (true);
			ballMotionBlur.SetActive (true);
			ballIndicator.SetActive (true);
			ballAnimation.Play ();
			ballObject.transform.localScale *= 1.3f;
			break;
		case BallType.CatchBall:
			ballTrail [curTrail].SetActive (false);
			// A caught ball has its physics reinitialized so the previous flight no longer acts on
			// it.
			ballPhysics.Initialize ();
			ballObject.SetActive (true);
			ballShadow.SetActive (false);
			ballMotionBlur.SetActive (false);
			ballIndicator.SetActive (false);
			ballAnimation.Stop ();
			ballObject.transform.localScale *= 1.2f;
			break;
		case BallType.None:
			ballTrail [curTrail].SetActive (false);
			ballObject.SetActive (false);
			ballIndicator.SetActive (false);
			break;
		}
	}

	public void OnHit (Vector3 hitPos)
	{
		SetBallType (BallType.HitBall);
		ballObject.transform.position = hitPos;
	}

	public void MakeHitBall (Vector3 Pos, float LHValue, float LRValue, float hitForce, bool bSlice = false, float fSliceAngle = 0, float fSlicePoint = 0)
	{
		ballPhysics.Initialize ();
		ballPhysics.SetLRDegree (LRValue);
		ballPhysics.SetRotation (Quaternion.Euler (0, LRValue, 0));
		// A regulation baseball weighs 0.145 kg.
		ballPhysics.SetMass (0.145f);
		ballPhysics.SetLHDegree (LHValue);
		ballPhysics.SetStartPos (Pos);
		ballPhysics.SetSlice (bSlice, fSliceAngle, fSlicePoint);
		// Whenever AddForce rejects the launch, the vertical angle is raised by one degree and the
		// launch is retried until it is accepted.
		bool ok = false;
		do {
			ok = ballPhysics.AddForce (hitForce, false, false);
			if (!ok) {
				LHValue += 1.0f;
				ballPhysics.SetLHDegree (LHValue);
			}
		} while(!ok);
	}

	/// <summary>
	/// Builds the same spline as BuildSplinePoint but aims a temporary container object instead of
	/// the ball, leaves the ball type unchanged, and destroys the container before returning.
	/// </summary>
	public Spline BuildSplinePoint_Sample (BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos, bool bAI = false)
	{
		pitchRatio = 0f;
		var count = ballData.count;
		var path = new Vector3[count];
		for (int i = 0; i < count; i++) {
			// Each control point blends the table's min and max paths; fRatio 0 gives SPMin and
			// 0.5 the midpoint.
			path [i] = Vector3.Lerp (ballData.SPMin [i], ballData.SPMax [i], fRatio);
		}

		splineBall.Initialize (count, path, splineData);
		splineBall.SetRatio (fRatio);
		
		splineBall.SetApplyRotate (true);
		GameObject container = new GameObject ();
		container.transform.position = new Vector3 (0, 0.8f, throwDistance);
		container.transform.LookAt (endPos);
 
		// First pass: aim from the release point toward endPos and find where the spline starts at
		// parameter 0.
		splineBall.SetStartPos (new Vector3 (0, 0, beginPos.z));
		splineBall.SetRotation (container.transform.rotation);
		float tempT = ballData.GetZeroPosTime (fRatio); 
		Vector3 zero_pos = splineBall.FindPosition (0f);
		// Second pass: the gap from that start to beginPos shifts both the release point and the
		// spline start, and the re-aim makes the curve begin at beginPos and still head for
		// endPos.
		Vector3 gap = beginPos - zero_pos;
		container.transform.position = new Vector3 (0 + gap.x, 0.8f + gap.y, throwDistance);
		container.transform.LookAt (endPos);
		splineBall.SetStartPos (new Vector3 (0 + gap.x, gap.y, beginPos.z + gap.z));
		splineBall.SetRotation (container.transform.rotation);
		// Position at the table's zero-position time for this ratio, kept for callers in
		// splineZeroPos.
		splineZeroPos = splineBall.FindPosition (tempT);
		GameObject.Destroy (container);
		return splineBall;
	} 

	public Spline BuildSplinePoint (BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos, bool bAI = false)
	{
		SetBallType (BallType.PitchBall);
		pitchRatio = 0f;
		var count = ballData.count;
		var path = new Vector3[count];
		for (int i = 0; i < count; i++) {
			path [i] = Vector3.Lerp (ballData.SPMin [i], ballData.SPMax [i], fRatio);
		}

		splineBall.Initialize (count, path, splineData);
		splineBall.SetRatio (fRatio);
		
		splineBall.SetApplyRotate (true);

		// The ball's own transform is used to compute the aiming rotation before being placed on
		// the path.
		ballObject.transform.position = new Vector3 (0, 0.8f, throwDistance);
		ballObject.transform.LookAt (endPos);
 
		splineBall.SetStartPos (new Vector3 (0, 0, beginPos.z));
		splineBall.SetRotation (ballObject.transform.rotation);

		float tempT = ballData.GetZeroPosTime (fRatio); 
		Vector3 zero_pos = splineBall.FindPosition (0f);
		Vector3 gap = beginPos - zero_pos;
		ballObject.transform.position = new Vector3 (0 + gap.x, 0.8f + gap.y, throwDistance);
		ballObject.transform.LookAt (endPos);

		splineBall.SetStartPos (new Vector3 (0 + gap.x, gap.y, beginPos.z + gap.z));
		splineBall.SetRotation (ballObject.transform.rotation);

		splineZeroPos = splineBall.FindPosition (tempT);

		// The ball starts slightly into the path, at parameter 0.05, rather than at its very
		// start.
		ballObject.transform.position = splineBall.FindPosition (0.05f);

		return splineBall;
	}

	// ball test tool 용을 따로 만들어 줌..
	//spline sample tool 세팅과 맞추기 위함. 수정시 원복 필요시에 이 함수 사용
	public Spline BuildSplinePoint_Tool (BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos)
	{
		SetBallType (BallType.PitchBall);
		pitchRatio = 0f;
		var count = ballData.count;
		var path = new Vector3[count];
		for (int i = 0; i < count; i++) {
			path [i] = Vector3.Lerp (ballData.SPMin [i], ballData.SPMax [i], fRatio);
		}

		splineBall.Initialize (count, path, splineData);
		splineBall.SetRatio (fRatio);
		
		splineBall.SetApplyRotate (true);

		// This variant aims from z = 0 instead of throwDistance; the second pass below does the
		// same.
		ballObject.transform.position = new Vector3 (0, 0.8f, 0f);
		ballObject.transform.LookAt (endPos);

		splineBall.SetStartPos (new Vector3 (0, 0, beginPos.z));
		splineBall.SetRotation (ballObject.transform.rotation);

		float tempT = ballData.GetZeroPosTime (fRatio); 
		Vector3 zero_pos = splineBall.FindPosition (0f);
		Vector3 gap = beginPos - zero_pos;
		ballObject.transform.position = new Vector3 (0 + gap.x, 0.8f + gap.y, 0);
		ballObject.transform.LookAt (endPos);
		splineBall.SetStartPos (new Vector3 (0 + gap.x, gap.y, beginPos.z + gap.z));
		splineBall.SetRotation (ballObject.transform.rotation);

		splineZeroPos = splineBall.FindPosition (tempT);

		ballObject.transform.position = splineBall.FindPosition (0.05f);

		return splineBall;
	}

	public void CatchTheBall (GameObject go)
	{
		SetBallType (BallType.CatchBall);
		SetParent (go);
	}

	public void SetParent (GameObject go)
	{
		if (go == null)
			ballObject.transform.parent = null;
		else {
			// In NetworkAI play the ball only jumps to the fielder's position and is not parented,
			// so it will not follow that object afterward.
			if (gameMgr.curModuleType == PlayModuleType.NetworkAI)
				ballObject.transform.position = go.transform.position;
			else {
				ballObject.transform.parent = go.transform;
				ballObject.transform.localPosition = Vector3.zero;
			}
		}
		ballObject.transform.localRotation = Quaternion.identity;
	}

	public void MakeThrowBall (Vector3 Pos, Vector3 dir, float LHValue, float speed, bool bNoAirResist)
	{
		// Disables timed removal until SetDestroyTime supplies a positive time.
		DestroyTime = -1;
		
		SetBallType (BallType.ThrowBall);
		SetParent (null);
		ballObject.transform.localRotation = Quaternion.identity;
		ballObject.transform.localPosition = Vector3.zero;
		ballObject.transform.position = Pos;
		ballPhysics.Initialize ();
		ballPhysics.SetRotation (Quaternion.LookRotation (dir));
		ballPhysics.SetMass (0.145f);
		ballPhysics.SetLHDegree (LHValue);
		ballPhysics.SetStartPos (Pos);
		bool ok = false;
		do {
			// Air resistance is passed as the inverse of bNoAirResist; a rejected launch is
			// retried with the angle raised by one degree, as in MakeHitBall.
			ok = ballPhysics.AddForce (speed, true, true, bNoAirResist ? false : true);
			if (!ok) {
				LHValue += 1.0f;
				ballPhysics.SetLHDegree (LHValue);
			}
		} while(!ok);
	}

	public void OnDrawGizmos ()
	{
		if (splineBall != null)
			splineBall.OnDrawGizmos ();
	}

	/// <summary>
	/// Only affects a ThrowBall; Update compares this value against the physics action time.
	/// </summary>
	public void SetDestroyTime (float fTime)
	{
		DestroyTime = fTime;
	}
}
