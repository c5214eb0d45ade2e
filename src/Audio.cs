/// <summary>
/// UI sound ids; each value is the AudioManager id of that clip.
/// </summary>
public enum Audio
{
    btn = 10,
}
