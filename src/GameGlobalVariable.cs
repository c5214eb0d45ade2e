public static class GameGlobalVariable
{
    /// <summary>
    /// Boss-mode sound ids; each value is the AudioManager id of that clip.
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
