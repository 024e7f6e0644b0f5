namespace Common.Service
{
    /// <summary>
    /// Subscription records over the cosmosDb settings.
    /// </summary>
    public class SubscriptionService
    {
    }
}
