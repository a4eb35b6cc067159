namespace ClientServerCommon
{
    /// <summary>
    /// Writes one message body.
    /// </summary>
    public interface IProbuffSerializer
    {
        byte[] serialize(object message);
    }
}
