using UnityEngine;

namespace Match
{
    /// <summary>
    /// The field's geometry and the checks the players and the ball share.
    ///
    /// The field: home plate at the origin, +Z toward second base and center field, +X toward
    /// first base and right field; the bases are 90 feet (27.43 m) apart.
    /// </summary>
    public static partial class Utility
    {
        // 베이스 간 거리 (m)
        private const float baseDistance = 27.43f;
        // 홈에서 투수판까지 (m)
        private const float moundDistance = 18.44f;
        // 공의 반지름 (m)
        private const float ballRadius = 0.037f;
        // 하늘에서 바닥을 찾는 높이 (m)
        private const float skyHeight = 100.0f;

        private static readonly float baseOffset = baseDistance * 0.70710678f;

        // 0 (and 4) is home plate, 1 to 3 the bases.
        public static Vector3 GetBasePos(int nBase)
        {
            switch (nBase)
            {
                case 1: return new Vector3(baseOffset, 0.0f, baseOffset);
                case 2: return new Vector3(0.0f, 0.0f, baseOffset * 2.0f);
                case 3: return new Vector3(-baseOffset, 0.0f, baseOffset);
                default: return Vector3.zero;
            }
        }

        // 베이스 근처: where a fielder covering the base waits, 1.5 m inside it toward the mound.
        public static Vector3 GetNearBasePos(int nBase)
        {
            Vector3 basePos = GetBasePos(nBase);
            Vector3 mound = new Vector3(0.0f, 0.0f, moundDistance);
            return SetVectorDist(basePos, mound, 1.5f);
        }

        // The point dist past 'to' on the line from 'from' (short of it when dist is negative).
        public static Vector3 ExtendVector(Vector3 from, Vector3 to, float dist)
        {
            Vector3 dir = to - from;
            if (dir == Vector3.zero)
                return to;
            return to + dir.normalized * dist;
        }

        // The point dist from 'from' toward 'to'.
        public static Vector3 SetVectorDist(Vector3 from, Vector3 to, float dist)
        {
            Vector3 dir = to - from;
            if (dir == Vector3.zero)
                return from;
            return from + dir.normalized * dist;
        }

        // Where value stands between min and max, 0 to 1 between them; a value outside gives a
        // ratio outside (the swing's timing check reads those as misses).
        public static float Ratio(float min, float max, float value)
        {
            if (max == min)
                return value < min ? 0.0f : 1.0f;
            return (value - min) / (max - min);
        }

        // True with a chance of per in 100.
        public static bool CheckRandomPer100(float per)
        {
            return Random.Range(0.0f, 100.0f) < per;
        }

        // The throwing hand (isThrow) or the batting hand of a hand code; a switch hitter counts
        // as right-handed here.
        public static bool IsLeftHand(bool isThrow, PlayerHand hand)
        {
            if (isThrow)
                return hand == PlayerHand.LTRH || hand == PlayerHand.LTLH || hand == PlayerHand.LTBH;
            return hand == PlayerHand.RTLH || hand == PlayerHand.LTLH;
        }

        public static bool IsLeftPitch(PlayerPitcherHand hand)
        {
            return hand == PlayerPitcherHand.L_Over || hand == PlayerPitcherHand.L_Side || hand == PlayerPitcherHand.L_Under;
        }

        // 내야수: the fielders who are not outfielders (the battery and the four infielders).
        public static bool IsInFielder(E_PLAYER_POSITION pos)
        {
            return E_PLAYER_POSITION.ePP_P <= pos && pos <= E_PLAYER_POSITION.ePP_SS;
        }

        // 원정팀 덕아웃이 1루 쪽이다.
        public static bool Is1BDugOut(bool isHomeTeam)
        {
            return !isHomeTeam;
        }

        public static Vector3 GetDugOutPos(bool isHomeTeam)
        {
            float side = Is1BDugOut(isHomeTeam) ? 1.0f : -1.0f;
            return new Vector3(side * 24.0f, 0.0f, 6.0f);
        }

