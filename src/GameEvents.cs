/// <summary>
/// Events of the run: a crash, and a lane change asked for by a touch.
/// </summary>
public enum GameEvents
{
    GameOver = 32769,
    SetStatus = EventIds.ChangeCarPositionType,
}
