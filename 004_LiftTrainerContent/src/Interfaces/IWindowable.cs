using System.Windows.Media;
using System.Windows;

namespace LiftTrainerContent.Interfaces
{
    /// <summary>
    /// Lets package windows be created through an interface. LiftHomeContent sets Owner and Icon
    /// before returning them.
    /// </summary>
    public interface IWindowable
    {
        void Show();
        bool? ShowDialog();
        /// <summary>
        /// Gets or sets a reference to the window that owns this dialog box.
        /// </summary>
        Window Owner { get; set; }
        ImageSource Icon { get; set; }
        string Title { get; set; }
    }
}
