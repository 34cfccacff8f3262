/// <summary>
/// 인게임 연출 종류
/// </summary>
public enum IngameDirectionType
{
    /// <summary>
    /// 하이라이트 연출이 없는 경우 인게임 기본 연출을 재생함
    /// </summary>
    Default = 0,

    /// <summary>
    /// 빈약함
    /// </summary>
    [EnumStringer(Description="경기 대기 T")]
    Wait_01 = 1,

    /// <summary>
    /// 보통
    /// </summary>
    [EnumStringer(Description = "경기 대기 M")]
    Wait_02 = 2,

    /// <summary>
    /// 풍부함
    /// </summary>
    [EnumStringer(Description = "경기 대기 2")]
    Wait_03 = 3,

    /// <summary>
    /// 경기 시작
    /// </summary>
    [EnumStringer(Description = "경기 시작")]
    Start = 4,

    /// <summary>
    /// 선수 타석 , 공격
    /// </summary>
    [EnumStringer(Description = "경기 로스터")]
    Lineup_Att = 5,

    /// <summary>
    /// 선수 타석 , 수비.
    /// </summary>
    [EnumStringer(Description = "경기 로스터")]
    Lineup_Def = 6,

    /// <summary>
    /// 투수 등판 L
    /// </summary>
    [EnumStringer(Description = "경기 투수 교체  어 등판")]
    PitcherAdmission_L = 7,

    /// <summary>
    /// 투수 등판  R
    /// </summary>
    [EnumStringer(Description = "경기 투수 교체  어 등판")]
    PitcherAdmission_R = 8,

    /// <summary>
    /// 타자 등판 L
    /// </summary>
    [EnumStringer(Description = "경기 타자 교체 및 등판")]
    BatterAdmission_L = 9,

    /// <summary>
    /// 타자 등판 R
    /// </summary>
    [EnumStringer(Description = "경기 타자 교체 및 등판")]
    BatterAdmission_R = 10,

    /// <summary>
    /// 장비 스킬 장착 투수 등판  L
    /// </summary>
    [EnumStringer(Description = "경기 장비 투수 교체 및 등판")]
    PitcherAdmissionEquip_L = 11,

    /// <summary>
    /// 장비 스킬 장착 투수 등판  R
    /// </summary>
    [EnumStringer(Description = "경기 장비 투수 교체 및 등판")]
    PitcherAdmissionEquip_R = 12,

    /// <summary>
    /// 장비 스킬 장착 타자 등판  L
    /// </summary>
    [EnumStringer(Description = "경기 장비 타자 교체 및 등판")]
    BatterAdmissionEquip_L = 13,

    /// <summary>
    /// 장비 스킬 장착 타자 등판  R
    /// </summary>
    [EnumStringer(Description = "경기 장비 타자 교체 및 등판")]
    BatterAdmissionEquip_R = 14,

    /// <summary>
    /// 고의 볼넷  L , 수비 플레이어 
    /// </summary>
    [EnumStringer(Description = "경기 고의볼넷 볼 수비")]
    IntentionalBaseOnBalls_L_Def = 15,

    /// <summary>
    /// 고의 볼넷 R , 수비 플레이어 
    /// </summary>
    [EnumStringer(Description = "경기 고의볼넷 볼 수비")]
    IntentionalBaseOnBalls_R_Def = 16,

    /// <summary>
    /// 고의 볼넷 L 타자 , 공격 플레이어
    /// </summary>
    [EnumStringer(Description = "경기 고의볼넷 볼 공격")]
    IntentionalBaseOnBalls_L_Att = 17,

    /// <summary>
    /// 고의 볼넷 R 타자 , 공격 플레이어 
    /// </summary>
    [EnumStringer(Description = "경기 고의볼넷 볼 공격")]
    IntentionalBaseOnBalls_R_Att = 18,

    /// <summary>
    /// 홈런 L
    /// </summary>
    [EnumStringer(Description = "경기 홈런 T,L,R")]
    Homerun_L = 19,

    /// <summary>
    /// 홈런 R
    /// </summary>
    [EnumStringer(Description = "경기 홈런 T,L,R")]
    Homerun_R = 20,

    /// <summary>
    /// 홈런, 트레이스  L  1
    /// </summary>
    [EnumStringer(Description = "경기 강한 타구 L,R")]
    HomerunTrace_L_01 = 21,

    /// <summary>
    /// 홈런 , 트레이스, L 2
    /// </summary>
    [EnumStringer(Description = "경기 강한 타구 L,R")]
    HomerunTrace_L_02 = 22,

    /// <summary>
    /// 홈런, 트레이스, L , 3
    /// </summary>
    [EnumStringer(Description = "경기 강한 타구 L,R")]
    HomerunTrace_L_03 = 23,

    /// <summary>
    /// 홈런 , 트레이스 R 1
    /// </summary>
    [EnumStringer(Description = "경기 강한 타구 L,R")]
    HomerunTrace_R_01 = 24,

