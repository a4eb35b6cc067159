namespace LocalModels
{
    /// <summary>
    /// Names a table's data file and makes the empty beans its rows are read into.
    /// </summary>
    public interface BeanBuilder
    {
        string GetFilename();

        LocalBean createBean();
    }
}
