/*
 * Picks and queues commentator voice clips for game situations, and only when the match is not an
 * AI game. PlayCommentary looks up a situation's table row and drops it if its priority is below
 * the one in play. It passes each listed group id to CommentatorConditionCheck, which tests every
 * entry of that group against live game state by its Func type and Param value and returns one
 * passing file name at random. The clips gathered this way replace the queue, the first starts at
 * once, and each later Update call starts the next one once gameSound reports no commentary
 * playing, resetting the priority when the queue runs dry. The queue, the current priority, the
 * last playerID and the public at-bat, hit and home-run fields are shared state that callers set
 * or read between these calls.
 */
using Match;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class derives from nothing, so Unity does not call its Update; the owner must call Update
/// itself for queued clips after the first to be played.
/// </summary>
public class CommentaryManager
{
    /// <summary>
    /// Priority of the clip set now queued or playing, with 0 meaning idle. A new situation is
    /// refused only when its priority is strictly lower, so with 3 in play a priority-3 situation
    /// replaces the queue and a priority-2 one is dropped.
    /// </summary>
    int curSoundPriority = 0;
    /// <summary>
    /// Queue of clip file names in play order; PlaySound sends the head to gameSound and removes
    /// it, and StopSound empties it.
    /// </summary>
    List<string> m_SoundList = new List<string>();

    /// <summary>
    /// Id from the latest PlayCommentary call that got past the AI-game, missing-data and priority
    /// checks. The BatterAdmission and RunnerExist checks compare it with an entry's Param, and it
    /// keeps its value after the call returns.
    /// </summary>
    int playerID = 0;
	/// <summary>
	/// Together with m_Hits, this is written by callers and read only by the ThreeBA_OrMore check,
	/// which turns the pair into a Param code.
	/// </summary>
	public int m_AtBat = 0;
	public int m_Hits = 0;
	/// <summary>
	/// Read only by the HomerunBefore check; callers must set and clear it.
	/// </summary>
	public bool m_bHomerun = false;

	/// <summary>
	/// Looked up through Match.Instance on every access rather than cached, so Match.Instance and
	/// its gameMgr must exist whenever any method here runs.
	/// </summary>
	GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	/// <summary>
	/// Empty; the fields start from their initializers, so nothing has to be called before
	/// PlayCommentary.
	/// </summary>
	public void Initialize()
	{
	}

    /// <summary>
    /// Entry point for a game event. Each nonzero group id in the situation's CommentatorList gives
    /// at most one clip, and the clips keep the list's order in the queue.
    /// </summary>
    public void PlayCommentary(CommentatorSoundType Situation, int playerID = 0)
    {

        // In AI games nothing is queued and neither playerID nor the queue changes.
        if (gameMgr.isAIGame)
            return;
        // No table row for the situation means silence and leaves current playback untouched.
        CommentatorData tempData = CommentatorTBL.GetCommentatorData(Situation);
        if (tempData == null)
            return;

        // Strict less-than: equal priority is allowed to replace what is playing.
        if (tempData.Priority < curSoundPriority)
            return;
        // Stored before the group checks because CommentatorConditionCheck reads the field instead
        // of taking it as an argument.
        this.playerID = playerID;
        // Clips are gathered in a local list first so that a situation with no matching clip does
        // not cut off the current queue.
        List<string> tempSound = new List<string>();
        for (int i = 0; i < tempData.CommentatorList.Length; ++i)
        {
            // Zero ids in CommentatorList are empty slots and are skipped.
            if (tempData.CommentatorList[i] == 0)
                continue;
			// Under Config.isMLB, the two group ids below are left out when the set stadium id
			// equals the value tested; everywhere else they are checked as usual.
			if (Config.isMLB )
			{
				if( (tempData.CommentatorList[i] == 500001 || tempData.CommentatorList[i] == 500002) && Match.Instance.dataMgr.setInfo.stadiumID == 210002 )
					continue;
			}
            // Returns null when no entry of the group passes its condition, in which case the
            // group adds nothing.
            string newSound = CommentatorConditionCheck(tempData.CommentatorList[i]);
            if (newSound != null)
                tempSound.Add(newSound);
        }

        // Only when at least one clip was found does the new situation take over; otherwise the
        // old queue and priority remain even if the new priority was higher.
        if (tempSound.Count != 0)
        {
            // StopSound sets the priority to 0, so the new priority must be assigned after it and
            // not before.
            StopSound();
            curSoundPriority = tempData.Priority;
            for (int i = 0; i < tempSound.Count; ++i)
                m_SoundList.Add(tempSound[i]);
            // Starts the first clip right away; Update plays the rest one at a time.
            PlaySound();
        }
    }

