/*
 * Declares a public class with no members, fields or behavior.
 */
using SolroRen.Diagrams;
using SolroRen.UserInterface.ListView;

namespace SolroRen.Util
{
    public class MyNotification
    {
    }
}
