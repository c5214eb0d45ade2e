public static class GameGlobalVariable
{
    /// <summary>
    /// Sound-effect ids; each value is the AudioManager id of that clip.
    /// </summary>
    public enum SoundEffect
    {
        enemyBomb = 15,
        volatilization = 17,
        enemyBullet = 28,
        laserEmit = 27,
        BossBonus = 26,
    }
}
