/// <summary>
/// Holds fixed tuning values for the defense AI as static readonly fields, which are set once when
/// the class is first initialised and can't be reassigned afterwards. Among the code shown, only
/// the Run_Blend group is read: DefenseAI.RunTrigger starts the run blend at Run_Blend_Max_Value,
/// and DefenseAI.CalcRunBlendValue maps a defender's average speed onto the blend through the speed
/// and value thresholds.
/// </summary>
public class DefenseConst_No_TBL
{
	public static readonly float Min_Normal_Catch_Time = 0.8f;

	public static readonly float Min_Diving_Catch_Time = 0.8f;

	public static readonly float Base_Catch_Dist = 1f;

	public static readonly float Base_Catch_Dist_for_Calculate = 1.5f;

	public static readonly float Base_Catch_Dist_for_Calculate_OneBound = 2.5f;

	public static readonly float Default_CatcherPitcher_Delay = 0.5f;

	public static readonly float JustLook_CatcherPitcher_Delay = 2f;

	public static readonly float Long_Hit_Dist = 55f;

	public static readonly float Max_Catch_Height = 2.5f;

	public static readonly float Max_Catch_Try_Height = 2.8f;

	public static readonly float Max_Hand_Catch_Force = 200f;

	public static readonly float Default_Catch_Delay_Motion = 0.5f;

	public static readonly float Default_Throw_Delay = 0.1f;

	public static readonly float Normal_Throw_Delay_Diff = 0.05f;

	public static readonly float Fast_Throw_Delay_Diff = 0.2f;

	public static readonly float Throw_Check_Tick = 0.1f;

	public static readonly float Infield_Ground_Hit_Timing = 3.5f;

	public static readonly float Ground_Bound_Angle_Correction_X = 1.15f;

	public static readonly float Ground_Bound_Angle_Correction_Y = 0.8f;

	public static readonly float Infield_Fly_Pitcher_Yield = 0.5f;

	public static readonly float Infield_Fly_Pitcher_Dist = 5f;

	public static readonly float Default_Tag_Timing = 0.45f;

	public static readonly float High_Throw_Error_Catch_Delay = 0.5f;

	public static readonly float Throw_Tight_Diff = 1f;

	public static readonly float Home_Throw_Tight_Diff = 1f;

	public static readonly float Lead_Runner_Fake_Running_Throw_Buffer = 0.2f;

	public static readonly float Throw_Motion_Time_Infielder = 0.8f;

	public static readonly float Throw_Motion_Time_Outfielder = 1f;

	public static readonly float Jump_Catch_Hustle_Dist = 2f;

	public static readonly float Stand_Turn_Minimum_Angle = 20f;

	public static readonly float Stand_Turn_Big_Turn_Angle = 70f;

	public static readonly float Diving_Standup_Delay = 2f;

	public static readonly float Fumble_Delay = 0.6f;

	public static readonly float Tunnel_Delay = 0.4f;

	public static readonly float Wait_and_Catch_Max_Time = 2f;

	public static readonly float Min_Throw_Error_Dist = 10f;

	public static readonly float Toss_Dist_New = 10f;

	public static readonly float Long_Throw_Dist = 41f;

	public static readonly float Juggle_Delay = 0.8f;

	public static readonly float Out_Side_Check_Range = 0.5f;

	public static readonly float Move_Catch_Throw_Calc_Time = 0.35f;

	public static readonly float Default_Throw_Height = 2.2f;

	public static readonly float Default_Medium_Throw_Height = 1.25f;

	public static readonly float Default_Toss_Height = 1f;

	public static readonly float Toss_Action_Time = 0.4f;

	public static readonly float Normal_Throw_Action_Time = 0.34f;

	public static readonly float Fast_Throw_Action_Time = 0.22f;

	public static readonly float Long_Dist_Throw_Action_Time = 0.86f;

	public static readonly float Throw_Calculate_Saftey_Margin = 0.1f;

	public static readonly float Fumble_Orig_Catch_Time_Diff = 0.5f;

	public static readonly float Pitcher_Hold_Motion_Time = 0.2f;

	public static readonly float Catcher_Steal_Motion_Time = 0.47f;

	public static readonly float To_Realy_Throw_Min_Dist = 10f;

	public static readonly float After_Fense_Play_Catch_Heght_Limit = 1f;

	public static readonly float After_Fense_Play_Reaction_Rate = 0.5f;

	public static readonly float Pitcher_Catch_Yield_Time_Diff = 0.5f;

	public static readonly float Easy_Throw_Motion_Delay = 1f;

	public static readonly float Easy_Throw_Ball_Reach_Time = 1f;

	public static readonly float Easy_Throw_Time_Margin = 0.5f;

	/// <summary>
	/// Speed thresholds for CalcRunBlendValue. That method divides by Run_Blend_Min_Speed, by Mid
	/// minus Min and by Max minus Mid, so Min_Speed must stay non-zero and the three speeds must
	/// stay strictly increasing.
	/// </summary>
	public static readonly float Run_Blend_Min_Speed = 1.5f;

	public static readonly float Run_Blend_Mid_Speed = 3f;

	public static readonly float Run_Blend_Max_Speed = 4.5f;

