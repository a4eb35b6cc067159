/// <summary>
/// Holds the name under which PlayDataModule is registered and looked up.
/// </summary>
public class DataModules
{
	public static readonly string PlayDataModule = "PlayDataModule";
}
