namespace OptoProduct.Redux.State
{
    /// <summary>
    /// A widget shown on a dashboard, with its content.
    /// </summary>
    public class WidgetWrapperState
    {
        public WidgetWrapperState(WidgetWrapperId widgetWrapperId, WidgetContentState content)
        {
            WidgetWrapperId = widgetWrapperId;
            Content = content;
        }

        public WidgetWrapperId WidgetWrapperId { get; }

        public WidgetContentState Content { get; }
    }
}
