using System.Windows.Controls;

namespace App.Options
{
  /// <summary>
  /// Кнопка, открывающая своё контекстное меню по нажатию.
  /// </summary>
  public sealed class ContextMenuButton : Button
  {
    public ContextMenuButton()
    {
    }

    /// <summary>
    /// The base is not called, so clicking opens the menu and raises no Click or Command. Without a
    /// menu, a click does nothing.
    /// </summary>
    protected override void OnClick()
    {
      if (ContextMenu != null)
      {
        ContextMenu.IsOpen = true;
      }
    }
  }
}
