/// <summary>
/// Events of the player's car. The whole distance driven is the score.
/// </summary>
public enum EventIds
{
    AccumulateDistance = EventType.ChangeYourScore,
    ChangeCarPositionType = 32773,
}
