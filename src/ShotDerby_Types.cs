/// <summary>
/// How a shot ended; the ball starts each throw as clean and is downgraded by what it touches.
/// </summary>
public enum ShotderbyGoalType
{
	GoalType_Clean,
	GoalType_Bank,
	GoalType_Normal,
	GoalType_Miss,
	GoalType_Oops,
}

public enum PlayerState_ShotDerby
{
	ShotDerby_Dribble,
	ShotDerby_Shoot,
	ShotDerby_Move,
	ShotDerby_Result,
}

public enum SoundClipType
{
	SoundClipType_Cheer1,
	SoundClipType_Cheer3,
	SoundClipType_ShootingBackBoard,
	SoundClipType_ShottingBounce,
	SoundClipType_BallCheck,
	SoundClipType_ShottingOk,
	SoundClipType_FeverShootingOk,
	SoundClipType_ComboOk,
	SoundClipType_ComboFail,
	SoundClipType_Start,
	SoundClipType_AlarmCount,
	SoundClipType_EndWin,
	SoundClipType_FeverStart,
}

public enum MissionType
{
	Shotderby_SinglePlay,
	Shotderby_SingleCleanshot,
	Shotderby_SingleBankshot,
	Shotderby_SingleFeverTime,
	Shotderby_MultiWin,
}
