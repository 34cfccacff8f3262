/*
 * Declares Filtering, a generic predicate that takes one item and returns bool.
 */
namespace Manage
{
    public delegate bool Filtering<T>(T t);
}
