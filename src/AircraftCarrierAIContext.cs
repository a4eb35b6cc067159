/// <summary>
/// Placeholder until the carrier battle issue writes the state machine.
/// </summary>
public sealed class AircraftCarrierAIContext : statemap.FSMContext
{
    private AircraftCarrier _owner;

    public AircraftCarrierAIContext(AircraftCarrier owner) : base(null)
    {
        _owner = owner;
    }

    public override void EnterStartState()
    {
    }

    public void onChangeToBattleMode()
    {
    }

    public void onRadarFindTarget(FightUnit target)
    {
    }

    public void onDestroied()
    {
    }
}
