/*
 * Declares an empty public class Class1 that has no members.
 */
namespace SolnoLin
{
    public class Class1
    {
    }
}
