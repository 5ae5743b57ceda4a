/*
 * Three-member enum with implicit values DEFAULT 0, PUBLIC 1 and ROOMTYPE3 2.
 */
namespace SolnoLin
{
    public enum EEPGROOMTYPE
    {
        DEFAULT,
        PUBLIC,
        ROOMTYPE3
    }
}
