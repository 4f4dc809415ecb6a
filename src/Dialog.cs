/*
 * A dialog of the story: its id (recorded in the player's viewed dialogs once read) and its lines,
 * shown one by one by DialogModal. Each line is a Strings key or a plain text.
 */
using System.Collections.Generic;

public class Dialog
{
    public string id;
    public List<string> lines = new List<string>();

    public string getDialogId()
    {
        return id;
    }
}
