/*
 * Two ways to raise a message string: Short and Long.
 */
namespace SolroRen.DependencyServices
{
    public interface IAlertMessage
    {
        void Short(string message);
        void Long(string message);
    }
}
