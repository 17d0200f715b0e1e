/*
 * Shell whose content is built entirely from its XAML markup.
 */
namespace NorsaLix;

public partial class AppShell : Shell
{
    #region Constructors

    public AppShell()
    {
        InitializeComponent();
    }

    #endregion
}
