/// <summary>
/// Anchor values for Canvas: Center and BottomHCenter set its centring and bottom bits.
/// </summary>
public class AnchorFlags
{
	public const int TopLeft = 20;

	public const int BottomHCenter = 33;

	public const int Center = 3;
}
