/*
 * Lists three kinds of child menu: Button, Drop and Cascade.
 */
namespace MeldeLor.UI
{
    public enum ChildMenuType { Button, Drop, Cascade }
}