        // 그림자 위치: on the floor under the foot, just above it.
        public static Vector3 GetShadowPos(Vector3 footPos)
        {
            Vector3 floorPos;
            if (IsFloor(footPos, out floorPos))
                return floorPos + Vector3.up * 0.01f;
            return new Vector3(footPos.x, 0.01f, footPos.z);
        }

        // 기본 위치: where each role stands when a play starts.
        public static Vector3 GetDefaultPosition(E_PLAYER_POSITION role, bool isLeftHand = false)
        {
            switch (role)
            {
                case E_PLAYER_POSITION.ePP_P: return new Vector3(0.0f, 0.0f, moundDistance);
                case E_PLAYER_POSITION.ePP_C: return new Vector3(0.0f, 0.0f, -1.2f);
                case E_PLAYER_POSITION.ePP_1B: return new Vector3(20.0f, 0.0f, 24.0f);
                case E_PLAYER_POSITION.ePP_2B: return new Vector3(9.0f, 0.0f, 36.0f);
                case E_PLAYER_POSITION.ePP_3B: return new Vector3(-20.0f, 0.0f, 24.0f);
                case E_PLAYER_POSITION.ePP_SS: return new Vector3(-9.0f, 0.0f, 36.0f);
                case E_PLAYER_POSITION.ePP_LF: return new Vector3(-30.0f, 0.0f, 72.0f);
                case E_PLAYER_POSITION.ePP_CF: return new Vector3(0.0f, 0.0f, 88.0f);
                case E_PLAYER_POSITION.ePP_RF: return new Vector3(30.0f, 0.0f, 72.0f);
                // 타자는 타석: a left-handed batter stands on the first base side.
                case E_PLAYER_POSITION.ePP_BATTER: return new Vector3(isLeftHand ? 0.9f : -0.9f, 0.0f, 0.0f);
                case E_PLAYER_POSITION.ePP_RUNNER_1B: return GetBasePos(1);
                case E_PLAYER_POSITION.ePP_RUNNER_2B: return GetBasePos(2);
                case E_PLAYER_POSITION.ePP_RUNNER_3B: return GetBasePos(3);
                case E_PLAYER_POSITION.ePP_JUDGE_H: return new Vector3(0.0f, 0.0f, -2.2f);
                case E_PLAYER_POSITION.ePP_JUDGE_1B: return GetBasePos(1) + new Vector3(3.0f, 0.0f, -1.0f);
                case E_PLAYER_POSITION.ePP_JUDGE_2B: return GetBasePos(2) + new Vector3(-4.0f, 0.0f, 3.0f);
                case E_PLAYER_POSITION.ePP_JUDGE_3B: return GetBasePos(3) + new Vector3(-3.0f, 0.0f, -1.0f);
                case E_PLAYER_POSITION.ePP_COACH_1B: return new Vector3(24.0f, 0.0f, 14.0f);
                case E_PLAYER_POSITION.ePP_COACH_3B: return new Vector3(-24.0f, 0.0f, 14.0f);
                default: return Vector3.zero;
            }
        }

        // 공과 오브젝트 충돌: the first collision mesh of the mask between two points of the
        // ball's path (a sweep of the ball's size when checkSphere), with its surface and normal.
        public static bool IsBallCollideToObject(int mask, Vector3 start, Vector3 end, out Vector3 impactPos, out Attribute pickAttr, out Vector3 pickNormal, bool checkSphere = false)
        {
            impactPos = Vector3.zero;
            pickAttr = null;
            pickNormal = Vector3.zero;

            Vector3 dir = end - start;
            float dist = dir.magnitude;
            if (dist <= 0.0f)
                return false;

            RaycastHit hit;
            if (!Physics.Raycast(start, dir / dist, out hit, dist + (checkSphere ? ballRadius : 0.0f), mask) || hit.transform == null)
                return false;

            Attribute attr = hit.transform.gameObject.GetComponent<Attribute>();
            if (attr == null)
                return false;

            // A sweep stops the ball's center a radius short of the surface.
            impactPos = checkSphere ? hit.point - (dir / dist) * ballRadius : hit.point;
            pickAttr = attr;
            pickNormal = hit.normal;
            return true;
        }

