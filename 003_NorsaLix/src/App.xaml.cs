/*
 * Starts the app with the connection shell as its root page.
 */
namespace NorsaLix;

public partial class App : Application
{
    #region Constructors

    public App()
    {
        InitializeComponent();

        MainPage = new ConnectionShell();
    }

    #endregion
}
