/// <summary>
/// Ids of the game's events.
/// </summary>
public class EventType
{
    public const int TotalRestart = 32768;
    public const int ChangeYourScore = 32770;
    public const int FinalScore = 32771;
    public const int GetInterAd = MessageIDs.GCShowInterAD;
}
