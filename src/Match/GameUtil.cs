using UnityEngine;

namespace Match
{
    /// <summary>
    /// What the match screens share: conversions between the game's view (the main camera), the
    /// screen and the NGUI layer (the UI camera), and a few rules of the play.
    ///
    /// "NGUI world" is a position in the UI camera's space; an NGUI pixel is a widget's unit,
    /// scaled by the UI root.
    /// </summary>
    public static partial class GameUtil
    {
        // AI 시뮬레이션 투구 시작 위치: where the simulated pitch leaves the pitcher's hand.
        public static Vector3 aiSimulPitchStart { get; set; }

        private static Camera uiCamera
        {
            get { return (UIManager.uiMainMgr != null) ? UIManager.uiMainMgr.uiCamera : null; }
        }

        // Screen pixels per NGUI pixel.
        public static float resolutionToNGUI
        {
            get
            {
                Camera cam = uiCamera;
                if (cam == null || cam.orthographicSize <= 0f)
                    return 1f;
                float rootScale = UIManager.uiMainMgr.transform.root.localScale.y;
                return rootScale * Screen.height / (2f * cam.orthographicSize);
            }
        }

        // NGUI pixels per screen pixel.
        public static float resolutionToWorld
        {
            get { return 1f / resolutionToNGUI; }
        }

        public static Vector3 GameWorldToScreen(Vector3 world)
        {
            Camera cam = Camera.main;
            return (cam != null) ? cam.WorldToScreenPoint(world) : Vector3.zero;
        }

        public static Vector3 ScreenToNGUIWorld(Vector3 screen)
        {
            Camera cam = uiCamera;
            if (cam == null)
                return Vector3.zero;
            Vector3 pos = cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
            pos.z = 0f;
            return pos;
        }

        public static Vector3 NGUIWorldToScreen(Vector3 nguiWorld)
        {
            Camera cam = uiCamera;
            return (cam != null) ? cam.WorldToScreenPoint(nguiWorld) : Vector3.zero;
        }

        public static Vector3 WorldToNGUIWorld(Vector3 world)
        {
            return ScreenToNGUIWorld(GameWorldToScreen(world));
        }

        // The point of the plate's plane (z = 0, where the strike zone stands) seen under the UI
        // position.
        public static Vector3 NGUIWorldToWorld(Vector3 nguiWorld)
        {
            Camera cam = Camera.main;
            if (cam == null)
                return Vector3.zero;
            Ray ray = cam.ScreenPointToRay(NGUIWorldToScreen(nguiWorld));
            if (ray.direction.z == 0f)
                return ray.origin;
            return ray.origin + ray.direction * (-ray.origin.z / ray.direction.z);
        }

        // 스트라이크 존 UI: its lower corner (xMin, yMin) in NGUI world and its size in NGUI
        // pixels; the width is negative when the view looks from the pitcher's side.
        public static Rect GetStrikeZoneSize()
        {
            Rect zone = Utility.strikeZoneSize;
            Vector3 corner = new Vector3(zone.xMin, zone.yMin, 0f);
            Vector3 screenMin = GameWorldToScreen(corner);
            Vector3 screenMax = GameWorldToScreen(new Vector3(zone.xMax, zone.yMax, 0f));
            Vector3 ngui = WorldToNGUIWorld(corner);
            Vector2 size = (Vector2)(screenMax - screenMin) * resolutionToWorld;
            return new Rect(ngui.x, ngui.y, size.x, size.y);
        }

        public static bool IsInFielder(E_PLAYER_POSITION pos)
        {
            return Utility.IsInFielder(pos);
        }

        public static bool IsOutFielder(E_PLAYER_POSITION pos)
        {
            return E_PLAYER_POSITION.ePP_LF <= pos && pos <= E_PLAYER_POSITION.ePP_RF;
        }

        public static bool IsStrike(Vector2 pos)
        {
            return Utility.CheckStrikeZone(pos);
        }

        // 구속 표시 (km/h): the pitch covers the throw distance (m) in the ball's flight time (s).
        public static int CalcPitchSpeedForUI(float ballTime)
        {
            if (ballTime <= 0f)
                return 0;
            return Mathf.RoundToInt(GameConfigTBL.GetData(GameConfigType.ThrowDistance) / ballTime * 3.6f);
        }

        // The speed in the unit the MLB screens show, miles an hour, from km/h.
        public static int ConvertMileToKM(int speed)
        {
            return Mathf.RoundToInt(speed / 1.609344f);
        }
    }
}
