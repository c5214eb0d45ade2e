/// <summary>
/// Music ids; each value is the AudioManager id of that clip.
/// </summary>
public enum Music
{
    bossBgm = 3,
}
