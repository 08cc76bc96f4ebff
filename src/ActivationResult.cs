/// <summary>
/// What the start dialog reports. Cancel comes first, so a form closed other than by its buttons
/// reports Cancel.
/// </summary>
enum ActivationResult
{
    Cancel,
    Continue,
}
