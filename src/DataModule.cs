/// <summary>
/// A module that holds game data; DataModuleManager keeps it by name.
/// </summary>
public interface DataModule : Module
{
}
