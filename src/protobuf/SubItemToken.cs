namespace ProtoBuf
{
    /// <summary>
    /// Used to hold particulars relating to nested objects. This is opaque to the consumer.
    /// </summary>
    public struct SubItemToken
    {
        /// <summary>
        /// Internal, so outside code can pass the token but not read it.
        /// </summary>
        internal readonly int value;

        internal SubItemToken(int value) => this.value = value;
    }
}
