/*
 * Byte codes for the standard input, standard output and error output streams.
 */
namespace Common.Client
{
    public enum TextType : byte
    {
        StandardInput = 0,
        StandardOutput = 1,
        ErrorOutput = 2
    }
}
