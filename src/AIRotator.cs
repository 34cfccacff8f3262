/*
 * Turns a target Transform from a start rotation to an end rotation over a set time, one step per
 * call to Update, which the owner must call each frame. Call SetTarget first: the Quaternion
 * SetRotate, where the other setters end up, stores the rotations and duration and snaps the
 * transform to the start rotation only when a target is set. SetRotateThrow can also add a midway
 * rotation, so the turn passes through it in two halves. ResetRotator clears all of this state.
 */
using UnityEngine;

public class AIRotator {

	private Transform targetTransform = null;

	public bool IsStart { get; set; }

	private float fCurTime;

	private float fTargetTime = float.MaxValue;

	private Quaternion qStart = Quaternion.identity;
	private Quaternion qEnd = Quaternion.identity;

	private bool bExistMid;
	private Quaternion qMid = Quaternion.identity;

	private float fStartTime = -1.0f;

	public AIRotator() {
		targetTransform = null;
		IsStart = false;

		fTargetTime = float.MaxValue;

		qStart = Quaternion.identity;
		qEnd = Quaternion.identity;

		fStartTime = -1.0f;
	}

	public void SetTarget(Transform transfrom) {
		targetTransform = transfrom;
	}

	public void ResetRotator() {

		IsStart = false;

		fTargetTime = float.MaxValue;

		qStart = Quaternion.identity;
		qEnd = Quaternion.identity;

		bExistMid = false;
		qMid = Quaternion.identity;

		fStartTime = -1.0f;
	}

	/// <summary>
	/// The end direction is flattened to XZ. A NaN or zero angle turns straight to the end;
	/// otherwise hand and angle pick the side for CalcMidRotPosition: a left hand at -90 or 150
	/// passes true and at 60 passes false, while a right hand at 90 or -150 passes false and at -60
	/// passes true.
	/// </summary>
	public void SetRotateThrow(Vector3 end, float fTime, bool LeftHand) {
		end.y = 0.0f;
		end = Vector3.Normalize(end);

		Quaternion start = Quaternion.LookRotation(targetTransform.forward);
		Quaternion qtmp = Quaternion.LookRotation(end);

		float fAngle = PhysicsUtil.GetAngleXZ(targetTransform.forward, end);
		if(float.IsNaN(fAngle) == true || fAngle == 0) {

			bExistMid = false;
			SetRotate(start, qtmp, fTime);

		} else if(LeftHand) {

			if((fAngle <= 0 && fAngle >= -180) || (fAngle < 180 && fAngle > 120)) {

				bExistMid = true;
				qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(start, qtmp, true));

				SetRotate(start, qtmp, fTime);

			} else {

				bExistMid = true;
				qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(start, qtmp, false));

				SetRotate(start, qtmp, fTime);
			}

		} else if(LeftHand == false) {

			if((fAngle >= 0 && fAngle <= 180) || (fAngle < -120 && fAngle > -180)) {

				bExistMid = true;
				qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(start, qtmp, false));

				SetRotate(start, qtmp, fTime);

			} else {

				bExistMid = true;
				qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(start, qtmp, true));

				SetRotate(start, qtmp, fTime);
			}
		}
	}

	/// <summary>
	/// fStart is a delay in seconds before turning starts; values at or below zero start at once.
	/// </summary>
	public void SetRotate(Vector3 end, float fTime = 0.5f, float fStart = -1.0f) {
		end.y = 0.0f;

		bExistMid = false;
		qMid = Quaternion.identity;

		SetRotate(Quaternion.LookRotation(targetTransform.forward), Quaternion.LookRotation(Vector3.Normalize(end)), fTime, fStart);
	}

	public void SetRotate(Vector3 start, Vector3 end, float fTime) {
		bExistMid = false;
		SetRotate(Quaternion.LookRotation(start), Quaternion.LookRotation(end), fTime);
	}

	public void SetRotate(Quaternion start, Quaternion end, float fTime, float fStart = -1.0f) {
		if(targetTransform != null) {
			IsStart = true;

			qStart = start;
			qEnd = end;

			fTargetTime = fTime;
			fCurTime = 0.0f;

			fStartTime = fStart;

			targetTransform.rotation = qStart;
		}
	}

	public void Update() {

		if(IsStart) {

			fCurTime += Time.deltaTime;

			// fStartTime의 값이 0.0f보다 같거나 작은 경우가 간혹 생기길래 0.0f 보다 큰 경우에만 체크하도록 변경
			if(fStartTime > 0.0f) {
				// While the delay runs nothing moves; once it passes, the timer restarts at zero,
				// so the full duration follows the delay.
				if(fStartTime > fCurTime) {
					return;
				} else {
					fStartTime = -1.0f;
					fCurTime = 0.0f;
				}
			}

			float fPer = fCurTime / fTargetTime;

			// 업뎃
			if(bExistMid) {

				// With a midpoint, each half of the time covers one leg. For example, fPer 0.25
				// gives Lerp(qStart, qMid, 0.5) and fPer 0.75 gives Lerp(qMid, qEnd, 0.5).
				if(fPer > 0.5f) {

					float fnPer = ((fPer - 0.5f) * 2.0f);
					if(fnPer > 1.0f)
						fnPer = 1.0f;

					targetTransform.rotation = Quaternion.Lerp(qMid, qEnd, fnPer);

				} else {
					targetTransform.rotation = Quaternion.Lerp(qStart, qMid, fPer * 2.0f);
				}
			} else {
				if(fPer > 1.0f)
					fPer = 1.0f;

				targetTransform.rotation = Quaternion.Lerp(qStart, qEnd, fPer);
			}

			// 끝
			if(fCurTime > fTargetTime) {
				targetTransform.rotation = qEnd;
				IsStart = false;
			}
		}
	}
}
