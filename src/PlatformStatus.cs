/// <summary>
/// Platform connection state: not initialized, initialized, or not available.
/// </summary>
public enum PlatformStatus
{
    NotInitialized,
    Initalized,
    NotAvailable
}