        // 바닥 확인: a floor mesh under the point, looked for from the sky.
        public static bool IsFloor(Vector3 pos)
        {
            return IsFloor(pos, out _);
        }

        public static bool IsFloor(Vector3 pos, out Vector3 floorPos)
        {
            return FindFloor(new Vector3(pos.x, skyHeight, pos.z), skyHeight * 2.0f, out floorPos);
        }

        // A floor mesh right under the point (within 2 m), not looked for from the sky, so a
        // roof or stand above the point does not count.
        public static bool IsFloor_NotCheckFromSky(Vector3 pos, out Vector3 floorPos)
        {
            return FindFloor(pos + Vector3.up * 0.5f, 2.5f, out floorPos);
        }

        // The same under 'to', looked for from the height of 'from'.
        public static bool IsFloor_NotCheckFromSky(Vector3 from, Vector3 to, out Vector3 floorPos)
        {
            float height = Mathf.Max(from.y, to.y) + 0.5f;
            return FindFloor(new Vector3(to.x, height, to.z), height - to.y + 2.0f, out floorPos);
        }

        private static bool FindFloor(Vector3 origin, float reach, out Vector3 floorPos)
        {
            RaycastHit hit;
            if (Physics.Raycast(origin, -Vector3.up, out hit, reach, PhysicsUtil.MakeLayer(GameObjectLayer.Floor)))
            {
                floorPos = hit.point;
                return true;
            }
            floorPos = new Vector3(origin.x, 0.0f, origin.z);
            return false;
        }

        // 펜스까지 거리: from the point to the wall beyond it, on the line from home plate.
        public static float GetFenseDistance(Vector3 pos)
        {
            Vector3 flat = new Vector3(pos.x, 0.0f, pos.z);
            float fromHome = PhysicsUtil.GetFenceImpactDistance(Vector3.up, PhysicsUtil.XZNormalAngle(Vector3.zero, flat), out _);
            if (fromHome < 0.0f)
                return float.MaxValue;
            return Mathf.Max(0.0f, fromHome - flat.magnitude);
        }

        // 장외: the point lies beyond the fence, on the line from home plate.
        public static bool BallOutSide(Vector3 pos)
        {
            Vector3 flat = new Vector3(pos.x, 0.0f, pos.z);
            float fromHome = PhysicsUtil.GetFenceImpactDistance(Vector3.up, PhysicsUtil.XZNormalAngle(Vector3.zero, flat), out _);
            return 0.0f <= fromHome && fromHome < flat.magnitude;
        }

        // 송구 예상 시간: a throw at speed (m/s) slows by the throw's air resistance; delay is the
        // time before the release (none when negative).
        public static float GetExpectedThrowTime(Vector3 from, Vector3 to, float speed, float delay = -1.0f)
        {
            from.y = to.y = 0.0f;
            float dist = Vector3.Distance(from, to);
            float time;
            if (speed <= 0.0f)
                time = float.MaxValue;
            else
            {
                // dist = v t - k t² / 2
                float k = PhysicsUtil.cfThrowAirResist;
                float disc = speed * speed - 2.0f * k * dist;
                time = (disc < 0.0f) ? dist / (speed * 0.5f) : (speed - Mathf.Sqrt(disc)) / k;
            }
            return (0.0f <= delay) ? time + delay : time;
        }

        // The same with the thrower's motion: a throw in the simulated timeline also waits the
        // release of a normal throw.
        public static float GetExpectedThrowTimeNew(Vector3 from, Vector3 to, float speed, float delay, bool simulation)
        {
            float time = GetExpectedThrowTime(from, to, speed, delay);
            return simulation ? time + DefenseConst_No_TBL.Normal_Throw_Action_Time : time;
        }
    }
}
