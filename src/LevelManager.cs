/// <summary>
/// Holds difficulty parameters for the rest of the game and steps them through per-level lookup
/// tables. LevelUp advances Level and copies the matching entries of the twelve-entry circle, ball
/// and timing tables into the public properties. BigBossLevelUp advances the same Level counter but
/// copies the arm and gun tables instead. BossLevelUp follows its own BossLevel counter.
/// FreezeCircle and ResumeCircle temporarily override circle speed and acceleration. LevelReset and
/// BossLevelReset return their own groups of values to the first entries.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{

	/// <summary>
	/// Set by FreezeCircle and cleared by ResumeCircle and LevelReset; while true, LevelUp leaves
	/// CircleSpeed and Acceleration at their freeze values.
	/// </summary>
	private bool FreezeFlag = false;
	/// <summary>
	/// This and the following twelve-entry tables are indexed directly by Level, so LevelUp can run
	/// only while Level stays between 0 and 11; level 3, for example, gives circle speed 1.08 and
	/// max speed 3.30.
	/// </summary>
	private float[] circlespeedlevel = new float[]
	{
		1f,
		1f,
		1f,
		1.08f,
		1.16f,
		1.24f,
		1.32f,
		1.38f,
		1.44f,
		1.50f,
		1.56f,
		1.63f
	};
	private float[] maxspeedlevel = new float[]
	{
		3f,
		3f,
		3f,
		3.30f,
		3.6f,
		3.9f,
		4.2f,
		4.3f,
		4.4f,
		4.5f,
		4.6f,
		4.8f
	};
	/// <summary>
	/// Spawn-time bounds shrink as Level rises: level 0 gives MinTime 3.8 and MaxTime 4.6, while
	/// level 11 gives 1.28 and 2.08.
	/// </summary>
	private float[] mintimelevel = new float[]
	{
		3.8f,
		2.8f,
		2f,
		1.91f,
		1.82f,
		1.73f,
		1.64f,
		1.57f,
		1.50f,
		1.43f,
		1.36f,
		1.28f
	};
	private float[] maxtimelevel = new float[]
	{
		4.6f,
		3.6f,
		2.8f,
		2.71f,
		2.62f,
		2.53f,
		2.44f,
		2.37f,
		2.30f,
		2.23f,
		2.16f,
		2.08f
	};
	private float[] blackmintimelevel = new float[]
	{
		5.6f,
		3.8f,
		2.2f,
		2.14f,
		2.08f,
		2.02f,
		1.96f,
		1.92f,
		1.88f,
		1.84f,
		1.8f,
		1.75f
	};
	private float[] blackmaxtimelevel = new float[]
	{
		6f,
		4.6f,
		3f,
		2.94f,
		2.88f,
		2.82f,
		2.76f,
		2.72f,
		2.68f,
		2.64f,
		2.6f,
		2.55f
	};
	private float[] ballspeedlevel = new float[]
	{
		0.006f,
		0.006f,
		0.006f,
		0.0064f,
		0.0068f,
		0.0072f,
		0.0076f,
		0.0078f,
		0.008f,
		0.0082f,
		0.0084f,
		0.0087f
	};
	private float[] Blackballspeedlevel = new float[]
	{
		0.005f,
		0.005f,
		0.005f,
		0.0054f,
		0.0058f,
		0.0062f,
		0.0066f,
		0.0068f,
		0.007f,
		0.0072f,
		0.0074f,
		0.0077f
	};
	private float[] Accelerationlevel = new float[]
	{
		0.03f,
		0.03f,
		0.03f,
		0.033f,
		0.036f,
		0.039f,
		0.042f,
		0.043f,
		0.044f,
		0.045f,
		0.046f,
		0.048f
	};
	/// <summary>
	/// These four-entry tables are read only in the constructor and LevelReset, where Level is 0,
	/// so only their first entries take effect here.
	/// </summary>
	private float[] ResumeTimelevel = new float[]
	{
		4.8f,
		4.8f,
		5.4f,
		5.4f
	};
	private float[] SpeedBallMinlevel = new float[]
	{
		7.6f,
		7.6f,
		7.6f,
		7.6f
	};
	private float[] SpeedBallMaxlevel = new float[]
	{
		10.6f,
		10.6f,
		10.6f,
		10.6f
	};
	/// <summary>
	/// Indexed by BossLevel before it is incremented, so the three BossLevelUp calls load indices
	/// 0, 1 and 2 in turn.
	/// </summary>
	private float[] BossMaxlevel = new float[]
	{
		1.45f,
		1.28f,
		1.12f
	};
	private float[] BossMinlevel = new float[]
	{
		1.22f,
		1.06f,
		0.91f
	};
	/// <summary>
	/// Arm and gun tables are indexed by Level, but only in BigBossLevelUp below 3 and in
	/// BossLevelReset, so only indices 0 to 2 are read.
	/// </summary>
	private float[] armattacklevel = new float[]
	{
		8f,
		6f,
		5f
	};
	private float[] armspeedlevel = new float[]
	{
		0.04f,
		0.06f,
		0.07f
	};
	private float[] armrespeedlevel = new float[]
	{
		0.45f,
		0.5f,
		0.6f
	};
	private float[] bodyguntimelevel = new float[]
	{
		12f,
		8f,
		7f
	};
	private float[] bodygunratelevel = new float[]
	{
		5f,
		4.5f,
		4.2f
	};
	private float[] armgunratelevel = new float[]
	{
		10f,
		12f,
		11f
	};

	public int Level { get; private set; }

	public int BossLevel { get; private set; }

	public float CircleSpeed { get; private set; }

	public float MaxSpeed { get; private set; }

	public float Acceleration { get; private set; }

	public float MinTime { get; private set; }

	public float MaxTime { get; private set; }

	public float BlackMinTime { get; private set; }

	public float BlackMaxTime { get; private set; }

	public float BallSpeed { get; private set; }

	public float BlackBallSpeed { get; private set; }

	public float SpeedBallMinTime { get; private set; }

	public float SpeedBallMaxTime { get; private set; }

	public float BossMax { get; private set; }

	public float BossMin { get; private set; }

	public float ResumeTime { get; private set; }

    public float ArmAttackRate { get; private set; }

    public float ArmSpeed { get; private set; }

    public float ArmRespeed { get; private set; }

    public float BodyGunTime { get; private set; }

    public float BodyGunRate { get; private set; }

    public float ArmGunRate { get; private set; }

    /// <summary>
    /// Loads index 0 of every table except the boss ones, so BossMax and BossMin stay 0 until
    /// BossLevelUp or LevelReset runs.
    /// </summary>
    public LevelManager()
	{
		this.Level = 0;
		this.CircleSpeed = this.circlespeedlevel[this.Level];
		this.MaxSpeed = this.maxspeedlevel[this.Level];
		this.MinTime = this.mintimelevel[this.Level];
		this.MaxTime = this.maxtimelevel[this.Level];
		this.BlackMinTime = this.blackmintimelevel[this.Level];
		this.BlackMaxTime = this.blackmaxtimelevel[this.Level];
		this.BallSpeed = this.ballspeedlevel[this.Level];
		this.BlackBallSpeed = this.Blackballspeedlevel[this.Level];
		this.Acceleration = this.Accelerationlevel[this.Level];
		this.ResumeTime = this.ResumeTimelevel[this.Level];
		this.SpeedBallMinTime = this.SpeedBallMinlevel[this.Level];
		this.SpeedBallMaxTime = this.SpeedBallMaxlevel[this.Level];
        this.ArmAttackRate = this.armattacklevel[this.Level];
        this.ArmSpeed = this.armspeedlevel[this.Level];
        this.ArmRespeed = this.armrespeedlevel[this.Level];
        this.BodyGunTime = this.bodyguntimelevel[this.Level];
        this.BodyGunRate = this.bodygunratelevel[this.Level];
        this.ArmGunRate = this.armgunratelevel[this.Level];
    }

	public void LevelUp()
	{
		this.Level++;
		// While frozen, the new level's circle values are skipped; ResumeCircle later reads them
		// for the current Level.
		if (!this.FreezeFlag)
		{
			this.CircleSpeed = this.circlespeedlevel[this.Level];
			this.Acceleration = this.Accelerationlevel[this.Level];
		}
		this.MaxSpeed = this.maxspeedlevel[this.Level];
		this.MinTime = this.mintimelevel[this.Level];
		this.MaxTime = this.maxtimelevel[this.Level];
		this.BlackMinTime = this.blackmintimelevel[this.Level];
		this.BlackMaxTime = this.blackmaxtimelevel[this.Level];
		this.BallSpeed = this.ballspeedlevel[this.Level];
		this.BlackBallSpeed = this.Blackballspeedlevel[this.Level];
	}

    /// <summary>
    /// Shares Level with LevelUp: Levels 1 and 2 load new arm values, and from 3 onward the values
    /// stay at index 2 while Level keeps rising.
    /// </summary>
    public void BigBossLevelUp()
    {
        this.Level++;
        if (this.Level < 3)
        {
            this.ArmAttackRate = this.armattacklevel[this.Level];
            this.ArmSpeed = this.armspeedlevel[this.Level];
            this.ArmRespeed = this.armrespeedlevel[this.Level];
            this.BodyGunTime = this.bodyguntimelevel[this.Level];
            this.BodyGunRate = this.bodygunratelevel[this.Level];
            this.ArmGunRate = this.armgunratelevel[this.Level];
        }
    }

    public void BossLevelUp()
    {
        // Reads first, then increments: the first call loads 1.45 and 1.22 and moves BossLevel to
        // 1, and a fourth call changes nothing.
        if (this.BossLevel < 3)
        {
            this.BossMax = this.BossMaxlevel[this.BossLevel];
            this.BossMin = this.BossMinlevel[this.BossLevel];
            this.BossLevel++;
        }
    }

    /// <summary>
    /// The freeze values are fixed and do not depend on Level.
    /// </summary>
    public void FreezeCircle()
	{
		this.FreezeFlag = true;
		this.CircleSpeed = 0.7f;
		this.Acceleration = 0.02f;
	}

	public void ResumeCircle()
	{
		this.FreezeFlag = false;
		this.CircleSpeed = this.circlespeedlevel[this.Level];
		this.Acceleration = this.Accelerationlevel[this.Level];
	}

	/// <summary>
	/// Restores every non-arm value to index 0, including BossMax and BossMin, because Level has
	/// just been set to 0; arm and gun values are left as they are.
	/// </summary>
	public void LevelReset()
	{
		this.Level = 0;
		this.BossLevel = 0;
		this.FreezeFlag = false;
		this.CircleSpeed = this.circlespeedlevel[this.Level];
		this.MaxSpeed = this.maxspeedlevel[this.Level];
		this.MinTime = this.mintimelevel[this.Level];
		this.MaxTime = this.maxtimelevel[this.Level];
		this.BlackMinTime = this.blackmintimelevel[this.Level];
		this.BlackMaxTime = this.blackmaxtimelevel[this.Level];
		this.BallSpeed = this.ballspeedlevel[this.Level];
		this.BlackBallSpeed = this.Blackballspeedlevel[this.Level];
		this.Acceleration = this.Accelerationlevel[this.Level];
		this.ResumeTime = this.ResumeTimelevel[this.Level];
		this.SpeedBallMinTime = this.SpeedBallMinlevel[this.Level];
		this.SpeedBallMaxTime = this.SpeedBallMaxlevel[this.Level];
		this.BossMax = this.BossMaxlevel[this.Level];
		this.BossMin = this.BossMinlevel[this.Level];
	}

    /// <summary>
    /// Resets Level and the arm and gun values only; circle, ball and boss values keep their
    /// current values until LevelUp or LevelReset runs.
    /// </summary>
    public void BossLevelReset()
    {
        this.Level = 0;
        this.ArmAttackRate = this.armattacklevel[this.Level];
        this.ArmSpeed = this.armspeedlevel[this.Level];
        this.ArmRespeed = this.armrespeedlevel[this.Level];
        this.BodyGunTime = this.bodyguntimelevel[this.Level];
        this.BodyGunRate = this.bodygunratelevel[this.Level];
        this.ArmGunRate = this.armgunratelevel[this.Level];
    }

}
