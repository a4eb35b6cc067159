/// <summary>
/// Ids of the messages sent to and received from the web server. A reply is dispatched as an event
/// under its message id.
/// </summary>
public class MessageIDs
{
    public const short CGScoreList = 7;
    public const short GCScoreList = 8;
    public const short CGShowInterAD = 9;
    public const short GCShowInterAD = 10;
}
