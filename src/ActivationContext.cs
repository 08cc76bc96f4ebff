/// <summary>
/// Handed to ActivationForm by the start; the form keeps it and reads nothing from it.
/// </summary>
sealed class ActivationContext
{
}
