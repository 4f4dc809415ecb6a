/*
 * Dialogs told outside a dungeon's rooms: the one explaining heroic runs and the one opening the
 * manor. Their lines are Strings keys.
 */
using System.Collections.Generic;

public class OutOfExplorationDialogs
{
    public static Dialog getDialogForHeroic()
    {
        return createDialog("HEROIC_DIALOG");
    }

    public static Dialog getDialogForManor()
    {
        return createDialog("MANOR_DIALOG");
    }

    private static Dialog createDialog(string id)
    {
        Dialog dialog = new Dialog();
        dialog.id = id;
        dialog.lines = new List<string> { id + "_TEXT" };
        return dialog;
    }
}
