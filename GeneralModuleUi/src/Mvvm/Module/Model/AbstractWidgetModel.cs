/*
 * Widget models carry an immutable list of context-menu actions, each pairing display text with
 * the id that ExecuteMenuItem receives.
 */
using System.Collections.Immutable;
using LorsaLix.Dtos;

namespace GeneralModuleUi.Mvvm.Module.Model
{
    public class AbstractWidgetModel : AbstractShallowCloneable
    {
        public ImmutableList<ActionButtonContextMenuItem> ActionList;

        public AbstractWidgetModel(params ActionButtonContextMenuItem[] actionList)
        {
            // No arguments give an empty list; view models later replace the field with a longer
            // one.
            ActionList = actionList.ToImmutableList();
        }
    }

    public class ActionButtonContextMenuItem
    {
        public int Id { get; set; }
        public string ActionName { get; set; }

        public ActionButtonContextMenuItem(string text, int actionId)
        {
            ActionName = text;
            Id = actionId;
        }
    }
}
