public class MsgInGame
{
    public const ushort OnGuideEvent = (ushort)MusicEventMsg.Music_UISD;//(sound, seconds)
    /// <summary>
    /// Cast to ushort since ShaderMsg is an enum and a const needs explicit conversion.
    /// </summary>
    public const ushort OnButtonShader = (ushort)ShaderMsg.Return;//hover ends (hover is 30002 Bright)
}
