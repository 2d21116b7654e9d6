// Stand-in for Redux.NET's Redux.IAction: the marker of everything that is dispatched to a store.
namespace Redux
{
    public interface IAction
    {
    }
}
