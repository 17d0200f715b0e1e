/*
 * Shell set as the app's first root page; content comes from XAML.
 */
namespace NorsaLix;

public partial class ConnectionShell : Shell
{
    #region Constructors

    public ConnectionShell()
    {
        InitializeComponent();
    }

    #endregion
}
