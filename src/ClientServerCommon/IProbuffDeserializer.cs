namespace ClientServerCommon
{
    /// <summary>
    /// Reads one message body.
    /// </summary>
    public interface IProbuffDeserializer
    {
        object deserialize(byte[] bytes);
    }
}
