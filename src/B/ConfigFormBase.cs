namespace B
{
    /// <summary>
    /// The base of the configuration form factory.
    /// </summary>
    public class ConfigFormBase
    {
    }
}