    /// <summary>
    /// 홈런 , 트레이스, R , 2
    /// </summary>
    [EnumStringer(Description = "경기 강한 타구 L,R")]
    HomerunTrace_R_02 = 25,

    /// <summary>
    /// 홈런 , 트레이스, R , 3
    /// </summary>
    [EnumStringer(Description = "경기 강한 타구 L,R")]
    HomerunTrace_R_03 = 26,

    /// <summary>
    /// 몸에 맞는 공 
    /// </summary>
    [EnumStringer(Description = "기록 사구")]
    HitByPitch = 27,

    /// <summary>
    /// 볼
    /// </summary>
    [EnumStringer(Description = "볼 T")]
    Balls = 28,

    /// <summary>
    /// 도루 3루 공격 
    /// </summary>
    [EnumStringer(Description = "기록 도루")]
    ThrowEnd_Steal3B_Att = 29,

    /// <summary>
    /// 도루 3루 수비
    /// </summary>
    [EnumStringer(Description = "기록 도루")]
    ThrowEnd_Steal3B_Def = 30,

    /// <summary>
    /// 도루 2루 공격
    /// </summary>
    [EnumStringer(Description = "기록 도루")]
    ThrowEnd_Steal2B_Att = 31,

    /// <summary>
    /// 도루 2누 수비
    /// </summary>
    [EnumStringer(Description = "기록 도루")]
    ThrowEnd_Steal2B_Def = 32,

    /// <summary>
    /// 루킹 스트라이크 아웃
    /// </summary>
    [EnumStringer(Description = "기록 루킹 삼진  L 타자 , R 투수")]
    Looking_StrikeOut_L = 33,

    /// <summary>
    /// 루킹 스트라이크 아웃  L 투수 , R 타자 
    /// </summary>
    [EnumStringer(Description = "기록 루킹 삼진 L 투수 , R 타자")]
    Looking_StrikeOut_R = 34,

    /// <summary>
    /// 스트라이크 아웃 L
    /// </summary>
    [EnumStringer(Description = "기록 삼진 타자 , 투수")]
    StrikeOut_L = 35,

    /// <summary>
    /// 스트라이크 아웃 R
    /// </summary>
    [EnumStringer(Description = "기록 삼진 타자 , 투수")]
    StrikeOut_R = 36,

    /// <summary>
    /// 스트라이크 아웃 L 반응 타자 TEAM_AWAY 평션 타자 체크 
    /// 눈 감은 타자에게는 분갈이 해야함
    /// </summary>
    [EnumStringer(Description = "삼진 반응")]
    StrikeOut_Change_L = 37,

    /// <summary>
    /// 턱을 치는 타자 TEAM_AWAY
    /// </summary>
    [EnumStringer(Description = "삼진 턱을 치는 타자")]
    StrikeOut_Change_R = 38,

    /// <summary>
    /// StrikeOut_Pitcher_L and StrikeOut_Pitcher_R are 39 and 40. Like several other pairs here,
    /// they share one Description text, so the text alone does not identify a member.
    /// </summary>
    [EnumStringer(Description = "삼진 반응 타자")]
    StrikeOut_Pitcher_L = 39,

    /// <summary>
    /// 턱을 치는 투수 타자 투수 체크
    /// 뱃 조각남 &&  뱅글 글러브 끼고 돌아다님
    /// 파워피칭에게는 <삼진 반응> 으로
    /// 
    /// </summary>
    [EnumStringer(Description = "삼진 턱을 치는 타자")]
    StrikeOut_Pitcher_R = 40,

    /// <summary>
    /// 주자 1루 측 찐르기
    /// </summary>
    [EnumStringer(Description = "홀드")]
    Hold_1B = 41,

    /// <summary>
    /// 공격 측 주자 2루 측 찐르기
    /// </summary>
    [EnumStringer(Description = "홀드")]
    Hold_2B_Att = 42,

    /// <summary>
    /// 주자 수비 측 2루측 찐르기
    /// </summary>
    [EnumStringer(Description = "홀드")]
    Hold_2B_Def = 43,
    /// <summary>
    /// 주자 3루 측 찐르기
    /// </summary>
    [EnumStringer(Description = "홀드")]
    Hold_3B = 44,


    /// <summary>
    /// 이닝 교체시 말하는 연출  지금 정보 표시 해주면 됨
    /// </summary>
    [EnumStringer(Description = "경기 이닝 종료 시점")]
    ChangeInning = 45,

    /// <summary>
    /// 이닝 종료후 선수 케해주어야 함
    /// 연출 출력 후 다음 투수 등판 하는 연출
    /// </summary>
    [EnumStringer(Description = "경기 투수 교체 및 타자 교체")]
    ChangePitcher_L = 46,

    /// <summary>
    /// 이닝 종료후 선수 케해주어야 함
    /// 연출 출력 후 다음 투수 등판 하는 연출
    /// </summary>
    [EnumStringer(Description = "경기 투수 교체 및 타자 교체")]
    ChangePitcher_R = 47,

