/*
 * Enum with two members, whose implicit values are Service 0 and UI 1.
 */
namespace SolnoLin
{
    public enum DebugLogType
    {
        Service,
        UI
    }
}
