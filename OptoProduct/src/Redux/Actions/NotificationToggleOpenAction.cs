using System.Windows.Media;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// Opens a notification, or closes the one of the id (text and colour then unused).
    /// </summary>
    public class NotificationToggleOpenAction : IAction
    {
        public NotificationToggleOpenAction(bool open, string text, Color color, int id)
        {
            Open = open;
            Text = text;
            // Kept as its text (#AARRGGBB), which the view's brush takes: the store's state then
            // holds no WPF value.
            Color = color.ToString();
            Id = id;
        }

        public bool Open { get; }

        public string Text { get; }

        public string Color { get; }

        public int Id { get; }
    }
}
