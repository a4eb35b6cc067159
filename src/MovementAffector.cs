/// <summary>
/// Base for movement strategies a MovementControllor swaps between: onWorkStart on activation,
/// execute each update, onWorkEnd when replaced.
/// </summary>
public abstract class MovementAffector
{
    protected MovementControllor m_parentMovementController;

    public abstract void onWorkStart();

    public abstract void execute(float delta);

    public abstract void onWorkEnd();

    public MovementAffector(MovementControllor parentMovementController)
    {
        m_parentMovementController = parentMovementController;
    }
}
