/*
 * Operating system byte codes 1 to 4; zero has no name.
 */
namespace Common.Client
{
    public enum OperatingSystemName : byte
    {
        Windows = 1,
        MacOs = 2,
        Linux = 3,
        Android = 4
    }
}
