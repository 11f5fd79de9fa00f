/*
 * Values match the four-bit opcode field in a frame's first byte.
 */
namespace CSM.HttpApi
{
    public enum WebSocketFrameOpcode : byte
    {
        Cont = 0,
        Text = 1,
        Binary = 2,
        Close = 8,
        Ping = 9,
        Pong = 0xA,
    }
}
