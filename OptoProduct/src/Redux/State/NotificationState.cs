namespace OptoProduct.Redux.State
{
    /// <summary>
    /// An open notification: its text and its colour as text (#AARRGGBB), which the view's brush
    /// takes.
    /// </summary>
    public class NotificationState
    {
        public NotificationState(int id, string text, string color)
        {
            Id = id;
            Text = text;
            Color = color;
        }

        public int Id { get; }

        public string Text { get; }

        public string Color { get; }
    }
}
