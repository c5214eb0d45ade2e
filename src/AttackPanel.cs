/// <summary>
/// Overlay shown during the attack phase.
/// </summary>
public class AttackPanel : UIBase
{
}
