/// <summary>
/// A PlayerCharacter subtype that adds no members of its own.
/// </summary>
public class fi : PlayerCharacter
{
}
