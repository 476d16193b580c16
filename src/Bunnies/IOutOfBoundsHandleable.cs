/*
 * Declares a single parameterless callback for handling out-of-bounds breaking.
 */
namespace Bunnies
{
    public interface IOutOfBoundsHandleable
    {
        public void HandleOutOfBoundsBreaking();
    }
}
