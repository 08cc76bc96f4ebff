/// <summary>
/// Where Activation keeps the trial and activation values, under Registry.LocalMachine.
/// </summary>
static class RegistryPaths
{
    public const string ProductKeyPath = @"SOFTWARE\SitePositionMonitor";
}
