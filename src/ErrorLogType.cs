/*
 * Same shape as DebugLogType, with Service 0 and UI 1 in declaration order.
 */
namespace SolnoLin
{
    public enum ErrorLogType
    {
        Service,
        UI
    }
}
