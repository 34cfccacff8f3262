/*
 * Coordinates one baseball match. The constructor builds the subsystems (sound, camera, ball,
 * players, defense AI, stadium, player changes) and the two teams. Initialize then configures them
 * from a DataManager, and Update and FixedUpdate drive them each frame until Destroy tears them
 * down. Ball reports and judge reports flow into OnThrowEnd, OnBallReport, OnJudgeReport and
 * OnJudgeRunnerOut, which change counts, outs, runners, sounds, commentary and UI through the
 * shared gameInfo state. In network modules several judgements are sent through the match protocol
 * instead of only being applied locally. The AI helpers (CalcAIPitchAndSteal, CheckPlayerChange,
 * AdjustDefenseFormation, PlayDirection) read the same gameInfo and the attackTeam/defenseTeam
 * pair, which ChangeInning swaps between the away and home teams.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

namespace Match
{
	public class GameManager
	{
		public delegate void delegateVoid();
		public static delegateVoid onRefreshStrikeZone;

		/// <summary>
		/// The match's game manager, as Match.Instance holds it.
		/// </summary>
		public static GameManager Instance { get { return global::Match.Instance.gameMgr; } }
		/// <summary>
		/// Resolved through global::Match.Instance on every access, so it always reflects whatever
		/// protocol object the match currently holds.
		/// </summary>
		public MatchProtocol matchProtocol { get { return global::Match.Instance.matchProtocol; } }

		/// <summary>
		/// Copied from the DataManager in Initialize; stays 0 until then.
		/// </summary>
		public int playCount { get; private set; }
		public GameInfo gameInfo { get; private set; }                              // 게임의 상태정보
		/// <summary>
		/// Private, so other code reaches the state machine only through SetGameState, GetGameState
		/// and GetNextGameState.
		/// </summary>
		GameState gameState { get; set; }                                           // 게임 상태 State 패턴
		public GameModule gameModule { get; private set; }                          // 게임 모듈
		public GameModuleUI gameModuleUI { get; private set; }                      // 게임 모듈 UI
		public GameInterface gameInterface { get; private set; }                    // 게임 인터페이스
		public GameSound gameSound { get; private set; }                            // 게임 사운드
		public GameCamera gameCamera { get; private set; }                          // 게임 카메라
		public GameRecorder gameRecorder { get; private set; }                      // 게임 녹화
		public GameSituation gameSituation { get; private set; }                    // 자신의 게임 정보
		public GameSituation sendSituation { get; private set; }                    // 전송용 게임 정보 (N_MATCH_DEFENDER_BASE_REACH 보내기 직전에 자신의 게임 정보를 여기로 복사한다
		/// <summary>
		/// Created only in Initialize and only for some game modes, so it can stay null;
		/// CheckPlayerChange branches on that null to decide whether a change is applied directly
		/// or handed to the keeper.
		/// </summary>
		public GameKeeper gameKeeper { get; private set; }                          // 진행자
		/// <summary>
		/// Taken from the DataManager in Initialize rather than built here, and cleared to null in
		/// Destroy.
		/// </summary>
		public GameMission gameMission { get; private set; }                        // 게임 미션
		/// <summary>
		/// When its isActive flag is set, its run force replaces the computed steal delay in
		/// SetStealToggle.
		/// </summary>
		public GameForceSystem gameForce { get; private set; }
		public CommentaryManager commentaryMgr { get; private set; }                // 해설위원 관리자
		/// <summary>
		/// Not created here: Initialize looks it up on a scene object named EffectManager, so it
		/// stays null if that object or component is missing.
		/// </summary>
		public EffectManager effectMgr { get; private set; }                        // 이펙트 관리자
		public BallManager ballMgr { get; private set; }                            // 볼 관리자
		public PlayerManager playerMgr { get; private set; }                        // 선수 관리자
		public AIPlayerFunction aiPlayerFunc { get; private set; }                  // 선수 AI 기능
		public DefenseAIManager defenseAIMgr { get; private set; }                  // 수비 AI 관리자
		public ResourceCacheManager resourceCacheMgr { get; private set; }          // 리소스캐시 관리자
		public StadiumManager stadiumMgr { get; private set; }                      // 스타디움 관리자
		public MatchChangeManager changeMgr { get; private set; }                   // 선수교체 관리자
		public SkillCasting skillCasting { get; private set; }                      // 스킬 캐스팅 클래스
		public CustomTimer skipTimer { get; private set; }                          // 스킵키을 연타함을 방지하기 위해 사용한다
		public Team awayTeam { get; private set; }                                  // 어웨이 팀
		public Team homeTeam { get; private set; }                                  // 홈 팀
		/// <summary>
		/// attackTeam and defenseTeam never hold their own Team objects; they are aliases of
		/// awayTeam or homeTeam that ChangeInning reassigns each half inning.
		/// </summary>
		public Team attackTeam { get; private set; }                                // 공격 팀
		public Team defenseTeam { get; private set; }                               // 수비 팀

		/// <summary>
		/// Builds every subsystem that needs no match data. gameKeeper, gameMission, effectMgr and
		/// skipTimer are left for Initialize, so Initialize must run before Update or SkipUpdate
		/// touch the timer.
		/// </summary>
		public GameManager()
		{
			playCount = 0;
			gameInfo = new GameInfo();
			gameState = new GameState();
			gameModule = new GameModule();
			gameModuleUI = new GameModuleUI();
			gameInterface = new GameInterface();
			gameSound = new GameSound();
			gameCamera = new GameCamera();
			gameRecorder = new GameRecorder();
			gameSituation = new GameSituation(0);
			sendSituation = new GameSituation(0);
			gameForce = new GameForceSystem();
			commentaryMgr = new CommentaryManager();
			ballMgr = new BallManager();
			playerMgr = new PlayerManager();
			aiPlayerFunc = new AIPlayerFunction();
			defenseAIMgr = new DefenseAIManager();
			resourceCacheMgr = new ResourceCacheManager();
			stadiumMgr = new StadiumManager();
			changeMgr = new MatchChangeManager();
			skillCasting = new SkillCasting();
			awayTeam = new Team();
			homeTeam = new Team();
			// Starts with the away team batting and the home team fielding, the same pairing
			// ChangeInning makes for a top half.
			attackTeam = awayTeam;
			defenseTeam = homeTeam;
		}

		// Property -------------------------------------------------------------------------------

		public PlayModuleType curModuleType
		{
			// PlayModuleType.Max stands for "no module yet", so every is* predicate below that
			// compares module types is false before the first ChangeModule.
			get
			{
				if (gameModule.curModule == null)
					return PlayModuleType.Max;
				return gameModule.curModule.GetModuleType();
			}
		}
		/// <summary>
		/// Turn-versus counts as local as well as manual, so it also gets the local-only auto
		/// options and the game-stop behaviour.
		/// </summary>
		public bool isLocalGame
		{
			get
			{
				return curModuleType == PlayModuleType.Single ||
					curModuleType == PlayModuleType.SingleAI ||
					curModuleType == PlayModuleType.SingleView ||
					isTurnVersus;
			}
		}
		public bool isNetworkGame
		{
			get
			{
				return curModuleType == PlayModuleType.Network ||
					curModuleType == PlayModuleType.NetworkAI ||
					curModuleType == PlayModuleType.NetworkView;
			}
		}
		/// <summary>
		/// Tutorial and both home-run modes count as manual play even though they are not Single or
		/// Network modules; the AI and view modules never do.
		/// </summary>
		public bool isManualGame
		{
			get
			{
				return
					curModuleType == PlayModuleType.Single ||
					curModuleType == PlayModuleType.Network ||
					isTutorial ||
					isHomerun ||
					isTurnVersus;
			}
		}
		public bool isAIGame
		{
			get
			{
				return
					curModuleType == PlayModuleType.SingleAI ||
					curModuleType == PlayModuleType.NetworkAI;
			}
		}
		public bool isViewGame
		{
			get
			{
				return
					curModuleType == PlayModuleType.SingleView ||
					curModuleType == PlayModuleType.NetworkView;
			}
		}
		public bool isTutorial
		{
			get
			{
				return curModuleType == PlayModuleType.Tutorial;
			}
		}
		public bool isTurnVersus
		{
			get
			{
				return curModuleType == PlayModuleType.TurnVersus;
			}
		}
		public bool isHomerun
		{
			get
			{
				return
					curModuleType == PlayModuleType.HomerunDerby ||
					curModuleType == PlayModuleType.HomerunMode;
			}
		}
		public bool isHomerunDerby
		{
			get
			{
				return curModuleType == PlayModuleType.HomerunDerby;
			}
		}
		public bool isHomerunMode
		{
			get
			{
				return curModuleType == PlayModuleType.HomerunMode;
			}
		}
		public bool isWithDH
		{
			get { return gameInfo.isWithDH; }
		}
		public bool isAllStar
		{
			get { return gameInfo.isAllStar; }
		}
		public bool isCatcherLead
		{
			get { return GameSetting.IsPlayOptionCatcherLead; }
		}
		public bool isAutoTracking
		{
			get { return GameSetting.IsPlayOptionAutoTracking; }
		}
		/// <summary>
		/// The auto-release, auto-throw and auto-running options apply only to local games, so in
		/// network modules these three are always false whatever the player setting is.
		/// </summary>
		public bool isAutoRelease
		{
			get { return (isLocalGame && GameSetting.IsPlayOptionAutoRelease); }
		}
		public bool isAutoThrow
		{
			get { return (isLocalGame && GameSetting.IsPlayOptionAutoThrow); }
		}
		public bool isAutoRunning
		{
			get { return (isLocalGame && GameSetting.IsPlayOptionAutoRunning); }
		}
		/// <summary>
		/// The pause flag in gameInfo takes effect only in local, tutorial and home-run games; a
		/// network game never reports itself as stopped here.
		/// </summary>
		public bool isGameStop { get { return (isLocalGame || isTutorial || isHomerun) && gameInfo.isGameStop; } }

		/// <summary>
		/// AI modules map to Simul and view modules to View; every other module, including the
		/// no-module Max value, falls through to Play.
		/// </summary>
		public PlayType playType
		{
			get
			{
				if (curModuleType == PlayModuleType.SingleAI || curModuleType == PlayModuleType.NetworkAI)
					return PlayType.Simul;
				else if (curModuleType == PlayModuleType.SingleView || curModuleType == PlayModuleType.NetworkView)
					return PlayType.View;
				return PlayType.Play;
			}
		}

		// Public -------------------------------------------------------------------------------

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="dataMgr">데이터 관리자</param>
		/// <param name="simulator">시뮬레이터로 동작하도록</param>
		public bool Initialize(DataManager dataMgr, bool simulator)
		{
			// Team data is loaded first because later steps, such as playerMgr and gameRecorder
			// initialization, work on a match whose teams are already filled in.
			playCount = dataMgr.playCount;
			gameInfo.Reset(dataMgr.setInfo);
			gameInfo.ResetHoldCount();
			awayTeam.Initialize(dataMgr.teamMgr.awayTeam);
			homeTeam.Initialize(dataMgr.teamMgr.homeTeam);

			// In simulator mode the sound, camera, resource cache, ball, defense AI and stadium
			// are never initialized, so code paths that use them must not run in a simulation.
			if (!simulator)
			{
				gameSound.Initialize();
				gameCamera.Initialize();
				resourceCacheMgr.Initialize(false);
				ballMgr.Initialize();
				defenseAIMgr.Initialize();
				stadiumMgr.Initialize(false);
			}
			playerMgr.Initialize(simulator);

			gameRecorder.Initialize(this);
			gameInterface.Initialize();
			gameSituation.Initialize();
			sendSituation.Initialize();

			// Only these four modes get a GameKeeper; in every other mode the field keeps its
			// previous value, which is null after construction or after Destroy.
			if (dataMgr.gameMode == GameMode.Season ||
				dataMgr.gameMode == GameMode.TurnVersus ||
				dataMgr.gameMode == GameMode.HomerunMode ||
				dataMgr.gameMode == GameMode.ClubOccupy)
				gameKeeper = new GameKeeper(this);

			GameObject gameObj = GameObject.Find("EffectManager");
			if (gameObj != null)
			{
				effectMgr = gameObj.GetComponent<EffectManager>();
				if (effectMgr != null)
					effectMgr.Initialize();
			}

			gameMission = dataMgr.gameMission;

			// The skip timer starts active, so clicks made during roughly the first second are
			// ignored by SkipUpdate.
			skipTimer = new CustomTimer();
			skipTimer.Active = true;
			SetPanelty(dataMgr.isPanelty);

			Utility.CalcStrikeZone();
			// Always returns true; no step here reports failure.
			return true;
		}

		/// <summary>
		/// The situations, recorder and camera are destroyed without a null check because nothing
		/// in this class ever nulls them. Sound, resource cache, stadium and change manager are
		/// nulled afterwards, so Update must not run after Destroy.
		/// </summary>
		public void Destroy()
		{
			gameMission = null;
			if (gameKeeper != null)
			{
				gameKeeper.Clear();
				gameKeeper = null;
			}
			gameSituation.Destroy();
			sendSituation.Destroy();
			gameRecorder.Destroy();
			gameCamera.Destroy();
			if (gameSound != null)
				gameSound.Destroy();
			if (resourceCacheMgr != null)
				resourceCacheMgr.Destroy();
			if (stadiumMgr != null)
				stadiumMgr.Destory();
			if (changeMgr != null)
				changeMgr.Destroy();
			if (effectMgr != null)
				effectMgr.Destroy();
			if (playerMgr != null)
				playerMgr.Destoy();
			stadiumMgr = null;
			gameSound = null;
			resourceCacheMgr = null;
			changeMgr = null;
		}

		public void Update()
		{
			// While the game is stopped the time scale is forced to zero each frame and no
			// subsystem is ticked; this method never sets the scale back.
			if (isGameStop)
			{
				Time.timeScale = 0.0f;
				return;
			}

			// Per-frame presentation and bookkeeping (ball, camera, sound, teams, commentary,
			// stadium) are ticked here, and the skip input is polled last.
			ballMgr.Update();
			gameCamera.Update();
			gameSound.Update();
			awayTeam.Update();
			homeTeam.Update();
			commentaryMgr.Update();
			stadiumMgr.Update();

			SkipUpdate();
		}

		public void FixedUpdate()
		{
			if (isGameStop)
			{
				Time.timeScale = 0.0f;
				return;
			}

			// Players move first, then the defense AI, then runners, and the state machine ticks
			// after them, so any state transition it makes sees the positions from this physics
			// step.
			playerMgr.Update();
			defenseAIMgr.Update();
			playerMgr.UpdateRunner();
			gameState.Update();

			gameCamera.FixedUpdate();
		}

		// 스킵처리
		public void SkipUpdate()
		{
			// Debounces skipping. While the timer is active it accumulates frame time and turns
			// itself off once its Time passes 1 second; only then does a left click count as a
			// skip.
			if (skipTimer.Active)
			{
				skipTimer.AddDeltaTime();
				if (skipTimer.Time > 1.0f)
				{
					skipTimer.Active = false;
				}
			}
			else if (Input.GetMouseButtonDown(0))
			{
				// If the interface refuses the skip, the timer stays inactive, so the very next
				// click can try again.
				if (gameInterface != null && gameInterface.OnSkip() == false)
					return;

				// An accepted skip restarts the lockout, blocking further skips for about a
				// second.
				skipTimer.Active = true;
			}
		}

		public delegate void AnimatorEventDelegate(Player player);

		/// <summary>
		/// One handler slot per AnimatorEventType. The array has two entries, so every type other
		/// than Max must cast to 0 or 1.
		/// </summary>
		AnimatorEventDelegate[] m_AnimatorEvent = new AnimatorEventDelegate[2];
		/// <summary>
		/// Assigning replaces any earlier handler for that type instead of adding to it; passing
		/// null removes it.
		/// </summary>
		public void SetOnAnimatorEventFunction(AnimatorEventType type, AnimatorEventDelegate dele)
		{
			if (type == AnimatorEventType.Max)
				return;
			m_AnimatorEvent[(int)type] = null;
			m_AnimatorEvent[(int)type] = dele;
		}
		/// <summary>
		/// Does nothing for Max or when no handler has been registered for the type.
		/// </summary>
		public void OnAnimatorEvent(AnimatorEventType type, Player player)
		{
			if (type == AnimatorEventType.Max)
				return;
			if (m_AnimatorEvent[(int)type] == null)
				return;

			m_AnimatorEvent[(int)type](player);
		}


		/// <summary>
		/// Switches the state machine. If the match is still in ChangeInning and any other state is
		/// requested, ChangeInningEnd is forced first so the inning change completes before the new
		/// state starts.
		/// </summary>
		public void SetGameState(StateType type, bool force = false)
		{
			StateType curState = gameState.curState;
			if (curState == StateType.ChangeInning && type != StateType.ChangeInningEnd)
				gameState.SetState(StateType.ChangeInningEnd, true);

			switch (type)
			{
				// Before these three states begin, the current batter's attack situation is reset
				// and he is put into either the bunt-start pose or the hitting-wait pose,
				// depending on his animator's bBunt flag.
				case StateType.PlayerStatusView:
				case StateType.PitchAndSteal:
				case StateType.ThrowStart:
					// Each link of the batter chain is null-checked, so with no batter or no
					// animator parameters the animation reset is skipped and only the state change
					// happens.
					if (attackTeam != null)
					{
						if (attackTeam.curBatter != null)
						{
							if (attackTeam.curBatter.parameter != null)
							{
								playerMgr.SetAtkSituation(attackTeam.curBatter.playerRole, 0, 0, false);

								if (attackTeam.curBatter.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()) == true)
									attackTeam.curBatter.PlayAnimationState("ATTACKER.BATTER.B_BUNT.START");
								else
									attackTeam.curBatter.PlayAnimationState("ATTACKER.BATTER.B_HIT_WAIT.HIT_WAIT");
							}
						}
					}
					break;
			}

			// The requested state is always applied, whatever the batter checks above found.
			gameState.SetState(type, force);
		}

		public StateType GetGameState()
		{
			return gameState.curState;
		}

		public StateType GetNextGameState()
		{
			return gameState.nextState;
		}

		/// <summary>
		/// AI가 설정한 구종과 예고된 위치를 고려하여 투구 위치를 계산한다
		/// </summary>
		public void CalcAIPitchIndicatorPos()
		{
			// Both lookups use the same pitch ID; the flag selects between two variants of the
			// ball data, and only the last SPMax entry of each is used, so the data must have a
			// count of at least 1.
			BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchID, true);
			BallData ballData_Org = BallDataTBL.GetBallData(gameInfo.pitchID, false);
			int ballIndex = ballData.count - 1;
			// Shifts the aimed position by the difference between the two variants' last SPMax
			// point, subtracting on x and adding on y. Example: pitchPos (0.2, 0.5), flagged SPMax
			// (0.3, 0.1) and unflagged (0.1, 0.0) give an indicator at (0.0, 0.6).
			gameInfo.pitchIndicatorPos = new Vector2(
				gameInfo.pitchPos.x - ballData.SPMax[ballIndex].x + ballData_Org.SPMax[ballIndex].x,
				gameInfo.pitchPos.y + ballData.SPMax[ballIndex].y - ballData_Org.SPMax[ballIndex].y);
		}

		/// <summary>
		/// 구종 설정이 끝난 후 투구를 준비해야할 때 호출
		/// 현재의 플레이어의 설정된 구종 등에 따라 레디 아니메이션을 시킨다.
		/// </summary>
		public void OnSelectPitchType()
		{
			if (defenseTeam.isControl)
			{
			}

			// A pitch ID below 1 counts as "nothing chosen", and the pitcher's first pitch is used
			// so CalcPitching always gets a valid pitch.
			if (gameInfo.pitchID < 1)
			{
				gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();
			}

			// AI가 하던 행동을 통합
			aiPlayerFunc.CalcPitching(defenseTeam.pitcher, defenseTeam.isAI);
		}

		/// <summary>
		/// Picks the strikeout cutscene. The rate always ends up as the percent chance of the
		/// batter-side shot: when the defense is the user's team it is 100 minus the pitcher-side
		/// rate, so a pitcher-side rate of 70 leaves a 30 percent batter-side chance.
		/// </summary>
		public void OnDirectionSO()
		{
			float cameraViewRate = 100f;
			if (attackTeam.isMyTeam)
				cameraViewRate = IngameDirectionConstTBL.GetData(eIngameDirectionConst.CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM);
			else
				cameraViewRate = 100 - IngameDirectionConstTBL.GetData(eIngameDirectionConst.CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM);

			// AI games always take the batter-side branch; otherwise a random roll against the
			// rate decides.
			if (isAIGame || Utility.CheckRandomPer100(cameraViewRate))
			{
				// The batter-side cutscene depends on whether the batter swung or was caught
				// looking, and on which side he bats from.
				if (gameInfo.isSwing == true)
				{
					if (attackTeam.curBatter.isLeftHand)
						PlayDirection(IngameDirectionType.StrikeOut_L);
					else
						PlayDirection(IngameDirectionType.StrikeOut_R);
				}
				else
				{
					if (attackTeam.curBatter.isLeftHand)
						PlayDirection(IngameDirectionType.Looking_StrikeOut_L);
					else
						PlayDirection(IngameDirectionType.Looking_StrikeOut_R);
				}

				// The catcher's catch-end flag is set so his animation can leave the catch. With
				// no runners alive, the detail pose is chosen 50/50 between one fixed value and a
				// handedness-based one.
				if (defenseTeam.catcher != null)
				{
					defenseTeam.catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
					if (playerMgr.GetAliveRunnerCount() == 0)
					{
						if (Utility.CheckRandomPer100(50.0f))
						{
							defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 101);
						}
						else
						{
							if (attackTeam.curBatter.isLeftHand)
								defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 102);
							else
								defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 100);
						}
					}
				}
			}
			else
			{
				// On the pitcher-side branch, an out count below 3 gets the pitcher strikeout
				// cutscene. Otherwise the pitcher's inning-change cutscene plays instead and the
				// catcher pose is left untouched.
				if (gameInfo.outCount < 3)
				{
					if (defenseTeam.pitcher.isLeftHand)
						PlayDirection(IngameDirectionType.StrikeOut_Pitcher_L);
					else
						PlayDirection(IngameDirectionType.StrikeOut_Pitcher_R);

					if (defenseTeam.catcher != null)
					{
						defenseTeam.catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
						if (attackTeam.curBatter.isLeftHand)
							defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 102);
						else
							defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 100);
					}
				}
				else
				{
					if (defenseTeam.pitcher.isLeftHand)
						PlayDirection(IngameDirectionType.StrikeOut_Change_L);
					else
						PlayDirection(IngameDirectionType.StrikeOut_Change_R);
				}
			}

			// 삼진의 감정표현
			if (defenseTeam.pitcher != null && gameInfo.outCount < 3)
			{
				// The pitcher's reaction comes from the score state relative to his own team. A
				// motionNum1 of 0 means no reaction, and then no situation is set.
				bool isHomeTeam = defenseTeam.pitcher.isHomeTeam;
				INNING_END_EMOTION_TYPE emotiontype = Utility.GetInningEndEmotionType(gameInfo.homeScore, gameInfo.awayScore, gameInfo.inningScore, isHomeTeam, gameInfo.inning);
				int motionNum1;
				int motionNum2;
				Utility.GetPSOMotionType(emotiontype, gameInfo.homeScore, gameInfo.awayScore, isHomeTeam, out motionNum1, out motionNum2);
				
				if (motionNum1 != 0)
				{
					playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, motionNum1, motionNum2, true);
				}
			}

			// 자동 설정이 아니면 진동으로 알려준다.
			if (isAIGame == false)
			{
				GameSetting.PlayVibrate();
			}
		}

		public void OnThrowEnd()
		{
			// The local named batter is reused below for each base runner in turn.
			Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
			if (batter != null)
			{
				// bHitCancel is true exactly when the batter did not swing, so the animator can
				// cancel the swing follow-through on a take.
				batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHitCancel.ToString(), gameInfo.isSwing ? false : true);
			}

			// Runners who are not stealing the next base are told to return to their base now that
			// the pitch has reached the catcher; stealing runners keep running.
			batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
			if (batter != null)
			{
				// 베이스 터치 준비
				if (gameInfo.stealInfo.steal1Bto2B == false)
					batter.aiAttack.SetActionStatus(AttackStatus.returnbase);
			}
			batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
			if (batter != null)
			{
				// 베이스 터치 준비
				if (gameInfo.stealInfo.steal2Bto3B == false)
					batter.aiAttack.SetActionStatus(AttackStatus.returnbase);
			}
			batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
			if (batter != null)
			{
				// 베이스 터치 준비
				if (gameInfo.stealInfo.steal3BtoHome == false)
					batter.aiAttack.SetActionStatus(AttackStatus.returnbase);
			}

			// Only these five results are handled; for any other hitResult, turnResult is left as
			// it was and is still passed to the home-plate judge below.
			HitResult hitResult = gameInfo.hitResult;
			switch (hitResult)
			{
				case HitResult.Strike:
					// The strike is counted before the call sound is chosen, so the first strike
					// (count now 1) plays CallStrike and any later one plays CallStrike2.
					gameInfo.IncStrikeCount();
					gameInfo.turnResult = TurnResult.Strike;
					gameInterface.OnTurnResult(gameInfo.turnResult);

					if (gameInfo.isSwing)
						commentaryMgr.PlayCommentary(CommentatorSoundType.SwingStrike);
					else
						commentaryMgr.PlayCommentary(CommentatorSoundType.Strike);

					gameSound.PlaySound(EffectSoundType.CatcherCatch);

					if (gameInfo.strikeCount == 1)
						gameSound.PlaySound(EffectSoundType.CallStrike);
					else
						gameSound.PlaySound(EffectSoundType.CallStrike2);

					{
						// The catcher is looked up through the global player manager rather than
						// this instance's playerMgr, and the flag is set only if a catcher exists.
						Player cPlayer = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
						if (cPlayer != null)
						{
							cPlayer.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
						}
					}
					break;

				// The batter's out is recorded through OnJudgeRunnerOut, which sets turnResult to
				// Out, and is then overwritten with StrikeOut. The pitcher is passed to the UI
				// only when the defense is the user's team.
				case HitResult.StrikeOut:
					if (gameInfo.isSwing)
						commentaryMgr.PlayCommentary(CommentatorSoundType.SwingOut);
					else
						commentaryMgr.PlayCommentary(CommentatorSoundType.StrikeOut);

					gameSound.PlaySound(EffectSoundType.CatcherCatch);
					gameSound.PlaySound(EffectSoundType.CallStrikeOut);

					OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
					gameInfo.turnResult = TurnResult.StrikeOut;
					gameInterface.OnTurnResult(gameInfo.turnResult, defenseTeam.isMyTeam ? defenseTeam.pitcher : null);
					break;

				case HitResult.Ball:
					gameSound.PlaySound(EffectSoundType.CatcherCatch);
					// The call sound is offset by the ball count before it is incremented.
					// Example: with two balls already, CallBall0 + 2 plays and the count then
					// becomes 3.
					gameSound.PlaySound(EffectSoundType.CallBall0 + gameInfo.ballCount);

					gameInfo.IncBallCount();
					gameInfo.turnResult = TurnResult.Ball;
					gameInterface.OnTurnResult(gameInfo.turnResult);

					commentaryMgr.PlayCommentary(CommentatorSoundType.Ball);

					{
						Player cPlayer = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
						if (cPlayer != null)
						{
							cPlayer.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
						}
					}
					break;

				case HitResult.Balls:
					// An intentional walk gets the walk sounds and runner advance but no
					// base-on-balls commentary.
					if (gameInfo.isIBB == false)
						commentaryMgr.PlayCommentary(CommentatorSoundType.BaseOnBalls);

					gameSound.PlaySound(EffectSoundType.CatcherCatch);
					gameSound.PlaySound(EffectSoundType.CallBaseOnBalls);

					// Walks pass false and hit-by-pitch passes true, so the runner manager can
					// tell the two forced advances apart.
					playerMgr.runnerMgr.OnBaseOnBalls(false);
					gameInfo.turnResult = TurnResult.BaseOnBalls;
					gameInterface.OnTurnResult(gameInfo.turnResult);

					{
						Player cPlayer = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
						if (cPlayer != null)
						{
							cPlayer.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
						}
					}
					break;

				case HitResult.HitByPitch:
					commentaryMgr.PlayCommentary(CommentatorSoundType.HitByPitch);
					// Hit-by-pitch stops any running cheer within a second, vibrates outside AI
					// games, and sets the catcher's bHit flag instead of the catch-end flag.
					gameSound.StopCheer(1f);
					gameSound.PlaySound(EffectSoundType.HitByPitch);
					gameSound.PlaySound(EffectSoundType.CallHitByPitch);


					playerMgr.runnerMgr.OnBaseOnBalls(true);
					gameInfo.turnResult = TurnResult.HitByPitch;
					gameInterface.OnTurnResult(gameInfo.turnResult);
					if (isAIGame == false)
					{
						GameSetting.PlayVibrate();
					}
					{
						Player cPlayer = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
						if (cPlayer != null)
						{
							cPlayer.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), true);
						}
					}
					break;
			}

			// The home-plate umpire is given whatever turnResult ended up in gameInfo, so his
			// reaction matches the UI result.
			Judge hJudge = playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
			if (hJudge != null)
				hJudge.SetTurnResult(gameInfo.turnResult, true);

			gameInterface.OnRefreshScoreBoard();
		}

		public void OnBunt()
		{
			// Pushes the bunt into the batter's animator: a one-shot trigger plus the swing type
			// and whether contact was made, all read from gameInfo, which must already be
			// resolved.
			Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
			if (batter != null)
			{
				batter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tBuntHit.ToString(), true, 1);
				batter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)gameInfo.swingType);
				batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), gameInfo.isHit ? true : false);
			}
		}

		public void OnSwing()
		{
			// Same as OnBunt but for a full swing: the swing type and the hit flag come from
			// gameInfo, and bSwing is latched true instead of a trigger being fired.
			Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
			if (batter != null)
			{
				batter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)gameInfo.swingType);
				batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), gameInfo.isHit ? true : false);
				batter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), true);
			}
		}

		/// <summary>
		/// 모듈타입에 따라 모듈을 교체한다.
		/// only use change() method on this class.
		/// </summary>
		/// <param name="type">타입</param>
		/// <param name="force">강제 체인지 여부</param>
		public void ChangeModule(PlayModuleType type, bool force = false)
		{
			// The play module and its UI are always switched together with the same type and force
			// flag, so they cannot drift apart.
			gameModule.Change(type, force);
			gameModuleUI.Change(type, force);
		}

		/// <summary>
		/// 초,말 이닝에 변경에 따른 공격팀,수비팀 변경
		/// </summary>
		/// <param name="type">이닝 타입</param>
		/// <param name="bSimulator">시뮬레이터 상태 true인 경우 필드 초기화 작업 제외</param>
		public void ChangeInning(Match.InningType type, bool bSimulator = false)
		{
			// In the top half the away team bats; in the bottom half the home team bats.
			if (type == Match.InningType.Top)
			{
				attackTeam = awayTeam;
				defenseTeam = homeTeam;
			}
			else
			{
				attackTeam = homeTeam;
				defenseTeam = awayTeam;
			}

			// Both teams' pitcher-change flags are cleared at every half-inning switch.
			attackTeam.isPitcherChange = false;
			defenseTeam.isPitcherChange = false;

			// 현재 이닝 상황을 메니저에 설정
			if (bSimulator == false)
			{
				// Day/night lighting is derived from gameInfo.inning, so the inning number must
				// already be updated before this call; simulations skip it because the stadium is
				// not initialized.
				stadiumMgr.SetInningDayNight(gameInfo.inning);
			}
		}

		/// <summary>
		/// 선수 교체 목록을 팀에 적용하고 교체된 주자를 동기화한다
		/// </summary>
		/// <param name="teamType">교체할 팀</param>
		/// <param name="changeList">교체 목록</param>
		/// <param name="runnerIDs">현재 주자 id 목록</param>
		public void ChangePlayer(FieldType teamType, List<ChangeData> changeList, int[] runnerIDs = null)
		{
			// Clears the local pause flag first, then applies each change to the chosen team.
			// Changes the team rejects are skipped silently.
			gameInfo.isMyPause = false;
			Team team = (teamType == FieldType.Away) ? awayTeam : homeTeam;

			foreach (ChangeData changeData in changeList)
			{
				if (team.ChangePlayer(changeData.outPlayerID, changeData.inPlayerID))
				{
					if (runnerIDs == null)
						continue;

					// Runner syncing happens only when the changed team is batting and the caller
					// supplied runner IDs.
					if (attackTeam.teamInfo.fieldType != team.teamInfo.fieldType)
						continue;

					// Index i of runnerIDs is the base: 0 is first, 1 is second, 2 is third, added
					// as an offset to ePP_RUNNER_1B. Only the first runner slot matching the
					// outgoing player is replaced.
					for (int i = 0; i < runnerIDs.Length; i++)
					{
						if (runnerIDs[i] == changeData.outPlayerID)
						{
							SynchRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i, changeData.inPlayerID);
							break;
						}
					}
				}
			}

			// The team's player lists are re-sorted for the role it currently plays, after all
			// changes are in.
			if (team == attackTeam)
				team.ChangeListSortForAttack();
			else
				team.ChangeListSortForDefense();
		}

		/// <summary>
		/// 볼 관련 이벤트 처리
		/// </summary>
		/// <param name="reportType">보고 타입</param>
		public void OnBallReport(ObjectReportType reportType)
		{
			// Reports about anything but a batted ball are ignored.
			if (ballMgr.ballType != BallType.HitBall)
				return;

			switch (reportType)
			{
				// Infield fly is announced only if the defense AI has flagged the play as one at
				// this moment.
				case ObjectReportType.BallInfieldFlyJudgeTiming:
					if (defenseAIMgr.IsInfieldFly == true)
					{
						gameInterface.OnTurnResult(TurnResult.InFieldFly);
					}
					break;

				case ObjectReportType.BallImpact:
					// On the first impact the camera stops following the ball. In the home-run
					// modes the only reaction is a hit on a target mesh, read from the first
					// bounce record.
					gameCamera.SetTraceBall(false);
					if (isHomerun)
					{
						if (ballMgr.ballPhysics.GetBallBounceItem(0).GetImapctMeshAttribute() == MeshAttribute.TG_Target)
						{
							effectMgr.PlayEffectByPos(EffectType.CollisionTarget, ballMgr.ballPhysics.GetBallBounceItem(0).GetImpactPos());
							gameSound.PlaySound(EffectSoundType.HitBump);
						}
					}
					else
					{
						// A bunt that lands as a bunt out records the batter out immediately.
						if (gameInfo.hitResult == HitResult.BuntOut)
						{
							OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
						}
						else
						{
							// For fair ground balls: a collision whose mesh attribute is 0 plays
							// the fence sound; otherwise a ball more than 40 units left or right
							// and more than 30 units from the origin plays the fair call.
							if (gameInfo.isFoul == false && gameInfo.hitResult == HitResult.GroundBall)
							{
								int meshAttrib = 0;
								if (ballMgr.ballPhysics.IsCollision(out _, out meshAttrib) && meshAttrib == 0) 
								{
									gameSound.PlaySound(EffectSoundType.FenceHit);
								}
								else if (gameInfo.LRValue < -40f || gameInfo.LRValue > 40f)
								{
									if (ballMgr.GetBallPos().magnitude > 30f)
										gameSound.PlaySound(EffectSoundType.CallFair);
								}
							}
						}

						// Hit commentary plays only when the defense AI expects an outfielder to
						// field the batted ball.
						if (defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball && GameUtil.IsOutFielder(defenseAIMgr.CatchPlayerPosition))
						{
							commentaryMgr.PlayCommentary(CommentatorSoundType.Hit);
						}
					}
					break;

				case ObjectReportType.BallEnd:
					if (gameInfo.hitResult == HitResult.GroundDouble)
						playerMgr.runnerMgr.OnGroundDouble();
					break;

				case ObjectReportType.BallDead:
					{
						// A dead home run forces the HomeRun state. A dead ground-rule double sets
						// its turn result and advances the runners. In every case the ball object
						// is destroyed and the camera target cleared.
						if (gameInfo.hitResult == HitResult.Homerun)
						{
							SetGameState(StateType.HomeRun, true);
						}
						else if (gameInfo.hitResult == HitResult.GroundDouble)
						{
							gameInfo.turnResult = TurnResult.GroundRuleDouble;
							gameInterface.OnTurnResult(gameInfo.turnResult);
							playerMgr.runnerMgr.OnGroundDouble();
						}

						ballMgr.DestroyBall();
						gameCamera.SetTarget(null);
						break;
					}
			}
		}

		/// <summary>
		/// 플레이어의 보고에 대한 심판 판정을 내린다
		/// </summary>
		/// <param name="report">보고 타입</param>
		/// <param name="player">보고한 플레이어</param>
		/// <param name="tagPlayer">태그 처리자</param>
		public void OnJudgeReport(AI_REPORT report, Player player, DefenseAI tagPlayer = null)
		{
			// Judging stops once the game is over or three outs are recorded.
			if (gameInfo.IsGameEnd())
				return;

			// 삼진 아웃
			if (gameInfo.outCount > 2)
				return;

			// Fouls are not judged unless the result is a fly out or bunt out, so a caught foul
			// fly still records the out.
			if (gameInfo.isFoul && gameInfo.hitResult != HitResult.FlyOut && gameInfo.hitResult != HitResult.BuntOut)
				return;

			// Ground-rule doubles and home runs advance runners automatically, so no base
			// judgement is needed.
			if (gameInfo.hitResult == HitResult.GroundDouble || gameInfo.hitResult == HitResult.Homerun)
				return;

			switch (report)
			{
				case AI_REPORT.eAR_FLY_CATCH:
					OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
					break;
				case AI_REPORT.eAR_ERRORBALL_CATCH:
					// Only the side that controls the defense, either the user or the AI, judges
					// throws. This keeps the two clients of a network game from both judging the
					// same play.
					if (defenseTeam.isControl || defenseTeam.isAI)
					{
						E_PLAYER_POSITION eResult_Position_Error = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer, null);   // 베이스에서 투구 받은 수비/도움수비 플레이어의 포지션

						// Once a throw-error position is found, the error-tracking state is
						// cleared so the same error cannot be judged twice.
						if (eResult_Position_Error != E_PLAYER_POSITION.ePP_NONE)
						{
							defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
							defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
							defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
						}

						if (isNetworkGame)
						{
							// ePP_RUNNER_TOTAL is sent in place of a specific runner, so the peer
							// gets the error position without any runner out or safe call.
							Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, eResult_Position_Error, false);
						}
					}
					break;

				case AI_REPORT.eAR_DEFENDER_BASE_CATCH:
				case AI_REPORT.eAR_DEFENDER_BASE_REACH:
					{
						// The runner heading toward the base this defender acts on; it can be null
						// when no runner is ahead.
						PlayerAIAttack runner = defenseAIMgr.GetBaseAheadRunner(player.aiDefense.ActionBase, true);

						if (defenseTeam.isControl || defenseTeam.isAI)
						{
							bool bSendClear = false;
							// 베이스에서 송구 받은 수비 플레이어의 포지션
							E_PLAYER_POSITION eResult_Position_Error = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer, runner);

							if (eResult_Position_Error != E_PLAYER_POSITION.ePP_NONE)
							{
								defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
								defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
								defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
							}

							// A call is made only for a live runner in a force-out state. If he
							// has not yet reached the base he is out, otherwise he is safe, and in
							// network games the same call is sent to the peer.
							if (runner != null && runner.isOut == false && runner.isBaseCatchOutState == true)
							{
								if (runner.isBaseReach == false)
								{
									if (defenseAIMgr.SIMULATION_TIME_BASE && defenseAIMgr.DoublePlaySituation)
									{
										Debug.LogWarningFormat("[병살] 병살 상황 주자아웃. 주자 : {0}", runner.m_Player.playerRole);
									}
									OnJudgeRunnerOut(runner.m_Player.playerRole, true);
									if (isNetworkGame)
									{
										Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(runner.m_Player.playerRole, eResult_Position_Error, true);
										bSendClear = true;
									}
								}
								else
								{
									if (defenseAIMgr.SIMULATION_TIME_BASE && defenseAIMgr.DoublePlaySituation)
									{
										Debug.LogWarningFormat("[병살] 병살 상황 주자 세입. 주자 : {0}", runner.m_Player.playerRole);
									}
									OnJudgeRunnerOut(runner.m_Player.playerRole, false);
									if (isNetworkGame)
									{
										Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(runner.m_Player.playerRole, eResult_Position_Error, false);
										bSendClear = true;
									}
								}
							}

							// If no runner call was sent, a RUNNER_TOTAL message still goes out,
							// so in network games each controlled base report produces exactly one
							// message.
							if (isNetworkGame == true && bSendClear == false)
							{
								Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, eResult_Position_Error, false);
							}
						}
						break;
					}

				case AI_REPORT.eAR_ATTACKER_BASE_REACH:
					{
						// 세입 주자 체크를 이곳에서 한다.
						player.aiAttack.IsSuccessScore();

						player.aiAttack.safeBase = player.aiAttack.currentBase;


						if (defenseTeam.isControl || defenseTeam.isAI)
						{
							if (isLocalGame || isTutorial)
							{
								// 9회말 이상이고, 현재 점수가 뒤지고 있으며,현재 타자가 타석에 있으면
								if (gameInfo.inning >= 9 && gameInfo.inningType == InningType.Bottom && gameInfo.awayScore < gameInfo.homeScore + playerMgr.runnerMgr.GetScoreRunner())
								{
									if (attackTeam.curBatter.aiAttack.safeBase == 0)
										attackTeam.curBatter.aiAttack.safeBase = 1;

									SetGameState(StateType.Score, true);
								}
							}
							else
							{
								// 서버에 데이터를 날려보낸다.
								Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_ATTACKER_BASE_REACH(player);
							}
						}
						break;
					}

				case AI_REPORT.eAR_DEFENDER_BASE_TAG:
					// 도루 중 태그 아웃 판정
					if (defenseTeam.isControl || defenseTeam.isAI)
					{
						// Tag plays follow the same pattern as force plays, but the tagged player
						// is the runner himself, and the results go out as tag messages.
						if (player != null && player.aiAttack != null)
						{
							bool bSendClear = false;
							// 베이스에서 송구 받은 수비 플레이어의 포지션
							E_PLAYER_POSITION eResult_Position_Error = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer, player.aiAttack);

							if (eResult_Position_Error != E_PLAYER_POSITION.ePP_NONE)
							{
								defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
								defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
								defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
							}

							if (player.aiAttack.isOut == false)
							{
								if (player.aiAttack.isBaseReach == false)
								{
									OnJudgeRunnerOut(player.playerRole, true);
									if (isNetworkGame)
									{
										Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.playerRole, eResult_Position_Error, true);
										bSendClear = true;
									}
								}
								else
								{
									OnJudgeRunnerOut(player.playerRole, false);
									if (isNetworkGame)
									{
										Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.playerRole, eResult_Position_Error, false);
										bSendClear = true;
									}
								}
							}

							if (isNetworkGame == true && bSendClear == false)
							{
								Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, eResult_Position_Error, false);
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// 주자아웃상태로 변경
		/// </summary>
		/// <param name="position">선수 포지션</param>
		/// <param name="isOut">의사결정을 아웃?</param>
		public void OnJudgeRunnerOut(E_PLAYER_POSITION position, bool isOut)
		{
			// Positions with no runner are ignored. A runner already marked out only logs an error
			// and is processed again.
			PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(position);
			if (runner == null)
				return;
			
			if (runner.isOut)
				Debug.LogError("주자가 이미 아웃처리가 되어있어서 잘못된 동작을 할 수도 있다.");

			runner.SetOut(isOut);
			if (isOut)
			{
				gameSound.StopCheer(1f);
				// An out stops the cheer, bumps the out count, refreshes the scoreboard and
				// reports Out to the UI.
				gameInfo.IncOutCount();
				gameInterface.OnRefreshScoreBoard();
				gameInfo.turnResult = TurnResult.Out;
				gameInterface.OnTurnResult(gameInfo.turnResult);

				// The home-plate call is chosen when the runner's targetBase equals
				// (int)BaseType.Home + 1; any other target gets the generic call.
				if (runner.targetBase == (int)BaseType.Home + 1)
					gameSound.PlaySound(EffectSoundType.CallHomeOut);
				else
					gameSound.PlaySound(EffectSoundType.CallOut);

				// Counts runners marked out on this play. The first out picks commentary from the
				// context (a failed steal, a hold judgement, a foul fly out, then a ground ball),
				// and a second out is announced as a double play.
				int iOutCount = playerMgr.GetOutRunnerCount();
				if (iOutCount == 1)
				{
					if (gameInfo.isSteal)
					{
						commentaryMgr.PlayCommentary(CommentatorSoundType.StealFail);
					}
					else if (gameInfo.holdBase != BaseType.Max)
					{
						commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
					}
					else if (gameInfo.hitResult == HitResult.FlyOut && gameInfo.isFoul)
					{
						commentaryMgr.PlayCommentary(CommentatorSoundType.FoulFlyOut);
					}
					else if (gameInfo.hitResult == HitResult.GroundBall)
					{
						commentaryMgr.PlayCommentary(CommentatorSoundType.DefenderThrowResult);
					}
				}
				else if (iOutCount == 2)
				{
					Debug.LogWarningFormat("[병살]성공! {0}회{1} {2}아웃 병살 성공!", gameInfo.inning, ((gameInfo.inningType == InningType.Top) ? "초" : "말"), gameInfo.outCount);
					commentaryMgr.PlayCommentary(CommentatorSoundType.DoublePlay);
				}
			}
			else
			{
				// A safe call gets commentary only when no runner is out yet on the play. A
				// successful steal passes the runner to the UI so it can highlight him.
				gameInfo.turnResult = TurnResult.Safe;
				Player successedPlayer = null;
				if (playerMgr.GetOutRunnerCount() == 0)
				{
					if (gameInfo.isSteal)
					{
						// 도루 성공 : 도루 성공은 도루의 근거리 시도 성공을 의미함.
						if ((position == E_PLAYER_POSITION.ePP_RUNNER_1B && gameInfo.stealInfo.steal1Bto2B)
							|| (position == E_PLAYER_POSITION.ePP_RUNNER_2B && gameInfo.stealInfo.steal2Bto3B)
							|| (position == E_PLAYER_POSITION.ePP_RUNNER_3B && gameInfo.stealInfo.steal3BtoHome))
						{
							commentaryMgr.PlayCommentary(CommentatorSoundType.StealSuccess);
							successedPlayer = runner.m_Player;
						}
					}
					else if (gameInfo.holdBase != BaseType.Max)
					{
						commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
					}
				}

				gameInterface.OnTurnResult(gameInfo.turnResult, successedPlayer);

				if (runner.targetBase == (int)BaseType.Home + 1)
					gameSound.PlaySound(EffectSoundType.CallHomeSafe);
				else
					gameSound.PlaySound(EffectSoundType.CallSafe);
			}
			// Both the player manager and the defense AI are notified of every call, out or safe,
			// with the runner's target base and whether the play was close.
			playerMgr.JudgeRunnerOut(isOut, runner.targetBase, runner.isCompete);
			defenseAIMgr.OnRunnerOut(isOut);
		}

		/// <summary>
		/// 도루 요청 처리
		/// </summary>
		/// <param name="position">주자 포지션</param>
		/// <param name="steal">도루여부</param>
		public void SetStealToggle(E_PLAYER_POSITION position, bool steal)
		{
			// The delay stays 0 when the steal is switched off.
			float f = 0.0f;

			if (steal)
			{
				Player player = playerMgr.GetPlayer(position);
				if (player != null)
				{
					// The base delay comes from the runner's speed and whether the attack is
					// AI-run.
					f = Utility.GetRandomStealDelayTime(attackTeam.isAI, player.playerStatus.GetStatus(PlayerStatusType.C_Speed));
					if (defenseTeam.catcher != null)
					{
						// 수비와 absAct의 차이를 구한다.
						float superiority = defenseTeam.catcher.playerStatus.GetStatus(PlayerStatusType.C_Defense) - player.playerStatus.GetStatus(PlayerStatusType.C_Speed);
						// 일정 이상 차이가 나면 성공 확률이 낮아진다.
						if (superiority > GameConfigTBL.GetData(GameConfigType.StatCompareMin))
						{
							// When catcher defense beats runner speed by more than StatCompareMin,
							// the gap is clamped to StatCompareMax, scaled to 0..1, and used to
							// lerp an extra delay. Example: gap 30 with max 40 gives 0.75, and
							// offsets 0.1..0.5 add 0.4.
							superiority = Mathf.Min(superiority, GameConfigTBL.GetData(GameConfigType.StatCompareMax)) / GameConfigTBL.GetData(GameConfigType.StatCompareMax);
							f += Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMin), GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMax), superiority);

							if (attackTeam.isAI )
							{
								// The delay is then capped from above by the start-time limit,
								// which has separate values for AI and user attacks.
								f = Mathf.Min(f, GameConfigTBL.GetData(GameConfigType.StealStartTimeMinAI));
							}
							else
							{
								f = Mathf.Min(f, GameConfigTBL.GetData(GameConfigType.StealStartTimeMin));
							}
						}
					}
				}
				// An active force system replaces whatever delay was computed above.
				if (gameForce.isActive)
				{
					f = gameForce.runForce.StealDelayTime;
				}
			}

			// Only the three runner positions are stored; any other position is ignored.
			switch (position)
			{
				case E_PLAYER_POSITION.ePP_RUNNER_1B:
					gameInfo.stealInfo.steal1Bto2B = steal;
					gameInfo.stealInfo.stealDelayTime1Bto2B = f;
					break;
				case E_PLAYER_POSITION.ePP_RUNNER_2B:
					gameInfo.stealInfo.steal2Bto3B = steal;
					gameInfo.stealInfo.stealDelayTime2Bto3B = f;
					break;
				case E_PLAYER_POSITION.ePP_RUNNER_3B:
					gameInfo.stealInfo.steal3BtoHome = steal;
					gameInfo.stealInfo.stealDelayTime3BtoHome = f;
					break;
			}
		}

		/// <summary>
		/// Rebuilds base runners from three player IDs, where 0 means no runner. The first base
		/// whose occupant differs triggers a rebuild of all three runners, and the loop then
		/// compares the remaining bases against the freshly created runners.
		/// </summary>
		public void SynchRunner(int runnerID1, int runnerID2, int runnerID3)
		{
			Player player = null;

			int[] runnerIDs = new int[3];
			runnerIDs[0] = runnerID1;
			runnerIDs[1] = runnerID2;
			runnerIDs[2] = runnerID3;

			for (int i = 0; i < 3; i++)
			{
				player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);

				// 현재 주자도 없고 서버와의 id도 0인 경우 갱신 불필요
				if (player == null && runnerIDs[i] == 0)
				{
					continue;
				}
				// 같은 id인 경우 갱신 불필요
				if (player != null && player.playerID == runnerIDs[i])
				{
					continue;
				}

				// 주자 선수교체 이벤트가 발생했다면 모든 주자를 다시 만든다.
				playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
				playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
				playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
				playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, runnerID1);
				playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, runnerID2);
				playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, runnerID3);
			}
		}

		/// <summary>
		/// Only runner positions are accepted, and only an occupied base whose runner has a
		/// different ID is replaced; an empty base is never filled here.
		/// </summary>
		public void SynchRunner(E_PLAYER_POSITION eRunner, int runnerId)
		{
			if (eRunner < E_PLAYER_POSITION.ePP_RUNNER_1B || eRunner > E_PLAYER_POSITION.ePP_RUNNER_3B)
				return;

			Player player = playerMgr.GetPlayer(eRunner);

			if (player == null)
			{
				return;
			}

			if (player.playerID == runnerId)
			{
				return;
			}

			playerMgr.DestoyPlayer(eRunner);
			playerMgr.CreateRunner(eRunner, runnerId);
		}

		public void OnSynchMatchState()
		{
			// Re-sends this client's progress for the current state so a peer can resynchronize.
			// Most states resend their completion status only if gameInfo shows this side has
			// already reached it.
			switch (GetGameState())
			{
				case StateType.None:
					// 첫 시작 시에 선수들이 입장이 끝나지 않은 상태라면 입장이 끝났다는 것을 알린다.
					if (homeTeam.matchPlayerState == 0 || awayTeam.matchPlayerState == 0)
					{
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
					}

					SetGameState(StateType.Wait, true);
					break;

				case StateType.Wait:
					{
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
						break;
					}
				case StateType.DefenseLineupInfo:
					if (gameInfo.matchStatus == MatchStatus.IntroComplete)
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
					break;

				case StateType.BatterAdmission:
					if (gameInfo.matchStatus == MatchStatus.BatterAdmissionComplete)
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
					break;

				case StateType.PitchAndSteal:
					// Re-enters PitchAndSteal with force, which also reruns the batter animation
					// reset in SetGameState.
					SetGameState(StateType.PitchAndSteal, true);
					break;

				case StateType.ThrowWait:
					// Pitch selection is redone, and both the pitcher's and the batter's
					// throw-ready messages are sent again.
					OnSelectPitchType();
					Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
					Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
					break;
				case StateType.Throw:
					gameInfo.isAttackThrowEnd = true;
					break;

				case StateType.TurnEnd:
					if (gameInfo.matchStatus == MatchStatus.TurnEndComplete)
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
					break;

				case StateType.Score:
					if (gameInfo.matchStatus == MatchStatus.ScoreComplete)
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
					break;

				case StateType.ChangeInningEnd:
					Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
					break;

				case StateType.ThrowEnd:
				case StateType.ControlEnd:
				case StateType.HomeRun:
					if (gameInfo.matchStatus == MatchStatus.InPlayEnd)
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
					break;

				case StateType.ChangePlayer:
					if (gameInfo.matchStatus == MatchStatus.ChangePlayerComplete)
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
					break;

				case StateType.Pause:
					if (gameInfo.isMyPause == false)
					{
						gameInfo.isMyPause = false;
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
					}
					break;
			}
		}

		public void RecoveryPitcherStamina()
		{
			// 2이닝 부터는 스테미너가 회복한다.
			if (gameInfo.inning > 1)
			{
				// Restores some stamina between innings, starting from inning 2, based on the
				// pitcher's recovery stat and the events of the half inning his team just batted
				// through.
				float recoveryStat = defenseTeam.pitcher.playerStatus.GetStatus(PlayerStatusType.P_Recovery);

				float hitCount = 0f;

				List<GameSituationInfo> list = null;
				// 초(top)이면
				if (gameInfo.inningType == InningType.Top)
				{
					// 전 이닝의 아래(bottom)에 대한 정보를 뽑아온다.
					list = gameSituation.GetListToInning(gameInfo.inning - 1, InningType.Bottom);
				}
				// 말(bottom)이면
				else
				{
					// 현재 이닝의 위(top)에 대한 정보를 뽑아온다.
					list = gameSituation.GetListToInning(gameInfo.inning, InningType.Top);
				}

				//이닝 공격 이벤트.
				if (list != null)
				{
					foreach (GameSituationInfo gameSituationInfo in list)
					{
						switch (gameSituationInfo.situation)
						{
							case GameSituationType.HIT:
							case GameSituationType.HIT_2B:
							case GameSituationType.HIT_3B:
							case GameSituationType.HR:
							case GameSituationType.BB:
							case GameSituationType.HBP:
							case GameSituationType.SF:
							case GameSituationType.SAC:
							case GameSituationType.SO:
							case GameSituationType.GO:
							case GameSituationType.AO:
							case GameSituationType.GDP:
							case GameSituationType.TP:
								{
									// Counts every listed plate-appearance outcome, outs as well
									// as hits, so the count is the number of completed batters in
									// that half inning.
									++hitCount;
									break;
								}
						}
					}
				}

				float inningProtageRate = Utility.CalcStatus(GameRuleData.RECOVERY_INN_PROTAGE_MAX, GameRuleData.RECOVERY_INN_PROTAGE_MIN, recoveryStat);
				float recovery = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_BASIC);
				float limit = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_LIMIT);
				float varBasic = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_BASIC);
				float varDecCon = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_DECREASE_CON);
				// recovery = basic + (count × pitches × decreaseCon / outs) / variableBasic, then
				// scaled by the stat-based rate and capped. Example: basic 5, count 4, 60 pitches,
				// con 1, 12 outs, variable 10 gives 7; a rate of 1.2 gives 8.4, under a limit of
				// 10.
				float recoveryProtage = recovery + (hitCount * defenseTeam.pitcher.playerBase.pitchCount * varDecCon / defenseTeam.pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs)) / varBasic;
				defenseTeam.pitcher.StaminaValue += Mathf.Min(recoveryProtage * inningProtageRate, limit);
			}
		}

		/// <summary>
		/// 이벤트에 따라 스테미나 감소
		/// </summary>
		/// <param name="type">H,HR,Hold</param>
		/// <param name="count">투구 수</param>
		public void CalcPitcherStamina(DecreaseStaminaType type, int count = 1)
		{
			// Network games skip local stamina loss entirely.
			if (isNetworkGame)
				return;

			float maxStatus = 0.0f;
			float minStatus = 0.0f;
			PitchRelease release = gameInfo.pitchRelease;

			// Power shares its branch with any unlisted release type, so an unknown release costs
			// stamina like a power pitch.
			switch (release)
			{
				case PitchRelease.Normal:
					maxStatus = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Max);
					minStatus = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Min);
					break;
				case PitchRelease.Power:
				default:
					maxStatus = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Max);
					minStatus = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Min);
					break;
				case PitchRelease.Best:
					maxStatus = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Max);
					minStatus = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Min);
					break;
				case PitchRelease.Fail:
					maxStatus = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Max);
					minStatus = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Min);
					break;
			}

			Player player = defenseTeam.pitcher;
			// The base cost is lerped by the release rate and multiplied by the pitch count.
			// Example: min 0.5, max 1.5, rate 0.4 gives 0.9 per pitch.
			float value = Mathf.Lerp(minStatus, maxStatus, gameInfo.releaseRate) * count;
			switch (type)
			{
				case DecreaseStaminaType.Hit:
					value += GameRuleTBL.GetData(GameRuleData.Hit_Decrease_Con);
					break;
				case DecreaseStaminaType.Homerun:
					value += GameRuleTBL.GetData(GameRuleData.HR_Decrease_Con);
					break;
				case DecreaseStaminaType.Hold:
					// Hold replaces the base cost instead of adding to it, so it ignores release
					// quality and count.
					value = GameRuleTBL.GetData(GameRuleData.HoldStaminaMinus);
					break;
			}

			// Under the full-count rule every cost is scaled, for instance a cost of 2.9 times 1.5
			// gives 4.35.
			if (gameInfo.gameRule == GameRule.FullCount)
			{
				value *= GameRuleTBL.GetData(GameRuleData.Fullcount_StaminaMinus_Protage);
			}

			// Stamina is clamped at zero after the subtraction.
			player.StaminaValue -= value;
			if (player.StaminaValue < 0f)
                player.StaminaValue = 0f;
		}

		/// <summary>
		/// Lets the AI make at most one substitution per call, checked in the order pitcher,
		/// defender, pinch hitter, pinch runner. It returns true only when a change was issued, and
		/// returns false as soon as the change manager rejects one.
		/// </summary>
		public bool CheckPlayerChange()
		{
			// 수비팀은 교체를 체크한다.
			if (defenseTeam.isAI)
			{
				// 교체여부를 물어본다.
				int changePitcherIndex = -1;

				// In network games the AI considers changes only while that team has a pause count
				// above zero; offline it always does.
				if (isNetworkGame == false || defenseTeam.pauseCount > 0)
				{
					if (isAllStar == true)
					{
						changePitcherIndex = aiPlayerFunc.CheckPitcherChange_AllStar();
					}
					else
					{
						changePitcherIndex = aiPlayerFunc.CheckPitcherChange();
					}
				}

				if (changePitcherIndex != -1)
				{
					// Every change goes through Start, Change and ChangeComplete on the change
					// manager; Start receives false for defensive changes and true for attacking
					// ones.
					changeMgr.Start(false);
					if (!changeMgr.Change(defenseTeam.pitchers[changePitcherIndex].playerID, defenseTeam.pitcher.playerID))
					{
						return false;
					}

					List<ChangeData> changeList;
					if (!changeMgr.ChangeComplete(out changeList))
					{
						return false;
					}

					if (isNetworkGame)
					{
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
						// The boolean tells the peer whether the changing side is the away team.
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == defenseTeam, changeList);
					}
					else
					{
						// Without a game keeper the change is applied at once and the ChangePlayer
						// state follows. With a keeper, the list is handed to it and the match
						// pauses until it responds.
						if (gameKeeper == null)
						{
							gameSound.PlaySound(EffectSoundType.CallTime);
							// 교체
							ChangePlayer(defenseTeam.teamInfo.fieldType, changeList);
							SetGameState(StateType.ChangePlayer);
						}
						else
						{
							gameSound.PlaySound(EffectSoundType.CallTime);
							GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == defenseTeam, changeList);
							SetGameState(StateType.Pause, true);
						}
					}

					return true;
				}
				else
				{
					// 수비 교체를 체크한다.
					int changeBatterIndex = -1;
					PlayerPosition changePosition = PlayerPosition.Max;

					if (isNetworkGame == false || defenseTeam.pauseCount > 0)
					{
						changeBatterIndex = aiPlayerFunc.CheckDefenderChange(out changePosition);
					}

					if (changeBatterIndex != -1 && changePosition != PlayerPosition.Max)
					{
						changeMgr.Start(false);
						// The bench batter at the chosen index replaces whoever currently plays
						// the chosen field position.
						if (!changeMgr.Change(defenseTeam.batters[changeBatterIndex].playerID, defenseTeam.defender[changePosition].playerID))
						{
							return false;
						}

						List<ChangeData> changeList;
						if (!changeMgr.ChangeComplete(out changeList))
						{
							return false;
						}

						if (isNetworkGame)
						{
							Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
							Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == defenseTeam, changeList);
						}
						else
						{
							if (gameKeeper == null)
							{
								gameSound.PlaySound(EffectSoundType.CallTime);
								// 교체
								ChangePlayer(defenseTeam.teamInfo.fieldType, changeList);
								SetGameState(StateType.ChangePlayer);
							}
							else
							{
								gameSound.PlaySound(EffectSoundType.CallTime);
								GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == defenseTeam, changeList);
								SetGameState(StateType.Pause, true);
							}
						}

						return true;
					}
				}
			}

			// 공격팀은 교체를 체크한다.
			if (attackTeam.isAI)
			{
				// 대타 교체를 체크한다.
				int changeBatterIndex = -1;

				if (isNetworkGame == false || attackTeam.pauseCount > 0)
				{
					changeBatterIndex = aiPlayerFunc.CheckBatterChange();
				}

				if (changeBatterIndex != -1)
				{
					List<ChangeData> changeList;
					changeMgr.Start(true);
					// Pinch hitter: the chosen bench batter replaces the current batter.
					if (!changeMgr.Change(attackTeam.batters[changeBatterIndex].playerID, attackTeam.curBatter.playerID))
					{
						return false;
					}
					if (!changeMgr.ChangeComplete(out changeList))
					{
						return false;
					}
					if (isNetworkGame)
					{
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
						Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == attackTeam, changeList);
						// In network games the attacking branches also force the Pause state after
						// sending; the defensive branches do not.
						SetGameState(StateType.Pause, true);
					}
					else
					{
						if (gameKeeper == null)
						{
							gameSound.PlaySound(EffectSoundType.CallTime);
							// 교체
							ChangePlayer(attackTeam.teamInfo.fieldType, changeList);
							SetGameState(StateType.ChangePlayer);
						}
						else
						{
							gameSound.PlaySound(EffectSoundType.CallTime);
							GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == attackTeam, changeList);
							SetGameState(StateType.Pause, true);
						}
					}

					return true;
				}
				else
				{
					// 주루 교체를 체크한다.
					int changeBatterIndex2 = -1;
					Player changeRunner = null;

					if (isNetworkGame == false || attackTeam.pauseCount > 0)
					{
						changeBatterIndex2 = aiPlayerFunc.CheckRunnerChange(out changeRunner);
					}

					if (changeBatterIndex2 != -1 && changeRunner != null)
					{
						List<ChangeData> changeList;
						changeMgr.Start(true);
						// Pinch runner: the bench player replaces the runner the AI selected.
						if (!changeMgr.Change(attackTeam.batters[changeBatterIndex2].playerID, changeRunner.playerID))
						{
							return false;
						}
						if (!changeMgr.ChangeComplete(out changeList))
						{
							return false;
						}
						if (isNetworkGame)
						{
							Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
							Singleton<GameGlobal>.Inst.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(awayTeam == attackTeam, changeList);
							SetGameState(StateType.Pause, true);
						}
						else
						{
							if (gameKeeper == null)
							{
								gameSound.PlaySound(EffectSoundType.CallTime);
								// 교체
								ChangePlayer(attackTeam.teamInfo.fieldType, changeList);
								SetGameState(StateType.ChangePlayer);
							}
							else
							{
								gameSound.PlaySound(EffectSoundType.CallTime);
								GameKeeper.OnSend_INGAME_PLAYER_CHANGE(awayTeam == attackTeam, changeList);
								SetGameState(StateType.Pause, true);
							}
						}

						return true;
					}
				}
			}

			return false;
		}

		public void CalcAIPitchAndSteal()
		{
			// Simulates AI pitches one after another until a pitch ends the at-bat or starts a
			// play: a hit-by-pitch, a resolved bunt, a hit, a third strike, ball four, or a pitch
			// with a steal on. Non-terminal pitches update the count and stamina and loop.
			while (true)
			{
				// Each simulated pitch starts from a cleared result and, if the batter never makes
				// contact, aims at the strike-zone center.
				gameInfo.ResetResult();

				// 스킬 캐스팅의 정보를 리프레쉬 한다.
				skillCasting.RefreshGamePlayers();

				// 히트를 하지 못할 경우의 타점
				gameInfo.hitIndicatorPos = Utility.strikeZoneCenter;

				playerMgr.runnerMgr.OnEnterPitchAndSteal();
				gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
				aiPlayerFunc.CalcPitching(defenseTeam.pitcher, true);
				gameInfo.aiHitTiming = aiPlayerFunc.CalcAIHitTimming(gameInfo.pitchRelease);
				CalcAIPitchIndicatorPos();

				BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchID, true);
				// The pitch flight is built from the randomly chosen pitch, so the HBP check and
				// the swing decision below use the real trajectory.
				ballMgr.BuildSplinePoint(ballData, gameInfo.ballMovement, GameUtil.aiSimulPitchStart, gameInfo.pitchPos, true);
				gameInfo.isHitByPitch = playerMgr.CheckHitByPitch();

				if (gameInfo.isHitByPitch)
					return;

				playerMgr.aiPlayerFunc.CalcRunnerSteal();
				playerMgr.aiPlayerFunc.CalcRunnerLead();

				gameInfo.aiBunt = false;
				gameInfo.aiSwing = false;

				gameInfo.aiBunt = aiPlayerFunc.CalcActiveBunt(defenseTeam.pitcher, attackTeam.curBatter);
				gameInfo.buntType = aiPlayerFunc.CalcAIBuntLR();
				if (gameInfo.aiBunt)
				{
					gameInfo.buntType = aiPlayerFunc.CalcAIBuntLR();
					// Bunt contact quality is 0.9 minus bunt timing over ball speed;
					// playerMgr.OnBunt then resolves contact and foul into gameInfo.
					gameInfo.hitRatio = 0.9f - Singleton<GameGlobal>.Inst.buntTiming / gameInfo.ballSpeed;
					gameInfo.isBuntReady = true;

					playerMgr.OnBunt();

					gameInfo.isBuntReady = false;

					// A missed or foul bunt ends the loop if it would be the third strike or a
					// steal is running on a miss; otherwise it counts a strike and costs a pitch.
					if (!gameInfo.isHit || gameInfo.isFoul)
					{
						if (gameInfo.strikeCount >= 2 || (!gameInfo.isFoul && gameInfo.isSteal))
						{
							return;
						}
						gameInfo.IncStrikeCount();
						if (!isNetworkGame)
						{
							defenseTeam.pitcher.IncPitchCount(1);
						}
						CalcPitcherStamina(DecreaseStaminaType.Throw, 1);
						continue;
					}
					return;
				}

				float batteye = attackTeam.curBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye);
				gameInfo.aiSwing = aiPlayerFunc.CalcAISwing(gameInfo.pitchRelease, ballMgr.splineZeroPos, batteye, gameInfo.ballCount, gameInfo.strikeCount, attackTeam.curBatter.isLeftHand);

				// On a take, a strike-zone pitch adds a strike and anything else adds a ball. The
				// loop stops on the third strike or ball four, or when a steal is on, so that play
				// can unfold.
				if (!gameInfo.aiSwing)
				{
					if (GameUtil.IsStrike(ballMgr.splineZeroPos))
					{
						if (gameInfo.strikeCount < 2)
						{
							gameInfo.IncStrikeCount();
						}
						else
						{
							return;
						}
					}
					else
					{
						if (gameInfo.ballCount < 3)
						{
							gameInfo.IncBallCount();
						}
						else
						{
							return;
						}
					}

					if (gameInfo.isSteal)
						return;

					// Pitch counts are kept locally only offline, and CalcPitcherStamina also does
					// nothing in network games.
					if (!isNetworkGame)
					{
						defenseTeam.pitcher.IncPitchCount(1);
					}

					CalcPitcherStamina(DecreaseStaminaType.Throw, 1);
				}
				else
				{
					// 초기값 설정
					float time = 0.8f;
					Vector3 f3 = Vector3.zero;
					float distance = 0;

					// 간단 선형 탐색
					for (int i = 0; i < 40; i++)
					{
						// 시간의 최대치에 도달했으면 기본값 설정
						if (time >= 1)
						{
							// Reaching time 1 and meeting the distance on the very first sample
							// both fall back to 0.7.
							time = 0.7f;
							break;
						}

						f3 = ballMgr.splineBall.FindPosition(time);
						distance = Mathf.Abs(f3.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));

						if (distance >= gameInfo.aiHitTiming)
						{
							if (i == 0 || i == 40)
							{
								time = 0.7f;
								break;
							}
							else
							{
								// When a later sample meets the distance, time steps back 0.005
								// and then creeps forward by 0.001 (at most five times) until it
								// is met again; the outer scan then resumes from there.
								time -= 0.005f;
								for (int j = 0; j < 5; ++j)
								{
									f3 = ballMgr.splineBall.FindPosition(time);
									distance = Mathf.Abs(f3.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));

									if (distance >= gameInfo.aiHitTiming)
										break;

									time += 0.001f;
								}
							}
						}
						time += 0.005f;
					}

					// The hit ratio is the found time minus the swing-motion time divided by ball
					// speed.
					gameInfo.hitRatio = time - Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed;

					playerMgr.OnSwing(gameInfo.hitIndicatorPos);

					// 파울일때는 안타가 아니지만 스트라이크 수가 늘어난다.
					if (gameInfo.isFoul)
					{
						// A foul adds a strike only below two strikes, so a foul can never strike
						// the batter out, and the at-bat continues.
						if (gameInfo.strikeCount < 2)
						{
							gameInfo.IncStrikeCount();
						}

						if (!isNetworkGame)
						{
							defenseTeam.pitcher.IncPitchCount(1);
						}

						CalcPitcherStamina(DecreaseStaminaType.Throw, 1);
					}
					else if (gameInfo.isHit)
					{
						return;
					}
					else
					{
						// A miss with two strikes already is the strikeout and exits the loop, and
						// a miss during a steal also stops; otherwise it counts a strike and
						// continues.
						if (gameInfo.strikeCount >= 2)
							break;

						if (gameInfo.isSteal)
							return;

						gameInfo.IncStrikeCount();

						if (!isNetworkGame)
						{
							defenseTeam.pitcher.IncPitchCount(1);
						}

						CalcPitcherStamina(DecreaseStaminaType.Throw, 1);
					}
				}
			}
		}

		/// <summary>
		/// 스트라이크 수가 1 이상일때 30%확률로 응원을 시킨다.
		/// </summary>
		public void PlayCheer()
		{
			// 응원중일 경우 종료
			if (gameSound.isPlayingCheer == true)
				return;

			// The batter's own song is used only if its string is longer than five characters and
			// a 30 percent roll succeeds.
			if (attackTeam.curBatter.playerBase.playerData.cheerSong.Length > 5 && Utility.CheckRandomPer100(30f))
			{
				gameSound.PlayCheer(attackTeam.curBatter.playerBase.playerData.cheerSong);
			}
			else if (Utility.CheckRandomPer100(30f))
			{
				TeamListData tld = TeamListTBL.GetData(attackTeam.teamInfo.teamID);
				if (tld != null)
				{
					// Counts leading team-cheer entries at least five characters long, up to five,
					// stopping at the first shorter one.
					int maxCheerCount = 0;
					for (; maxCheerCount < 5; maxCheerCount++)
					{
						if (tld.teamCheer[maxCheerCount].Length < 5)
							break;
					}
					// The index spans the two generic cheers plus the counted team cheers.
					// Example: three valid team cheers give a range of 0..4, where 0 and 1 are
					// generic and 2..4 map to teamCheer[0..2].
					int cheerIndex = UnityEngine.Random.Range(0, maxCheerCount + 2);

					switch (cheerIndex)
					{
						case 0: gameSound.PlayCheer(attackTeam == homeTeam ? CheerSoundType.HomeTeam : CheerSoundType.AwayTeam); break;
						case 1: gameSound.PlayCheer(attackTeam == homeTeam ? CheerSoundType.HomeTeam2 : CheerSoundType.AwayTeam2); break;
						default: gameSound.PlayCheer(tld.teamCheer[cheerIndex - 2]); break;
					}
				}
			}
			else
			{
				// If both rolls fail, a strikeout cheer for the fielding side plays only at two
				// strikes.
				if (gameInfo.strikeCount == 2)
					gameSound.PlayCheer(defenseTeam == homeTeam ? CheerSoundType.StrikeOutHomeTeam : CheerSoundType.StrikeOutAwayTeam);
			}
		}

		public bool IsFinishInning()
		{
			// True once past the finish inning, or inside it during the finishing half. With
			// finish 9 Bottom, 9 Top is false while 9 Bottom and 10 Top are true.
			return (gameInfo.inning > gameInfo.finishInning
				||  (gameInfo.inning == gameInfo.finishInning && gameInfo.inningType == gameInfo.finishInningType));
		}

		// 해당 함수는 임시 함수입니다.
		public bool RestartMatch()
		{
			// Rebuilds the match state from the saved game loader data. It returns false only when
			// there is no gameInfo or no score object, and true otherwise.
			if(gameInfo == null || gameInfo.gameScore == null)
            {
				return false;
			}

			DataManager dataMgr = Singleton<GameGlobal>.Inst.dataMgr;

			gameInfo.SetOutCount(dataMgr.gameLoader.outCount);
			gameInfo.SetStrikeCount(dataMgr.gameLoader.strikeCount);
			gameInfo.SetBallCount(dataMgr.gameLoader.ballCount);
			// The scoreboard is cleared for innings 1 through the configured maximum before the
			// saved inning, half and per-inning scores are written back.
			gameInfo.gameScore.Reset(1, Config.gameMaxInning);
			gameInfo.gameScore.SetInning(dataMgr.gameLoader.playInning);
			gameInfo.gameScore.SetInningType(dataMgr.gameLoader.playInningType);

			gameInfo.gameScore.awayScore = dataMgr.gameLoader.awayTeamInfo.score;
			foreach(xInningScore iningScore in dataMgr.gameLoader.awayTeamInfo.inningScore)
            {
				gameInfo.gameScore.awayInningScore.SetScore(iningScore.inning, iningScore.score);
            }
			gameInfo.gameScore.homeScore = dataMgr.gameLoader.homeTeamInfo.score;
			foreach (xInningScore iningScore in dataMgr.gameLoader.homeTeamInfo.inningScore)
			{
				gameInfo.gameScore.homeInningScore.SetScore(iningScore.inning, iningScore.score);
			}

			gameInfo.gameScore.awayRecord.SetHits(dataMgr.gameLoader.awayTeamInfo.hitCount);
			gameInfo.gameScore.awayRecord.SetBalls(dataMgr.gameLoader.awayTeamInfo.ballCount);
			gameInfo.gameScore.awayRecord.SetErrors(dataMgr.gameLoader.awayTeamInfo.errorCount);

			gameInfo.gameScore.homeRecord.SetHits(dataMgr.gameLoader.homeTeamInfo.hitCount);
			gameInfo.gameScore.homeRecord.SetBalls(dataMgr.gameLoader.homeTeamInfo.ballCount);
			gameInfo.gameScore.homeRecord.SetErrors(dataMgr.gameLoader.homeTeamInfo.errorCount);

			// Sides are reassigned from the saved half, so the attacking team used below matches
			// the restored inning.
			ChangeInning(dataMgr.gameLoader.playInningType);

			if(attackTeam == awayTeam)
            {
				attackTeam.SetBattingOrder(dataMgr.gameLoader.awayTeamInfo.batterIndex);
			}
			else
            {
				attackTeam.SetBattingOrder(dataMgr.gameLoader.homeTeamInfo.batterIndex);
            }

			// The current pitcher's pitch count restarts at 0, and his stamina rate comes from the
			// loader entry whose player ID matches his.
			defenseTeam.pitcher.playerBase.pitchCount = 0;
			xPlayerData gameLoaderPlayerData = null;
			if (defenseTeam == awayTeam)
			{
				foreach (xPlayerData value in dataMgr.gameLoader.awayTeamInfo.players)
				{
					if(value.playerID == defenseTeam.pitcher.playerID)
                    {
						gameLoaderPlayerData = value;
						break;
                    }
				}
			}
			else if (defenseTeam == homeTeam)
			{
				foreach (xPlayerData value in dataMgr.gameLoader.homeTeamInfo.players)
				{
					if (value.playerID == defenseTeam.pitcher.playerID)
					{
						gameLoaderPlayerData = value;
						break;
					}
				}
			}

			defenseTeam.pitcher.StaminaRate = gameLoaderPlayerData.staminaRate;

			int firstRunner = dataMgr.gameLoader.runner_01base.playerID;
			int secondRunner = dataMgr.gameLoader.runner_02base.playerID;
			int thirdRunner = dataMgr.gameLoader.runner_03base.playerID;

			// Runners are rebuilt from the saved IDs, where 0 leaves a base empty.
			SynchRunner(firstRunner, secondRunner, thirdRunner);

			return true;
		}

		public void AdjustDefenseFormation()
		{
			// The automatic formation is used when the defense has no chosen formation (ID 0 or
			// below) or is AI-controlled; the chosen ID is reset to 0 so later calls stay
			// automatic.
			if (defenseTeam.defenseForm.formationId <= 0 || defenseTeam.isAI)
			{
				defenseTeam.defenseForm.formationId = 0;

				// mix keeps the lowest uID among matching rows, so rows whose uID is not below the
				// current best are skipped.
				int mix = int.MaxValue;
				AutoFormationData autoFormationData = null;

				// 정보 체크
				Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
				if (batter != null)
				{
					Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
					Player runner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
					Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

					List<AutoFormationData> list = AutoDefenseFormationTBL.GetDataList();
					for (int i = 0; i < list.Count; i++)
					{
						autoFormationData = list[i];

						if (autoFormationData.uID >= mix)
							continue;

						// The score gap is measured from the user's team's side (home minus away
						// when home is the user's team), not from the fielding team's.
						int gap = homeTeam.isMyTeam ? (gameInfo.homeScore - gameInfo.awayScore) : (gameInfo.awayScore - gameInfo.homeScore);

						if (autoFormationData.scoreMin > gap || gap > autoFormationData.scoreMax ||
							autoFormationData.inningMin > gameInfo.inning || gameInfo.inning > autoFormationData.inningMax ||
							autoFormationData.outCountMin > gameInfo.outCount || gameInfo.outCount > autoFormationData.outCountMax ||
							autoFormationData.strikeCountMin > gameInfo.strikeCount || gameInfo.strikeCount > autoFormationData.strikeCountMax ||
							autoFormationData.ballCountMin > gameInfo.ballCount || gameInfo.ballCount > autoFormationData.ballCountMax)
							continue;

						// 없음, 존재, 비교
						if (autoFormationData.runnerEmpty == 1 && runner1B == null && runner2B == null && runner3B == null ||
							autoFormationData.runner1B == 1 && runner1B != null && runner2B == null && runner3B == null ||
							autoFormationData.runner2B == 1 && runner1B == null && runner2B != null && runner3B == null ||
							autoFormationData.runner3B == 1 && runner1B == null && runner2B == null && runner3B != null ||
							autoFormationData.runner1B2B == 1 && runner1B != null && runner2B != null && runner3B == null ||
							autoFormationData.runner1B3B == 1 && runner1B != null && runner2B == null && runner3B != null ||
							autoFormationData.runner2B3B == 1 && runner1B == null && runner2B != null && runner3B != null ||
							autoFormationData.runnerFull == 1 && runner1B != null && runner2B != null && runner3B != null)
						{
							// Speed ranges are checked only for bases that are occupied, then the
							// batter's speed and power must fall inside the row's ranges.
							if (runner1B != null && (autoFormationData.runner1BSpeedMin > runner1B.playerStatus.GetStatus(PlayerStatusType.C_Speed) || autoFormationData.runner1BSpeedMax < runner1B.playerStatus.GetStatus(PlayerStatusType.C_Speed)))
								continue;

							if (runner2B != null && (autoFormationData.runner2BSpeedMin > runner2B.playerStatus.GetStatus(PlayerStatusType.C_Speed) || autoFormationData.runner2BSpeedMax < runner2B.playerStatus.GetStatus(PlayerStatusType.C_Speed)))
								continue;

							if (runner3B != null && (autoFormationData.runner3BSpeedMin > runner3B.playerStatus.GetStatus(PlayerStatusType.C_Speed) || autoFormationData.runner3BSpeedMax < runner3B.playerStatus.GetStatus(PlayerStatusType.C_Speed)))
								continue;

							if (autoFormationData.hitterSpeedMin > batter.playerStatus.GetStatus(PlayerStatusType.C_Speed) || autoFormationData.hitterSpeedMax < batter.playerStatus.GetStatus(PlayerStatusType.C_Speed) ||
								autoFormationData.hitterPowerMin > batter.playerStatus.GetStatus(PlayerStatusType.B_Power) || autoFormationData.hitterPowerMax < batter.playerStatus.GetStatus(PlayerStatusType.B_Power))
								continue;

							// HitType 0 accepts any batter, 1 only left-handed and 2 only
							// right-handed batters.
							if (autoFormationData.HitType == 0 || autoFormationData.HitType == 1 && batter.isLeftHand || autoFormationData.HitType == 2 && !batter.isLeftHand)
								mix = autoFormationData.uID;
						}
					}
				}

				// The tutorial always uses the default formation.
				if (isTutorial)
					mix = int.MaxValue;
				
				if (mix == int.MaxValue)
				{
					// When no row matched, the default formation from the AI defense constants is
					// used; otherwise the matched row's formation group is used.
					defenseTeam.defenseForm.adjustFormId = (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID);
				}
				else
				{
					AutoFormationData autoFormationData2 = AutoDefenseFormationTBL.GetFormationData(mix);
					defenseTeam.defenseForm.adjustFormId = autoFormationData2.formationGroupID;
				}
				defenseAIMgr.SetFormation(defenseTeam.defenseForm.adjustFormId, false);
			}
			else
			{
				defenseAIMgr.SetFormation(defenseTeam.defenseForm.formationId, false);
			}
		}

		public void PlayHomerunEffect()
		{
			{
				// Skipped entirely on low graphics quality. Fireworks need an open-air stadium,
				// inning 5 or later, and a path longer than five characters; the flash needs only
				// its path to be longer than five characters.
				if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
					return;
				if (stadiumMgr.stadiumData.isDome == false && 5 <= gameInfo.inning && 5 < stadiumMgr.stadiumData.HRFirePath.Length)
					effectMgr.PlayEffect(EffectType.HomeRun, stadiumMgr.stadiumData.HRFirePath);

				if (5 < (stadiumMgr.stadiumData.HRFlashPath.Length))
				{
					effectMgr.PlayEffect(EffectType.Flash, stadiumMgr.stadiumData.HRFlashPath);
				}
			}


		}

		public void CheckStealToggle()
		{
			// Cancels a trailing runner's steal when the base ahead is occupied by a runner who is
			// not stealing. Second base is checked first, so a cancelled 2B steal then also
			// cancels the 1B steal behind it.
			if (gameInfo.stealInfo.steal2Bto3B)
			{
				if (playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null && gameInfo.stealInfo.steal3BtoHome == false)
				{
					gameInfo.stealInfo.steal2Bto3B = false;
					gameInfo.stealInfo.stealDelayTime2Bto3B = 0f;
				}
			}

			if (gameInfo.stealInfo.steal1Bto2B)
			{
				if (playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null && gameInfo.stealInfo.steal2Bto3B == false)
				{
					gameInfo.stealInfo.steal1Bto2B = false;
					gameInfo.stealInfo.stealDelayTime1Bto2B = 0f;
				}
			}
		}

		public SwingType GetHitSwingMotion(bool isBunt = false)
		{
			// Converts the hit indicator's offset from the strike-zone center into two blend
			// values scaled against half the zone size; a value exactly on the center leaves its
			// blend at 0.
			Player player = playerMgr.batter;
			float blendX = 0f;
			float blendY = 0f;
			if (gameInfo.hitIndicatorPos.x < Utility.strikeZoneCenter.x)
			{
				blendX = Utility.Ratio(Utility.strikeZoneCenter.x, Utility.strikeZoneCenter.x + (Utility.strikeZoneSize.width / 2f), gameInfo.hitIndicatorPos.x);
			}
			else if (gameInfo.hitIndicatorPos.x > Utility.strikeZoneCenter.x)
			{
				blendX = -Utility.Ratio(Utility.strikeZoneCenter.x, Utility.strikeZoneCenter.x - (Utility.strikeZoneSize.width / 2f), gameInfo.hitIndicatorPos.x);
			}

			if (gameInfo.hitIndicatorPos.y < Utility.strikeZoneCenter.y)
			{
				blendY = Utility.Ratio(Utility.strikeZoneCenter.y, Utility.strikeZoneCenter.y + (Utility.strikeZoneSize.height / 2f), gameInfo.hitIndicatorPos.y);
			}
			else if (gameInfo.hitIndicatorPos.y > Utility.strikeZoneCenter.y)
			{
				blendY = -Utility.Ratio(Utility.strikeZoneCenter.y, Utility.strikeZoneCenter.y - (Utility.strikeZoneSize.height / 2f), gameInfo.hitIndicatorPos.y);
			}

			player.parameter.SetParameterFLOAT("HIT Blend X", blendX);
			player.parameter.SetParameterFLOAT("HIT Blend Y", blendY);

			int blendXYIndex = 0;

			// Inside the dead zone on both axes the index stays 0, which GetHutSwingType treats as
			// the plain center swing.
			if (!(-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) <= blendX && blendX <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X)
				&& -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= blendY && blendY <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y)))
			{
				blendXYIndex = GetHitBlendXYIndex(blendX, blendY, player.isLeftHand);
			}

			if (gameInfo.isHit)
			{
				if (gameInfo.isFoul)
					return GetFoulSwingType(player, blendXYIndex, isBunt);
				else
					return GetHitSwingType(player, blendXYIndex, isBunt);
			}
			else
			{
				// A hit-by-pitch with no contact uses the normal swing; other misses choose a miss
				// motion from the blend.
				if (gameInfo.isHitByPitch)
					return SwingType.Normal;
				else
					return GetHutSwingType(player, blendX, blendY, blendXYIndex, isBunt);
			}
		}

		/// <summary>
		/// 블랜딩 값에서 블랜딩 값 인덱스반환
		/// </summary>
		public int GetHitBlendXYIndex(float blendX, float blendY, bool bLeft)
		{
			// The X blend first picks a column (1 below the negative dead zone, 3 at or above the
			// positive one, 2 in between); the Y blend then maps it to 2, 4, 5, 6 or 8, which
			// GetHutSwingType reads as top, left, center, right and bottom.
			int blendXYIndex = 5;

			if (blendX < -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X))
			{
				blendXYIndex = 1;
			}
			else if (GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) <= blendX)
			{
				blendXYIndex = 3;
			}
			else
			{
				blendXYIndex = 2;
			}

			if (blendY < -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y))
			{
				switch (blendXYIndex)
				{
					// Diagonal cells collapse onto a side that depends on the batter's hand.
					// Example: column 1 with blendY above the dead zone gives 4 for a left-handed
					// batter and 2 for a right-handed one.
					case 1: blendXYIndex = bLeft ? 8 : 4; break;
					case 2: blendXYIndex = 8; break;
					case 3: blendXYIndex = bLeft ? 6 : 8; break;
				}
			}
			else if (GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= blendY)
			{
				switch (blendXYIndex)
				{
					case 1: blendXYIndex = bLeft ? 4 : 2; break;
					case 2: blendXYIndex = 2; break;
					case 3: blendXYIndex = bLeft ? 2 : 6; break;
				}
			}
			else
			{
				switch (blendXYIndex)
				{
					case 1: blendXYIndex = 4; break;
					case 2: blendXYIndex = 5; break;                        // 없다.
					case 3: blendXYIndex = 6; break;
				}
			}

			return blendXYIndex;
		}
		public SwingType GetHitSwingType(Player player, int index, bool isBunt = false)
		{
			// In the home-run modes only two swings exist: Power for a home run and Normal for
			// anything else.
			if (isHomerun)
			{
				if (gameInfo.hitResult == HitResult.Homerun)
					return SwingType.Power;
				else
					return SwingType.Normal;
			}

			if (isBunt)
			{
				return SwingType.BuntSwing;
			}

			float impactDist = gameInfo.impactDistance;

			// A home run beyond the big-homerun distance picks one of two motions 50/50. Otherwise
			// a hit at or beyond the big-hit distance gets Power and shorter hits get Normal.
			if (Singleton<GameGlobal>.Inst.bigHomerunDistance < impactDist && gameInfo.hitResult == HitResult.Homerun)
			{
				return (Utility.CheckRandomPer100(50f) ? SwingType.DefectFly_Release_Powe : SwingType.Hit_Downsmall);
			}
			else if (Singleton<GameGlobal>.Inst.bigHitDistance <= impactDist)
			{
				return SwingType.Power;
			}
			else
			{
				return SwingType.Normal;
			}
		}

		/// <summary>
		/// Only the bunt flag matters for a foul motion.
		/// </summary>
		public SwingType GetFoulSwingType(Player player, int index, bool isBunt = false)
		{
			if (isBunt)
			{
				return SwingType.BuntFoul;
			}

			return SwingType.Foul;
		}

		public SwingType GetHutSwingType(Player player, float blendX, float blendY, int index, bool isBunt = false)
		{
			if (isHomerun)
			{
				// In the home-run modes a miss picks between two non-swing motions, taking the
				// first when the roll is above 30, so about 70 percent of the time.
				if (30f < UnityEngine.Random.Range(0f, 100f))
					return SwingType.Non_SwingS1_000;
				else
					return SwingType.Non_SwingStrike_000;
			}
			else
			{
				// With two strikes a missed full swing picks a random motion from SwingStrike01
				// through SwingBall; the +1 is needed because the integer Random.Range excludes
				// its upper bound, so that span must be contiguous in the enum.
				if (gameInfo.strikeCount >= 2)
				{
					if (isBunt)
						return SwingType.BuntOut;
					else
						return (SwingType)UnityEngine.Random.Range((int)SwingType.SwingStrike01, (int)SwingType.SwingBall + 1);
				}
				else
				{
					if (isBunt)
					{
						return SwingType.BuntHut;
					}
					else
					{
						switch (index)
						{
							case 2:
								return SwingType.Hut_Top;
							case 4:
								return SwingType.Hut_Left;
							case 6:
								return SwingType.Hut_Right;
							case 8:
								return SwingType.Hut_Bottom;
							case 5:
								{
									// In the center cell, half the time an up or down variant is
									// chosen: a blendX beyond 0.5 toward the batter's side picks
									// the variant for that side, otherwise the other variant.
									if (player.isLeftHand)
										return Utility.CheckRandomPer100(50f) ? (blendX < -0.5f ? SwingType.Hut_Center_1_Down : SwingType.Hut_Center_1_Up) : SwingType.Hut_Center_1;
									else
										return Utility.CheckRandomPer100(50f) ? (0.5f < blendX ? SwingType.Hut_Center_1_Up : SwingType.Hut_Center_1_Down) : SwingType.Hut_Center_1;
								}
						}
					}
					return SwingType.Hut_Center_1;
				}
			}
		}

		public bool IsEqualSituation(int situationID, int scoreType, int scoreUnit)
		{
			// A situation row matches only if every filter agrees: score gap in range, runner
			// layout, outs, strikes, balls and score type, where -1 or Any acts as a wildcard. A
			// missing row never matches.
			AISituationData aiSituation = AISituationTBL.GetData(situationID);
			if (aiSituation != null)
			{
				if (aiSituation.scoreUnitMin <= scoreUnit && scoreUnit <= aiSituation.scoreUnitMax)
				{
					if (aiSituation.runnerState == (BaseRunnerState)(-1) || aiSituation.runnerState == playerMgr.runnerMgr.GetBaseRunnerState())
					{
						if (aiSituation.outCount == -1 || aiSituation.outCount == gameInfo.outCount)
						{
							if (aiSituation.strikeCount == -1 || aiSituation.strikeCount == gameInfo.strikeCount)
							{
								if (aiSituation.ballCount == -1 || aiSituation.ballCount == gameInfo.ballCount)
								{
									if (aiSituation.scoreType == (AISituationTBL.ScoreType)scoreType || aiSituation.scoreType == AISituationTBL.ScoreType.Any)
									{
										return true;
									}
								}
							}
						}
					}
				}
			}

			return false;
		}

		private bool isDirectionCondition(int condition, int value)
		{
			// Code 0 always passes; 1 and 2 compare the impact distance against value from either
			// side, 3 and 4 do the same for the left-right value, and unknown codes log an error
			// and fail.
			switch (condition)
			{
				case 0:     // 없음
					return true;
				case 1:     // 타구비거리_작다
					if (value <= gameInfo.impactDistance)
						return true;
					break;
				case 2:     // 타구비거리_크다
					if (gameInfo.impactDistance <= value)
						return true;
					break;
				case 3:     // 타구방향_좌
					if (value <= gameInfo.LRValue)
						return true;
					break;
				case 4:     // 타구방향_우
					if (gameInfo.LRValue <= value)
						return true;
					break;
				default:
					Debug.LogErrorFormat("not exist direction condition : {0}", condition);
					break;
			}

			return false;
		}

		private Player GetDirectionTargetPlayer(int targetType, E_PLAYER_POSITION position)
		{
			// Codes 11 to 13 are fixed roles, while 14 and 15 use the caller's position; any other
			// code, including 99, returns null.
			switch (targetType)
			{
				case 11: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P);
				case 12: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
				case 13: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
				case 14: return playerMgr.GetPlayer(position);
				case 15: return playerMgr.GetPlayer(position);
			}

			return null;
		}

		private void PlayDirectionMotion(int targetType, E_PLAYER_POSITION position, string motion, int indexMin, int indexMax)
		{
			// Nothing plays when the target player is absent.
			Player targetPlayer = GetDirectionTargetPlayer(targetType, position);

			if (targetPlayer == null)
				return;

			switch (targetType)
			{
				case 11:
					// The motion name is parsed into the situation enum for the target's role, so
					// a table name that is not in that enum makes Enum.Parse throw. The variant
					// index is random in min..max inclusive.
					E_PITCHER_SITUATION ePitcherState = (E_PITCHER_SITUATION)System.Enum.Parse(typeof(E_PITCHER_SITUATION), motion);
					playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, (int)ePitcherState, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
				case 12:
					E_CATCHER_SITUATION eCatcherState = (E_CATCHER_SITUATION)System.Enum.Parse(typeof(E_CATCHER_SITUATION), motion);
					playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_C, (int)eCatcherState, UnityEngine.Random.Range(indexMin, indexMax + 1), true);

					// The catcher's Change motion moves him onto the pitcher's spot, and both
					// players are reset to their positions.
					if (eCatcherState == E_CATCHER_SITUATION.Change)
					{
						targetPlayer.SetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P).GetPosition());

						playerMgr.ResetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P));
						playerMgr.ResetPosition(targetPlayer);
					}
					break;
				case 13:
					E_BATTER_SITUATION eBatterSituational = (E_BATTER_SITUATION)System.Enum.Parse(typeof(E_BATTER_SITUATION), motion);
					playerMgr.SetAtkSituation(E_PLAYER_POSITION.ePP_BATTER, (int)eBatterSituational, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
				case 14:
					E_BATTER_SITUATION eRunnerSituational = (E_BATTER_SITUATION)System.Enum.Parse(typeof(E_BATTER_SITUATION), motion);
					playerMgr.SetAtkSituation(position, (int)eRunnerSituational, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
				case 15:
					E_DEFENDER_SITUATION eDefenseSituational = (E_DEFENDER_SITUATION)System.Enum.Parse(typeof(E_DEFENDER_SITUATION), motion);
					playerMgr.SetDefSituation(position, (int)eDefenseSituational, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
			}
		}

		public bool PlayDirection(IngameDirectionType type)
		{
			// Convenience overload that discards the play time and uses the default position.
			return PlayDirection(type, out _, false);
		}
		public bool PlayDirection(IngameDirectionType type, out float playTime, bool mirror = false, E_PLAYER_POSITION position = E_PLAYER_POSITION.TOTAL)
		{
			playTime = 0f;
			// Cleared first so it stays Max unless the chosen group names a follow-up direction.
			gameInfo.nextDirectionType = IngameDirectionType.Max;

			Dictionary<int, List<IngameDirectionConditionData>> conditionDatas = IngameDirectionConditionTBL.GetData(type);

			if (conditionDatas == null)
				return false;

			// The score gap is measured from the attacking team's side; scoreType is 0 when tied,
			// 1 when ahead and 2 when behind.
			int scoreGap = (attackTeam == homeTeam) ? (gameInfo.homeScore - gameInfo.awayScore) : (gameInfo.awayScore - gameInfo.homeScore);
			int scoreType = 0;

			if (scoreGap != 0)
				scoreType = scoreGap <= 0 ? 2 : 1;

			int totalPro = 0;
			Dictionary<int, List<IngameDirectionConditionData>> condition = new Dictionary<int, List<IngameDirectionConditionData>>();
			foreach (KeyValuePair<int, List<IngameDirectionConditionData>> temp in conditionDatas)
			{
				bool bCondition = true;

				// A group qualifies only if every row passes its situation check and all three of
				// its conditions.
				for (int i = 0; i < temp.Value.Count; ++i)
				{
					for (int j = 0; j < 3; ++j)
					{
						if (0 < temp.Value[i].situationID)
						{
							if (IsEqualSituation(temp.Value[i].situationID, scoreType, scoreGap) == false)
							{
								bCondition = false;
								break;
							}
						}

						if (isDirectionCondition(temp.Value[i].condition[j], temp.Value[i].conditionValue[j]) == false)
						{
							bCondition = false;
							break;
						}
					}

					if (bCondition == false)
						break;
				}

				if (bCondition == false)
					continue;

				// Only the first row's probability weights a group, and groups with zero or
				// negative weight are dropped even if they qualify.
				if (0 < temp.Value[0].probability)
				{
					totalPro += temp.Value[0].probability;
				}
				else
					continue;

				condition.Add(temp.Key, temp.Value);
			}

			if (condition.Count == 0)
				return false;


			// The roll spans at least 0..99, so weights act as percentages when they total under
			// 100. Example: weights 30 and 20 select the first group on 0–29, the second on 30–49,
			// and nothing on 50–99, which returns false.
			int randomPro = UnityEngine.Random.Range(0, Mathf.Max(totalPro, 100));
			List<IngameDirectionConditionData> conditionData = null;
			foreach (KeyValuePair<int, List<IngameDirectionConditionData>> temp in condition)
			{
				randomPro -= temp.Value[0].probability;
				if (0 > randomPro)
				{
					conditionData = temp.Value;
					break;
				}
			}

			if (conditionData == null)
				return false;

			CameraType cameraType = CameraType.Max;
			int lastTargetType = 0;
			Player cameraTarget = null;

			// 테이블에서 읽어온 정보를 바탕으로 연출을 한다
			foreach (IngameDirectionConditionData data in conditionData)
			{
				// The reported play time is the longest directionTime among the chosen rows.
				if (playTime < data.directionTime)
					playTime = data.directionTime;

				// The camera target comes from the first row, which resolves its code to a player;
				// code 99 instead makes the camera follow the ball object.
				if (cameraTarget == null)
				{
					lastTargetType = data.camTarget;
					cameraTarget = GetDirectionTargetPlayer(data.camTarget, position);
				}

				// Only the first row with a camType string longer than one character sets the
				// camera.
				if (cameraType == CameraType.Max && 1 < data.camType.Length)
				{
					cameraType = (CameraType)System.Enum.Parse(typeof(CameraType), data.camType);

					if (cameraType != CameraType.Max)
					{
						if (lastTargetType == 99)
						{
							gameCamera.ActiveCamera(cameraType, false, ballMgr.ballObject);
						}
						else
						{
							if (cameraTarget == null)
								gameCamera.ActiveCamera(cameraType);
							else
								gameCamera.ActiveCamera(cameraType, false, cameraTarget.playerBody);
						}
					}
				}

				// Every row plays its own motion, and the last row with a follow-up direction
				// decides nextDirectionType.
				PlayDirectionMotion(data.motionPlayer, position, data.motion, data.motionMin, data.motionMax);

				if (data.nextDirection != IngameDirectionType.Max)
					gameInfo.nextDirectionType = data.nextDirection;
			}

			return true;
		}

		private void SetPanelty(bool isPanelty)
		{
			// Stored as a byte: MyTeam when a penalty applies, None otherwise.
			gameInterface.paneltyType = (byte)(isPanelty ? PaneltyType.MyTeam : PaneltyType.None);
		}
	}
}
