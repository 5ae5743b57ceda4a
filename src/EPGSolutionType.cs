/*
 * Three-member enum with implicit values SIRCH 0, CMS 1 and Applite 2.
 */
namespace SolnoLin
{
    public enum EPGSolutionType
    {
        SIRCH,
        CMS,
        Applite
    }
}