    /// <summary>
    /// Clears only the queue and the priority; it does not call gameSound, so a clip already handed
    /// over keeps playing. Any exception is swallowed.
    /// </summary>
    public void StopSound()
    {
        try
        {
            m_SoundList.Clear();
            curSoundPriority = 0;
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Hands the head of the queue to gameSound and then removes it. If the gameSound call throws,
    /// RemoveAt is skipped and the same head is tried again on a later Update.
    /// </summary>
    void PlaySound()
    {
        if (m_SoundList.Count == 0)
            return;

        try
        {
            gameMgr.gameSound.PlayCommentary(m_SoundList[0]);
            m_SoundList.RemoveAt(0);
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Advances the queue only while gameSound says no commentary is playing. When the queue is
    /// empty and nothing plays, StopSound sets the priority back to 0, so the priority of a set
    /// stays in force until its last clip has finished.
    /// </summary>
    public void Update()
    {
        if(gameMgr.gameSound.isPlayingCommentary == false)
        {
            if (m_SoundList.Count > 0)
                PlaySound();
            else
                StopSound();
        }
    }

    /// <summary>
    /// Collects the file name of every entry in the group whose condition holds and returns one of
    /// them at random, or null if none. Each entry has a Func that picks the check, a Param that
    /// picks the case, and a FileName; in nearly every check an entry passes only when its own
    /// Param matches the state. An entry added twice is twice as likely to be chosen.
    /// </summary>
    string CommentatorConditionCheck(int GroupID)
    {
        List<CommentatorListData> tempData = CommentatorListTBL.GetCommentatorListData(GroupID);
         // A missing or empty group gives null, and PlayCommentary skips it.
         if (tempData == null || tempData.Count == 0)
            return null;

        List<string> tempSound = new List<string>();
        for (int i = 0; i < tempData.Count; ++i)
        {
            // A Func value that matches no case adds nothing for that entry.
            CommentatorCheckType type = (CommentatorCheckType)tempData[i].Func;
            switch(type)
            {
                // No Check
                case CommentatorCheckType.Random:
                    {
                        // No game state is checked: every entry of this type is a candidate.
                        tempSound.Add(tempData[i].FileName);
                    }
                    break;

                // Team Check
                case CommentatorCheckType.RivalMatch:
                    {
                        // Param 0 always passes; Param 1 passes when the away team's teamNo equals
                        // any of the home team's three rival fields; any other Param passes when
                        // it equals the current stadium id.
                        if (tempData[i].Param == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 1)
                        {
                            // If the home team's list data is missing, the break leaves this entry
                            // out.
                            TeamListData teamListData = Manage.Utility.GetTeamListData(gameMgr.homeTeam.teamInfo.teamID);
                            if (teamListData == null)
                                break;

                            if (gameMgr.awayTeam.teamInfo.teamNo == teamListData.teamRival1)
                                tempSound.Add(tempData[i].FileName);
                            else if (gameMgr.awayTeam.teamInfo.teamNo == teamListData.teamRival2)
                                tempSound.Add(tempData[i].FileName);
                            else if (gameMgr.awayTeam.teamInfo.teamNo == teamListData.teamRival3)
                                tempSound.Add(tempData[i].FileName);
                        }
                        else if (Match.Instance.dataMgr.setInfo.stadiumID == tempData[i].Param)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                // Game Check
                case CommentatorCheckType.OverTime:
                    {
                        // Passes only at the top of the tenth inning exactly; later extra innings
                        // do not match.
                        if (gameMgr.gameInfo.inning == 10 && gameMgr.gameInfo.inningType == InningType.Top)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.PreInningScored:
                    {
                        // The sign of inningScore is kept when the home team is the user's and the
                        // inning is Bottom, or the away team is the user's and it is Top, and
                        // flipped otherwise. Example: score 2, user at home, top of inning gives
                        // -2, so only Param 3 passes. Param 0 always passes, 1 needs zero, 2
                        // positive, 3 negative.
                        int you = gameMgr.gameInfo.inningScore;
                        if (gameMgr.homeTeam.isMyTeam)
                        {
                            if (gameMgr.gameInfo.inningType == InningType.Top)
                                you = -you;
                        }
                        else
                        {
                            if (gameMgr.gameInfo.inningType == InningType.Bottom)
                                you = -you;
                        }

                        if (tempData[i].Param == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 1 && you == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && you > 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 3 && you < 0)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.GameResult:
                    {
                        // whoWin is 0 when the user's team leads, 1 when the other team leads and
                        // 2 when tied. Example: home 5, away 3 with the user away gives whoWin 1,
                        // so only a Param 1 entry passes.
                        int whoWin = -1;
                        if (gameMgr.gameInfo.homeScore > gameMgr.gameInfo.awayScore)
                        {
                            if (gameMgr.homeTeam.isMyTeam) whoWin = 0;
                            else whoWin = 1;
                        }
                        else if (gameMgr.gameInfo.homeScore < gameMgr.gameInfo.awayScore)
                        {
                            if (gameMgr.homeTeam.isMyTeam) whoWin = 1;
                            else whoWin = 0;
                        }
                        else whoWin = 2;
                        
                        if (tempData[i].Param == 0 && whoWin == 0 ) //me
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 1 && whoWin == 1 ) //you
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && whoWin == 2 ) //same
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.OutCount:
                    {
                        // Param must equal the out count 0, 1 or 2; any other out count passes
                        // nothing.
                        int outCount = gameMgr.gameInfo.outCount;
                        if(outCount == 0 && tempData[i].Param == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (outCount == 1 && tempData[i].Param == 1)
                            tempSound.Add(tempData[i].FileName);
                        else if (outCount == 2 && tempData[i].Param == 2)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.Runner:
                    {
                        // Param reads as base bits: 1 for a runner on first, 2 on second, 4 on
                        // third, and the occupied bases must match exactly. Example: runners on
                        // first and third only give 1 + 4 = 5. Empty bases would be 0, which no
                        // branch tests.
                        Player runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                        Player runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                        Player runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                        if (tempData[i].Param == 1 && runner1B != null && runner2B == null && runner3B == null)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && runner1B == null && runner2B != null && runner3B == null)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 3 && runner1B != null && runner2B != null && runner3B == null)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 4 && runner1B == null && runner2B == null && runner3B != null)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 5 && runner1B != null && runner2B == null && runner3B != null)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 6 && runner1B == null && runner2B != null && runner3B != null)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 7 && runner1B != null && runner2B != null && runner3B != null)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;
                    
                    // Play Check
                case CommentatorCheckType.BatterAdmission:  // 1.타자입장
                    {
                        // Param 0 passes for any batter; any other Param passes only when it
                        // equals the playerID given to PlayCommentary.
                        if (tempData[i].Param == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (playerID == tempData[i].Param)
                            tempSound.Add(tempData[i].FileName);
                    }

                    break;
                case CommentatorCheckType.ThreeBA_OrMore:
					{
						// Param packs at-bats and hits: with 3 at-bats Param equals hits (0 to 3),
						// with 4 it is 4 + hits, with 2 it is 9 + hits, and with 5 it is 12 +
						// hits. Example: 4 at-bats and 2 hits need Param 6. Other at-bat counts
						// pass nothing.
						if (m_AtBat == 3) {
							if (m_Hits == 0 && tempData [i].Param == 0)
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 1 && tempData [i].Param == 1)
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 2 && tempData [i].Param == 2)
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 3 && tempData [i].Param == 3)
								tempSound.Add (tempData [i].FileName);
						} else if (m_AtBat == 4) {
							if (m_Hits == 0 && tempData [i].Param == 4)
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 1 && tempData [i].Param == 5)
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 2 && tempData [i].Param == 6)
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 3 && tempData [i].Param == 7)
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 4 && tempData [i].Param == 8)
								tempSound.Add (tempData [i].FileName);
						}else if (m_AtBat == 2) {
							if (m_Hits == 0 && tempData [i].Param == 9 )
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 1 && tempData [i].Param == 10 )
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 2 && tempData [i].Param == 11 )
								tempSound.Add (tempData [i].FileName);
						}else if (m_AtBat == 5) {
							if (m_Hits == 0 && tempData [i].Param == 12 )
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 1 && tempData [i].Param == 13 )
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 2 && tempData [i].Param == 14 )
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 3 && tempData [i].Param == 15 )
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 4 && tempData [i].Param == 16 )
								tempSound.Add (tempData [i].FileName);
							else if (m_Hits == 5 && tempData [i].Param == 17 )
								tempSound.Add (tempData [i].FileName);
						}
					}
                    break;

				case CommentatorCheckType.HomerunBefore:
					{
						// Only a Param 0 entry can pass, and only while m_bHomerun is true.
						if (m_bHomerun && tempData [i].Param == 0)
							tempSound.Add (tempData [i].FileName);
					}
					break;

                case CommentatorCheckType.RunnerExist:  // 3.주자상황
                    {
                        // Param 0 needs no runners and Param 1 at least one. The playerID test is
                        // a separate if, so an entry can be added twice: with playerID 1 and
                        // runners on base, a Param 1 entry counts double in the random pick.
                        int num = gameMgr.playerMgr.GetRunnerCount();
                        if (tempData[i].Param == 0 && num == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 1 && num > 0)
                            tempSound.Add(tempData[i].FileName);
                        if (playerID == tempData[i].Param)  // 주자 출루(ID별 출력)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.FirstBall:    // 4.첫구상황
                    {
                        // Uses strikes plus balls: Param 1 needs 0, 2 needs 1, 3 needs 2, and
                        // Param 0 passes at any count.
                        int num = gameMgr.gameInfo.strikeCount + gameMgr.gameInfo.ballCount;
                        if (tempData[i].Param == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 1 && num == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && num == 1)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 3 && num == 2)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.BallCount:    // 9.볼카운트상황
                    {
                        // Param equals 4 × strikes + balls − 1 for every count listed. Example: 2
                        // strikes and 1 ball give 8. A 0-0 count has no case.
                        int numStrike = gameMgr.gameInfo.strikeCount;
                        int numBall = gameMgr.gameInfo.ballCount;

                        if (tempData[i].Param == 0 && numStrike == 0 && numBall == 1)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 1 && numStrike == 0 && numBall == 2)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && numStrike == 0 && numBall == 3)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 3 && numStrike == 1 && numBall == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 4 && numStrike == 1 && numBall == 1)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 5 && numStrike == 1 && numBall == 2)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 6 && numStrike == 1 && numBall == 3)
                            tempSound.Add(tempData[i].FileName);

                        else if (tempData[i].Param == 7 && numStrike == 2 && numBall == 0)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 8 && numStrike == 2 && numBall == 1)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 9 && numStrike == 2 && numBall == 2)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 10 && numStrike == 2 && numBall == 3)
                            tempSound.Add(tempData[i].FileName);

                    }
                    break;

                case CommentatorCheckType.BallJudge:    // 10.볼판단상황
                    {
                        // Param 0 to 3 map to the Ball, Balls, HitByPitch and Strike results;
                        // Param 4 is a swinging strike, 5 a swinging strikeout, 6 a called
                        // strikeout. Param 7 checks only that the pitch release is Fastball,
                        // whatever the result.
                        if (gameMgr.gameInfo.hitResult == HitResult.Ball && tempData[i].Param == 0 )
                            tempSound.Add(tempData[i].FileName);
                        else if (gameMgr.gameInfo.hitResult == HitResult.Balls && tempData[i].Param == 1 )
                            tempSound.Add(tempData[i].FileName);
                        else if (gameMgr.gameInfo.hitResult == HitResult.HitByPitch && tempData[i].Param == 2 )
                            tempSound.Add(tempData[i].FileName);
                        else if (gameMgr.gameInfo.hitResult == HitResult.Strike && tempData[i].Param == 3 )
                            tempSound.Add(tempData[i].FileName);
                        else if (gameMgr.gameInfo.isSwing == true && gameMgr.gameInfo.hitResult == HitResult.Strike && tempData[i].Param == 4 )
                            tempSound.Add(tempData[i].FileName);
                        else if (gameMgr.gameInfo.isSwing == true && gameMgr.gameInfo.hitResult == HitResult.StrikeOut && tempData[i].Param == 5 )
                            tempSound.Add(tempData[i].FileName);
                        else if (gameMgr.gameInfo.isSwing == false && gameMgr.gameInfo.hitResult == HitResult.StrikeOut && tempData[i].Param == 6 )
                            tempSound.Add(tempData[i].FileName);
                        else if (gameMgr.gameInfo.pitchRelease == PitchRelease.Fastball && tempData[i].Param == 7 )
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.HoldBase: //11.피치오프점유베이스 상황
                        {
                        // Param 0 always passes; Param 1 to 3 need holdBase to be the matching
                        // base.
                        if (tempData[i].Param == 0)
                            tempSound.Add(tempData[i].FileName);
						else if (gameMgr.gameInfo.holdBase == BaseType.Base_1 && tempData[i].Param == 1)
                            tempSound.Add(tempData[i].FileName);
						else if (gameMgr.gameInfo.holdBase == BaseType.Base_2 && tempData[i].Param == 2)
                            tempSound.Add(tempData[i].FileName);
						else if (gameMgr.gameInfo.holdBase == BaseType.Base_3 && tempData[i].Param == 3)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;



                        // Play Info

                case CommentatorCheckType.FoulDirection:  // 12.파울방향상황
                    {
                        // Bands on LRValue: Param 0 passes in (-100, -40], Param 1 in [40, 100),
                        // Param 2 at -100 or below or at 100 or above. Values strictly between -40
                        // and 40 pass nothing.
                        float anangle = gameMgr.gameInfo.LRValue;

                        if (tempData[i].Param == 0 && anangle <= -40 && anangle > -100)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 1 && anangle >= 40 && anangle < 100)
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && (anangle <= -100 || anangle >= 100))
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.BuntDirection:  // 13.번트방향상황
                    {
                        // This break leaves the switch, not the loop, so checking goes on with the
                        // next entry.
                        if (tempData[i].Param == 0)
                        {
                            tempSound.Add(tempData[i].FileName);
                            break;
                        }

                        float anangle = gameMgr.gameInfo.LRValue;

                        // Param 1 needs LRValue in [22.5, 50), Param 2 in (-22.5, 22.5), Param 3
                        // in (-50, -22.5]; at 50 or more either way nothing passes.
                        if (tempData[i].Param == 1 && anangle >= 22.5 && anangle < 50)   //1루
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && anangle > -22.5 && anangle < 22.5)    // 투수
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 3 && anangle <= -22.5 && anangle > -50)    // 3루
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;

                case CommentatorCheckType.InFieldHitDirection:  // 14.내야타구방향상황
                    {
                        // An impact distance over 60 skips the entry, even a Param 0 one. The
                        // continue moves to the next entry, which here has the same effect as
                        // break because nothing follows the switch in the loop.
                        float distance = gameMgr.gameInfo.impactDistance;

						if (distance > 60.0f)
							continue;

                        if (tempData[i].Param == 0)
                        {
                            tempSound.Add(tempData[i].FileName);
                            break;
                        }

                        // Below Param 0, only a ball in the HitBall state can pass.
                        if (gameMgr.ballMgr.ballType != BallType.HitBall)
                            break;
                        

                        float anangle = gameMgr.gameInfo.LRValue;
                        float angle = gameMgr.gameInfo.LHValue;
                        float pow = gameMgr.gameInfo.hitForce;

                        // Params 1 to 4 each need LHValue from 5 to 10, hitForce of at least 300
                        // and their own LRValue band. Params 5 to 8 are reached only at distance
                        // 50 or less: 5 a flat ball near LRValue 0, 6 and 7 the 20 to 40 bands
                        // with force up to 400, and 8 any LRValue with LHValue from 40 to 90 and
                        // force over 100.
                        if (tempData[i].Param == 1 && anangle >= 40 && anangle <= 50 && angle >= 5 && angle <= 10 && pow >= 300 )   // 3루
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 2 && anangle >= 5 && anangle <= 20 && angle >= 5 && angle <= 10 && pow >= 300 )
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 3 && anangle >= -20 && anangle <= -5 && angle >= 5 && angle <= 10 && pow >= 300 )
                            tempSound.Add(tempData[i].FileName);
                        else if (tempData[i].Param == 4 && anangle >= -50 && anangle <= -40 && angle >= 5 && angle <= 10 && pow >= 300 )   // 1루선상
                            tempSound.Add(tempData[i].FileName);
                        else if (distance <= 50)
                        {
							if (tempData[i].Param == 5 && anangle >= -5 && anangle <= 5 && angle >= 0 && angle <= 6)   // 투수
                                tempSound.Add(tempData[i].FileName);
							else if (tempData[i].Param == 6 && anangle >= 20 && anangle <= 40 && angle >= 5 && angle <= 10 && pow <= 400)   // 3루
                                tempSound.Add(tempData[i].FileName);
							else if (tempData[i].Param == 7 && anangle >= -40 && anangle <= -20 && angle >= 5 && angle <= 10 && pow <= 400)   // 1루
                                tempSound.Add(tempData[i].FileName);
							else if (tempData[i].Param == 8 && angle >= 40 && angle <= 90 && pow > 100)   // 팝 파울
                                tempSound.Add(tempData[i].FileName);
                        }
                    }
                    break;

                case CommentatorCheckType.OutFieldHitDirection:
                    {
                        if (tempData[i].Param == 0)
                        {
                            tempSound.Add(tempData[i].FileName);
                            break;
                        }

                        if (gameMgr.ballMgr.ballType != BallType.HitBall)
                            break;

                        float anangle = gameMgr.gameInfo.LRValue;

                        // Past GameGlobal's bigHitDistance only Param 6 can pass. Otherwise
                        // LRValue bands decide: below -23 is 1, [-23, -9) is 4, [-9, 9) is 2, [9,
                        // 23) is 5, 23 and up is 3. A distance equal to bigHitDistance uses the
                        // bands.
                        if (gameMgr.gameInfo.impactDistance > Singleton<GameGlobal>.Inst.bigHitDistance)
                        {
                            if (tempData[i].Param == 6)   // long 홈런
                                tempSound.Add(tempData[i].FileName);
                        }
                        else
                        {
                            if (tempData[i].Param == 1 && anangle < -23)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 2 && anangle >= -9 && anangle < 9)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 3 && anangle >= 23)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 4 && anangle >= -23 && anangle < -9)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 5 && anangle >= 9 && anangle < 23)
                                tempSound.Add(tempData[i].FileName);
                        }
                    }
                    break;

                        // Defen

                case CommentatorCheckType.DefenderCatch:  // 15.수비캐치주체상황
                    {
                        // With no catching position set, the entry is skipped, even a Param 0 one.
                        E_PLAYER_POSITION catchPosition = gameMgr.defenseAIMgr.CatchPlayerPosition;
                        if (catchPosition == E_PLAYER_POSITION.ePP_NONE)
                            continue;

                        // On a FlyOut, Param 0 passes for any catcher, Param 1 for the pitcher and
                        // 7 to 14 for their own positions. On any other result only Params 2 to 6
                        // can pass, each for one fielder, so a Param 0 entry needs a fly out.
                        if (gameMgr.gameInfo.hitResult == HitResult.FlyOut)
                        {
                            if (tempData[i].Param == 0)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 1 && catchPosition == E_PLAYER_POSITION.ePP_P)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 7 && catchPosition == E_PLAYER_POSITION.ePP_LF)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 8 && catchPosition == E_PLAYER_POSITION.ePP_RF)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 9 && catchPosition == E_PLAYER_POSITION.ePP_CF)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 10 && catchPosition == E_PLAYER_POSITION.ePP_C)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 11 && catchPosition == E_PLAYER_POSITION.ePP_1B)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 12 && catchPosition == E_PLAYER_POSITION.ePP_2B)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 13 && catchPosition == E_PLAYER_POSITION.ePP_SS)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 14 && catchPosition == E_PLAYER_POSITION.ePP_3B)
                                tempSound.Add(tempData[i].FileName);
                        }
                        else
                        {
                            if (tempData[i].Param == 2 && catchPosition == E_PLAYER_POSITION.ePP_1B)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 3 && catchPosition == E_PLAYER_POSITION.ePP_2B)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 4 && catchPosition == E_PLAYER_POSITION.ePP_SS)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 5 && catchPosition == E_PLAYER_POSITION.ePP_3B)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 6 && catchPosition == E_PLAYER_POSITION.ePP_P)
                                tempSound.Add(tempData[i].FileName);
                        }
                    }
                    break;

                case CommentatorCheckType.Hit:  // 16.타격상황
                    {
                        // Param 0 passes before any other check; every other Param needs the ball
                        // in the HitBall state.
                        if (tempData[i].Param == 0)
                        {
                            tempSound.Add(tempData[i].FileName);
                            break;
                        }

                        if (gameMgr.ballMgr.ballType != BallType.HitBall)
                            break;

                        float anangle = gameMgr.gameInfo.LRValue;
                        float angle = gameMgr.gameInfo.LHValue;

                        // Three tiers: a fence hit recorded on the first bounce item allows only
                        // Param 18; otherwise a ball no farther than outFieldDistance with LHValue
                        // of at most 10 uses Params 1 to 7; anything else uses Params 8 to 17.
                        if (gameMgr.ballMgr.ballPhysics.GetBallBounceItem(0).GetFenceCollision())
                        {
                            if (tempData[i].Param == 18)   // 펜스맞고파울
                                tempSound.Add(tempData[i].FileName);
                        }
                        else if (gameMgr.gameInfo.impactDistance <= Singleton<GameGlobal>.Inst.outFieldDistance && angle <= 10)    // 외야 플라이 이하
                        {
                            // Half-open LRValue bands of 10: above 30 is 1, (20, 30] is 2, (10,
                            // 20] is 3, (-10, 10] is 4, (-20, -10] is 5, (-30, -20] is 6, and -30
                            // or below is 7.
                            if (tempData[i].Param == 1 && anangle > 30)// 좌측 3루쪽
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 2 && anangle <= 30 && anangle > 20)    // 좌측 중앙 쪽
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 3 && anangle <= 20 && anangle > 10)    // 중앙 앞쪽
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 4 && anangle <= 10 && anangle > -10)    // 중앙 쪽
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 5 && anangle <= -10 && anangle > -20)    // 중앙뒷쪽
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 6 && anangle <= -20 && anangle > -30)    // 우측 중앙 쪽
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 7 && anangle <= -30)    // 우측 1루 쪽
                                tempSound.Add(tempData[i].FileName);
                        }
                        else
                        {
                            // 짧은 거리용
                            if (gameMgr.gameInfo.impactDistance < Singleton<GameGlobal>.Inst.bigHitDistance)
                            {
                                // Short of bigHitDistance, Params 8, 10 and 12 take the below -23,
                                // [-9, 9) and 23-and-up bands; at bigHitDistance or beyond, Params
                                // 9, 11 and 13 take the same bands.
                                if (tempData[i].Param == 8 && anangle < -23)
                                    tempSound.Add(tempData[i].FileName);
                                else if (tempData[i].Param == 10 && anangle >= -9 && anangle < 9)    // 중앙 쪽
                                    tempSound.Add(tempData[i].FileName);
                                else if (tempData[i].Param == 12 && anangle >= 23)
                                    tempSound.Add(tempData[i].FileName);
                            }
                            else if (gameMgr.gameInfo.impactDistance >= Singleton<GameGlobal>.Inst.bigHitDistance)
                            {
                                if (tempData[i].Param == 9 && anangle < -23)
                                    tempSound.Add(tempData[i].FileName);
                                else if (tempData[i].Param == 11 && anangle >= -9 && anangle < 9)    // 중앙 쪽
                                    tempSound.Add(tempData[i].FileName);
                                else if (tempData[i].Param == 13 && anangle >= 23)
                                    tempSound.Add(tempData[i].FileName);
                            }

                            // Checked whatever the distance: 14 and 15 are the [-23, -9) and [9,
                            // 23) bands, 16 needs LRValue below -40 and 17 above 40.
                            if (tempData[i].Param == 14 && anangle >= -23 && anangle < -9)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 15 && anangle >= 9 && anangle < 23)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 16 && anangle < -40)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 17 && anangle > 40)
                                tempSound.Add(tempData[i].FileName);
                        }
                    }
                    break;

				case CommentatorCheckType.Homerun:  // 16.타격상황 (홈런)
					{
						// Param 0 always passes; Params 1 to 4 need a runner count one less than
						// Param, so 2 runners need Param 3.
						int num = gameMgr.playerMgr.GetRunnerCount ();
						if( tempData[i].Param == 0 )
							tempSound.Add(tempData[i].FileName);
						else if( tempData[i].Param == 1 && num == 0 )
							tempSound.Add(tempData[i].FileName);
						else if (tempData[i].Param == 2 && num == 1)
							tempSound.Add(tempData[i].FileName);
						else if (tempData[i].Param == 3 && num == 2)
							tempSound.Add(tempData[i].FileName);
						else if (tempData[i].Param == 4 && num == 3)
							tempSound.Add(tempData[i].FileName);
					}
					break;

                case CommentatorCheckType.FoulCall:  // 17.파울콜상황
                    {
                        // Param 0 passes before any other check.
                        if (tempData[i].Param == 0)
                        {
                            tempSound.Add(tempData[i].FileName);
                            break;
                        }

                        // Param 1 needs a FlyOut result. Otherwise Params 2 to 4 use the same
                        // LRValue bands as the foul-direction check, so a Param 1 entry without a
                        // fly out passes nothing.
                        if (tempData[i].Param == 1 && gameMgr.gameInfo.hitResult == HitResult.FlyOut)
                            tempSound.Add(tempData[i].FileName);
                        else
                        {
                            float anangle = gameMgr.gameInfo.LRValue;

                            if (tempData[i].Param == 2 && anangle <= -40 && anangle > -100)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 3 && anangle >= 40 && anangle < 100)
                                tempSound.Add(tempData[i].FileName);
                            else if (tempData[i].Param == 4 && (anangle <= -100 || anangle >= 100))
                                tempSound.Add(tempData[i].FileName);
                        }
                    }
                    break;

                case CommentatorCheckType.Error:  // 18.송구실책상황
                    {
                        // Param 0 always passes; Param 1 needs the ball in the HitBall state and
                        // Param 2 in the ThrowBall state.
                        if( tempData[i].Param == 0 )
                        {
                            tempSound.Add(tempData[i].FileName);
                            break;
                        }

                        if( tempData[i].Param == 1 && gameMgr.ballMgr.ballType == BallType.HitBall)
                            tempSound.Add( tempData[i].FileName );
                        else if( tempData[i].Param == 2 && gameMgr.ballMgr.ballType == BallType.ThrowBall )
                            tempSound.Add( tempData[i].FileName );

                    }
                    break;
                case CommentatorCheckType.HustlePlay:  // 19.허슬플레이상황
                    {
                        // Only Param 0 can pass; the Param 1 block adds nothing.
                        if( tempData[i].Param == 0 )
                        {
                            tempSound.Add( tempData[i].FileName );
                            break;
                        }

                        if( tempData[i].Param == 1 )
                        {
                        }
                    }
                    break;
                case CommentatorCheckType.DefenderThrow:  // 20.송구목적상황
                    {
                        if( tempData[i].Param == 0 )
                        {
                            tempSound.Add( tempData[i].FileName );
                            break;
                        }

                        // Param 1 to 5 map to the throw target's ActionBase of Base1, Base2,
                        // Base3, BaseH and Relay. With no defender found for the target, nothing
                        // passes.
                        DefenseAI player = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.ThrowTargetPlayer);
                        if (player == null)
                            break;

                        if( tempData[i].Param == 1 && player.ActionBase == DEFENSE_ACTION_BASE.Base1 )
                            tempSound.Add( tempData[i].FileName );
                        else if( tempData[i].Param == 2 && player.ActionBase == DEFENSE_ACTION_BASE.Base2 )
                            tempSound.Add( tempData[i].FileName );
                        else if( tempData[i].Param == 3 && player.ActionBase == DEFENSE_ACTION_BASE.Base3 )
                            tempSound.Add( tempData[i].FileName );
                        else if( tempData[i].Param == 4 && player.ActionBase == DEFENSE_ACTION_BASE.BaseH )
                            tempSound.Add( tempData[i].FileName );
                        else if( tempData[i].Param == 5 && player.ActionBase == DEFENSE_ACTION_BASE.Relay )
                            tempSound.Add( tempData[i].FileName );
                    }
                    break;
                case CommentatorCheckType.DefenderThrowResult:  // 21.송구결과상황
                    {
                        if( tempData[i].Param == 0 )
                        {
                            tempSound.Add( tempData[i].FileName );
                            break;
                        }

                        // Param 1 needs a turn result of Out and Param 2 of Safe; Param 0 passes
                        // regardless.
                        if( tempData[i].Param == 1 && gameMgr.gameInfo.turnResult == TurnResult.Out )
                            tempSound.Add( tempData[i].FileName );
                        else if( tempData[i].Param == 2 && gameMgr.gameInfo.turnResult == TurnResult.Safe )
                            tempSound.Add( tempData[i].FileName );
                    }
                    break;
                case CommentatorCheckType.HoldJudge:  // 22.점유판단상황
                    {
                        // No unconditional case: an Out allows only Param 1, and any other turn
                        // result allows only Param 0.
                        if( gameMgr.gameInfo.turnResult == TurnResult.Out )
                        {
                            if( tempData[i].Param == 1 )
                                tempSound.Add( tempData[i].FileName );
                        }
                        else
                        {
                            if( tempData[i].Param == 0 )
                                tempSound.Add( tempData[i].FileName );
                        }
                    }
                    break;
                case CommentatorCheckType.Steal:  // 23.도루상황
                    {
                        // Param 0, 1 and 2 pass when the steal flag for first-to-second,
                        // second-to-third or third-to-home is set.
                        if( gameMgr.gameInfo.stealInfo.steal1Bto2B && tempData[i].Param == 0 )
                            tempSound.Add( tempData[i].FileName );
                        else if( gameMgr.gameInfo.stealInfo.steal2Bto3B && tempData[i].Param == 1 )
                            tempSound.Add( tempData[i].FileName );
                        else if( gameMgr.gameInfo.stealInfo.steal3BtoHome && tempData[i].Param == 2 )
                            tempSound.Add( tempData[i].FileName );     
                    }
                    break;
                case CommentatorCheckType.StealSuccess:  // 24.도루성공
                    {
                        if( tempData[i].Param == 0 )
                        {
                            tempSound.Add( tempData[i].FileName );
                            break;
                        }

                        // Looks at the runners on first, second and third in that order and keeps
                        // the first one whose steal flag is set and who is not out. That runner
                        // must have C_Speed of 80 or more. Example: a runner from first thrown out
                        // and a runner from second stealing safely with speed 85 lets the entry
                        // pass.
                        if( tempData[i].Param == 1 )    // 주력
                        {
                            Player player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                            if( player != null )
                            {
                                if( gameMgr.gameInfo.stealInfo.steal1Bto2B == false || player.aiAttack.isOut )
                                    player = null;
                            }

                            if( player == null )
                            {
                                player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                                if( player != null )
                                {
                                    if( gameMgr.gameInfo.stealInfo.steal2Bto3B == false || player.aiAttack.isOut )
                                        player = null;
                                }
                            }

                            if( player == null )
                            {
                                player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
                                if( player != null )
                                {
                                    if( gameMgr.gameInfo.stealInfo.steal3BtoHome == false || player.aiAttack.isOut )
                                        player = null;
                                }
                            }

                            if( player != null &&  player.playerStatus.GetStatus(PlayerStatusType.C_Speed) >= 80 )
                                tempSound.Add( tempData[i].FileName );
                        }
                    }
                    break;
                case CommentatorCheckType.StealFail:  // 25.도루실패
                    {
                        // The throw target is looked up before Param is read, so with no defender
                        // found even a Param 0 entry is left out. Params 1 to 3 need its
                        // ActionBase to be Base2, Base3 or BaseH.
                        DefenseAI player = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.ThrowTargetPlayer);
                        if (player == null)
                            break;

                        if (tempData[i].Param == 0)
                            tempSound.Add(tempData[i].FileName);
                        if (tempData[i].Param == 1 && player.ActionBase == DEFENSE_ACTION_BASE.Base2)
                            tempSound.Add(tempData[i].FileName);
                        if (tempData[i].Param == 2 && player.ActionBase == DEFENSE_ACTION_BASE.Base3)
                            tempSound.Add(tempData[i].FileName);
                        if (tempData[i].Param == 3 && player.ActionBase == DEFENSE_ACTION_BASE.BaseH)
                            tempSound.Add(tempData[i].FileName);
                    }
                    break;
            }
        }

        if (tempSound.Count == 0)
            return null;

        // Random.Range with int arguments leaves out the upper bound, so the index runs from 0 to
        // Count − 1 with equal odds per list slot. Example: three candidates give index 0, 1 or 2.
        int randRes = UnityEngine.Random.Range(0, tempSound.Count);
        return tempSound[randRes];
    }
}