    /// <summary>
    /// 포쉬 포지션 타자 간 선수 교체 
    /// 이닝 종료후 선수 케해주어야 함
    /// 연출 출력 후 다음 투수 등판 하는 연출
    /// </summary>
    [EnumStringer(Description = "경기 포지션 교체")]
    ChangeCatcher = 48,

    /// <summary>
    /// 수비 교체
    /// </summary>
    [EnumStringer(Description = "경기 포지션 교체")]
    ChangeDefender = 49,

    /// <summary>
    /// 이닝 종료후 선수 케해주어야 함
    /// 연출 출력 후 다음 투수 등판 하는 연출
    /// </summary>
    [EnumStringer(Description = "경기 타자 교체")]
    ChangeBatter_L = 50,

    /// <summary>
    /// 이닝 종료후 선수 케해주어야 함
    /// 연출 출력 후 다음 투수 등판 하는 연출
    /// </summary>
    [EnumStringer(Description = "경기 타자 교체")]
    ChangeBatter_R = 51,

    /// <summary>
    /// 주자 교체
    /// </summary>
    [EnumStringer(Description = "경기 주자 교체")]
    ChangeRunner = 52,

    /// <summary>
    ///  경기 투수 교체
    ///  장비 전용??
    /// </summary>
    [EnumStringer(Description = "장비 투수 교체")]
    ChangePitcherEquip_L = 53,

    /// <summary>
    /// 경기 투수 교체
    /// 장비 전용??
    /// </summary>
    [EnumStringer(Description = "장비 투수 교체")]
    ChangePitcherEquip_R = 54,

    /// <summary>
    /// 경기 투수 타자 교체
    /// 장비 전용??
    /// </summary>
    [EnumStringer(Description = "장비 타자 교체")]
    ChangeBatterEquip_L = 55,

    /// <summary>
    /// 경기 타자 교체
    /// 장비 전용??
    /// </summary>
    [EnumStringer(Description = "장비 타자 교체")]
    ChangeBatterEquip_R = 56,

    /// <summary>
    /// 경기 종료
    /// </summary>
    [EnumStringer(Description = "키스당함")]
    GameEnd = 57,

    /// <summary>
    /// 키스 당함
    /// </summary>
    [EnumStringer(Description = "홈런 1루")]
    HomeRun_base1 = 58,

    /// <summary>
    /// 키스 당함
    /// </summary>
    [EnumStringer(Description = "홈런 2루")]
    HomeRun_base2 = 59,

    /// <summary>
    /// 키스 당함
    /// </summary>
    [EnumStringer(Description = "홈런 3루")]
    HomeRun_base3 = 60,

    /// <summary>
    /// 키스 상함
    /// </summary>
    [EnumStringer(Description = "홈런 1점 득점")]
    HomeRun_Score1 = 61,

    /// <summary>
    /// 키스 상함
    /// </summary>
    [EnumStringer(Description = "홈런 2점 득점")]
    HomeRun_Score2 = 62,

    /// <summary>
    /// 키스 상함
    /// </summary>
    [EnumStringer(Description = "홈런 3점 득점")]
    HomeRun_Score3 = 63,

    /// <summary>
    /// 키스 상함
    /// </summary>
    [EnumStringer(Description = "홈런 4점 득점")]
    HomeRun_Score4 = 64,

    /// <summary>
    /// 뒤로 빠진공 포수 잡으면 나옴 
    /// </summary>
    [EnumStringer(Description = "포수 내야 파울")]
    BehindCatch = 65,

    /// <summary>
    /// 배터리 체인지
    /// </summary>
    [EnumStringer(Description = "배터리 체인지 어웨이")]
    BatterLink_L = 66,
    /// <summary>
    /// 배터리 체인지
    /// </summary>
    [EnumStringer(Description = "배터리 체인지 홈")]
    BatterLink_R = 67,

    /// <summary>
    /// 극적인 도루 
    /// 1루 주자가 있지만, 2루 만탄상태에서 2루주자가 없는 알고리즘 하에 연출 출력.
    /// </summary>
    [EnumStringer(Description = "1루주자 한 방 도루")]
    Contend_base1 = 68,

    /// <summary>
    /// 홈에서 런한방이면
    /// </summary>
    [EnumStringer(Description = "홈 한방 도루")]
    Contend_home = 69,

    /// <summary>
    /// 빠른 포구 (좌타 / 우타)
    /// </summary>
    [EnumStringer(Description = "수비 포구 좌")]
    Catch_IL = 70,
    [EnumStringer(Description = "수비 포구 우")]
    Catch_IR = 71,

    /// <summary>
    /// Values are explicit and run 0 to 71 with no gaps, so Max (72) is both one past the last
    /// value and the member count. A new type takes the next number, and Max moves up with it.
    /// Reordering lines changes no value, but renumbering does. An unset field is 0, which is
    /// Default.
    /// </summary>
    Max = 72,
}
