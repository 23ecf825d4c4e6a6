/// <summary>
/// The two actions a confirmation can stand for: restarting or going to the main menu.
/// </summary>
public enum ConfirmAction
{
    CONFIRM_ACTION_RESTART,
    CONFIRM_ACTION_MAINMENU
}
