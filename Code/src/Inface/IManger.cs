/*
 * Contract for an object that creates a new BDigForm.
 */
namespace Code.Inface
{
    public interface IManger
    {
        BDigForm CreateNewDigFrom();
    }
}
