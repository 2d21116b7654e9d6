using GeneralModuleUi.Dto;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// A widget built once and kept while any dashboard shows it or showed it: a widget closed and
    /// opened again gets this content back.
    /// </summary>
    public class WidgetHolderItem
    {
        public WidgetHolderItem(WidgetId id, WidgetContentState content)
        {
            Id = id;
            Content = content;
        }

        public WidgetId Id { get; }

        public WidgetContentState Content { get; }
    }
}
