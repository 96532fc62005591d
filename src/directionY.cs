/// <summary>
/// Vertical moving direction; FixedUpdate multiplies the step by the value.
/// </summary>
public enum directionY
{
    none = 0
}
