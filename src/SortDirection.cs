/*
 * Sort order, with Asc as 0 and Desc as 1.
 */
namespace SeldaBex
{
    internal enum SortDirection
    {
        Asc = 0,
        Desc = 1,
    }
}
