namespace ELVONO.Responses
{
    /// <summary>
    /// The SDK answers through the acks of its requests, so this namespace holds no response types;
    /// ElvonoChallenge imports it.
    /// </summary>
    internal static class Placeholder
    {
    }
}
