using UnityEngine;

namespace Match
{
    public static partial class Utility
    {
        // 애니메이션 교체: puts a clip in the player's override controller in place of the named one;
        // an Animator passed is rebound so it plays the new clip at once (a controller passed is
        // only the clips' source).
        public static void ReplaceAnimationClip(Player player, Object animator, string szSrcClip, AnimationClip clip)
        {
            player.myOverrideController[szSrcClip] = clip;
            Animator target = animator as Animator;
            if (target != null)
                target.Rebind();
        }

        // 긴장 상황: runners in scoring position put the pitcher under tension.
        public static bool IsTense()
        {
            return Instance.gameMgr.playerMgr.runnerMgr.IsScoringPosition();
        }

        // 포수 리드: the catcher's call, a pitch and a point in the zone (on the plate) picked by the
        // pitcher's own weights; false when the pitcher has no pitch.
        public static bool CalcCatcherLead(out PitchType pitchType, out Vector3 result)
        {
            result = Vector3.zero;
            pitchType = PitchType.Max;
            Player pitcher = Instance.gameMgr.playerMgr.pitcher;
            if (pitcher == null)
                return false;

            pitchType = pitcher.playerStatus.GetRandomPitchType();
            if (pitchType == PitchType.Max)
                return false;

            Vector2 pos = pitcher.playerStatus.GetRandomPitchPos();
            result = new Vector3(pos.x, pos.y, 0.0f);
            return true;
        }

        // 애니메이션 재생 시간: the length of the named clip as the player at the position plays it
        // (the clip put in its place when one was), 0 when there is none.
        public static float GetPlayerAnimationPlayTime(E_PLAYER_POSITION position, string clipName)
        {
            Player player = Instance.gameMgr.playerMgr.GetPlayer(position);
            if (player == null || player.myOverrideController == null)
                return 0.0f;

            AnimationClip clip = player.myOverrideController[clipName];
            if (clip == null)
            {
                foreach (AnimationClip baseClip in player.myOverrideController.animationClips)
                {
                    if (baseClip.name == clipName)
                    {
                        clip = baseClip;
                        break;
                    }
                }
            }
            return (clip != null) ? clip.length : 0.0f;
        }

        // 에러 제한: the fielding team has made as many errors in this game as the simulation table
        // allows a team, so no more throw errors are rolled for it.
        public static bool IsErrorMaxCount(bool isHomeTeam)
        {
            GameScore score = Instance.gameMgr.gameInfo.gameScore;
            BaseRecord record = isHomeTeam ? score.homeRecord : score.awayRecord;
            return AISimulationDataTBL.GetData(AISimulationDataType.APM_ERROR_COUNT_MAX) <= record.errors;
        }

        // 이닝 종료 모션 (SituationEndType): 10 and 11 are the first baseman's throw to second,
        // 12 and 13 the plain walk off; the fielder of the last out shows 14 when the inning went
        // well and 15 when it went badly.
        private const int endMotionGood = 14;
        private const int endMotionBad = 15;

        private static bool IsGoodInningEnd(INNING_END_EMOTION_TYPE emotionType)
        {
            switch (emotionType)
            {
                case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO:
                case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD:
                case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO:
                case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT:
                    return true;
                default:
                    return false;
            }
        }

        private static bool IsBadInningEnd(INNING_END_EMOTION_TYPE emotionType)
        {
            switch (emotionType)
            {
                case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG:
                case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE:
                case INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT:
                    return true;
                default:
                    return false;
            }
        }

        // 수비수 이닝 종료 모션: the end motion of the fielder who made the last out; type 0 leaves
        // the choice to the caller.
        public static void GetDEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER motionTrigger, out int situationEndType)
        {
            motionTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
            situationEndType = IsGoodInningEnd(emotionType) ? endMotionGood : (IsBadInningEnd(emotionType) ? endMotionBad : 0);
        }

        // The first baseman ends as the other fielders do.
        public static void Get1BEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER motionTrigger, out int situationEndType)
        {
            GetDEndMotionType(emotionType, out motionTrigger, out situationEndType);
        }

        // 투수 삼진 모션: a strikeout within the inning; the pitcher shows it (SO, detail 2 when the
        // game is close) unless his team is losing.
        public static void GetPSOMotionType(INNING_END_EMOTION_TYPE emotionType, int homeScore, int awayScore, bool isHomeTeam, out int motionType, out int motionDetailType)
        {
            int lead = isHomeTeam ? homeScore - awayScore : awayScore - homeScore;
            if (lead < 0 || IsBadInningEnd(emotionType))
            {
                motionType = 0;
                motionDetailType = 0;
                return;
            }
            motionType = (int)E_PITCHER_SITUATION.SO;
            motionDetailType = (lead <= smallScoreGap) ? 2 : 1;
        }

        // 투수 삼진 이닝 종료 모션: a strikeout that ends the inning. The pitcher's own situation
        // motion (trigger Max, tSituationP) when it went well, Win in the last inning; otherwise he
        // walks off with a plain end motion.
        public static void GetPSOEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER motionTrigger, out int situationEndType, out E_PARAMETER_DEFENDER parameter, out int parameterValue1, out int parameterValue2)
        {
            if (IsGoodInningEnd(emotionType))
            {
                bool isFinal = emotionType == INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO || emotionType == INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT;
                motionTrigger = E_DEF_ANIMATOR_TRIGGER.Max;
                situationEndType = 0;
                parameter = E_PARAMETER_DEFENDER.tSituationP;
                parameterValue1 = (int)(isFinal ? E_PITCHER_SITUATION.Win : E_PITCHER_SITUATION.SO);
                parameterValue2 = 1;
                return;
            }

            motionTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
            situationEndType = IsBadInningEnd(emotionType) ? endMotionBad : Random.Range(12, 14);
            parameter = E_PARAMETER_DEFENDER.TOTAL;
            parameterValue1 = 0;
            parameterValue2 = 0;
        }
    }
}
