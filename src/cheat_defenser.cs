/*
 * Holds only public switches: five defensive error flags, a play-test toggle with its
 * DEFENSE_PLAY_TEST_TYPE, and three fence-catch flags.
 */
using UnityEngine;

public class cheat_defenser : cheatBase
{
	public bool  FumbleError = false;
	public bool  MufError = false;
	public bool  ThrowError = false;
	public bool  TunnelError = false;
	public bool  JuggleError = false;
	public bool DefensePlayTest = false;
	public DEFENSE_PLAY_TEST_TYPE DefenseTestType;
	public bool FenceCatchTry = false;
    public bool FeneCatchcFail = false;
    public bool FenceCatchGiveup = false;
}
