// The difficulty table the enemy dispenser walks through during a run.
public class clLevelDefs
{
	public struct stLevel
	{
		public float difficultyLevelTimeToLive;
		public int waveEnemyCount;
		public float minTimeToNewEnemy;
		public float rangeTimeToNewEnemy;
		public int maxEnemyCount;
		public bool allowBoss;
		public float bossTimeInterval;
		public int minEnemyLevelAllowed;
		public int maxEnemyLevelAllowed;
		public float defaultScrollFactor;

		public stLevel(float aTimeToLive, int aWaveEnemyCount, float aMinTimeToNewEnemy, float aRangeTimeToNewEnemy, int aMaxEnemyCount,
		               bool aAllowBoss, float aBossTimeInterval, int aMinEnemyLevel, int aMaxEnemyLevel, float aScrollFactor)
		{
			difficultyLevelTimeToLive = aTimeToLive;
			waveEnemyCount = aWaveEnemyCount;
			minTimeToNewEnemy = aMinTimeToNewEnemy;
			rangeTimeToNewEnemy = aRangeTimeToNewEnemy;
			maxEnemyCount = aMaxEnemyCount;
			allowBoss = aAllowBoss;
			bossTimeInterval = aBossTimeInterval;
			minEnemyLevelAllowed = aMinEnemyLevel;
			maxEnemyLevelAllowed = aMaxEnemyLevel;
			defaultScrollFactor = aScrollFactor;
		}
	}

	public static stLevel[] Levels =
	{
		new stLevel(20.0f, 10, 2.0f, 2.0f, 3, false, 0.0f, 0, 1, 1.0f),
		new stLevel(20.0f, 15, 1.5f, 1.5f, 4, false, 0.0f, 0, 2, 1.0f),
		new stLevel(30.0f, 20, 1.0f, 1.0f, 5, true, 30.0f, 0, 3, 1.0f),
	};
}
