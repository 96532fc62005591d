/// <summary>
/// Horizontal walking direction; FixedUpdate multiplies the step by the value.
/// </summary>
public enum directionX
{
    left = -1,
    none = 0,
    right = 1
}
