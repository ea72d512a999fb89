/*
 * Contract for any object that exposes a settable integer Id.
 */
namespace Common
{
    public interface IIdentifiable
    {
        int Id { get; set; }
    }
}