	/// <summary>
	/// Blend values reached at the three speed thresholds, starting from 0 at standstill. Speed 1
	/// gives t = 1 / 1.5 ≈ 0.67 and a blend of 0.33; speed 3.75 gives t = (3.75 - 3) / 1.5 = 0.5
	/// and a blend of 1.25.
	/// </summary>
	public static readonly float Run_Blend_Min_Value = 0.5f;

	public static readonly float Run_Blend_Mid_Value = 1f;

	/// <summary>
	/// Also the starting blend that RunTrigger sets, and the cap that CalcRunBlendValue reaches at
	/// or above Run_Blend_Max_Speed.
	/// </summary>
	public static readonly float Run_Blend_Max_Value = 1.5f;

	public static readonly float TutorialCatcherThrowDelay = 0.8f;

	public static readonly float Other_Player_Catch_End_Return_Min_Time = 0.5f;

	public static readonly float Other_Player_Catch_End_Return_Max_Time = 1f;

	public static readonly float Go_Dugout_Start_Min_Time = 0.5f;

	public static readonly float Go_Dugout_Start_Max_Time = 2f;

	public static readonly float Go_Dugout_Catch_Player_Time = 0.6f;

	public static readonly float Go_Dugout_Strike_Out_Pitcher = 0.1f;

	public static readonly float Catch_Stand1_End_Joy_Time = 0.5f;

	public static readonly float Catch_Stand2_End_Joy_Time = 0.5f;

	public static readonly float Catch_DoubleStep1_End_Joy_Time = 2f;

	public static readonly float Catch_DoubleStep5_End_Joy_Time = 2f;

	public static readonly float Catch_DoubleStep6_End_Joy_Time = 2f;

	public static readonly float Catch_BackStep1_End_Joy_Time = 1f;

	public static readonly float Catch_BackStep2_End_Joy_Time = 1f;

	public static readonly float Catch_Sliding1_End_Joy_Time = 1f;

	public static readonly float Catch_Linedrive1_End_Joy_Time = 1f;

	public static readonly float Catch_Linedrive4_End_Joy_Time = 1f;

	public static readonly float Catch_FenseJump1_End_Joy_Time = 3f;

	public static readonly float Catch_FenseJump2_End_Joy_Time = 3f;

	public static readonly float Catch_Diving_Special_End_Joy_Time = 3f;

	public static readonly float Catch_Delay_Minus_Value = 0.3f;

	public static readonly float Move_Target_Throw_Power = 30f;

	public static readonly float Move_Catch_Throw_Ball_Arm_Length = 0.6f;

	public static readonly float Simul_Base_Catch_Delay_Time = 0.2f;

	public static readonly float Simul_Catch_Delay_Time = 0.45f;

	public static readonly float Base_Catch_Inning_End_Delay = 0.35f;

	public static readonly bool THROW_EXPECT_NEW_VERSION = true;

	public static readonly float Base_Reaching_Time = 0.3f;

	public static readonly float Base_Reach_End_Time = 0.3f;

	public static readonly float Base_Reaching_Start_Dist = 2f;

	public static readonly float Base_Reach_End_Start_Dist = 1f;

	public static readonly float Base_Reaching_Rotation_Time = 0.25f;

	public static readonly float Base_Reach_End_Rotation_Time = 0.25f;

	public static readonly float Base_Clear_Time = 2f;

	public static readonly float Base_Clear_Rotation_Time = 1f;

	public static readonly float Slow_Throw_Margin = 0.5f;

	public static readonly float Base_Tough_Catch_Margin = 0.4f;

	public static readonly float Base1_Tough_Catch_Margin = 0.8f;

	public static readonly float Hit_Ball_Trace_Stop_Time = 0.6f;

	public static readonly float Hit_Ball_Trace_Turn_Time = 0.4f;

	public static readonly float Hit_Ball_Trace_Time_Infield = 1f;

	public static readonly float Pitcher_1Base_Dist_Check_Margin = 2.5f;

	public static readonly float Pitcher_Base_Dist_Check_Margin = 5f;

	/// <summary>
	/// No initialiser, so this field is 0 by C# default.
	/// </summary>
	public static readonly float Wait_To_Rest_Check_Time_Min;

	public static readonly float Wait_To_Rest_Check_Time_Max = 2f;

	public static readonly float Wait_To_Rest_Chance = 30f;

	public static readonly float Base_Same_Side_Dist_Check_Margin = 3f;

	public static readonly float Base_Same_Side_Check_Min_Dist = 15f;

	public static readonly float Base_Same_Side_Check_Min_Angle = 5f;

	public static readonly float Base_Self_Cover_Check_Margin = 0.5f;

	/// <summary>
	/// Like Wait_To_Rest_Check_Time_Min, this is left at the C# default of 0.
	/// </summary>
	public static readonly float Base_Self_Cover_Delay;

	public static readonly float Toss_Fly_Time_Min = 0.3f;

	public static readonly float Toss_Fly_Time_Max = 0.8f;

	public static readonly float Move_Target_Toss_Dist_Max = 10f;

	/// <summary>
	/// Also left at the C# default of 0.
	/// </summary>
	public static readonly float Infielder_Catch_Backup_Time;
}
