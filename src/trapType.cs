/// <summary>
/// Selects what GeneralTrap does when fired and restored.
/// </summary>
public enum trapType
{
    moveX,
    moveY,
    spike,
    spikeTrigger,
    triggerObject,
    dissapear,
    appear,
    triggerObjects,
    animate
}
