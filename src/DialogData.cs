/*
 * Holds the texts and the optional yes/no callback that DialogController binds.
 */
using System;

public class DialogData
{
    public string title;
    public string message;
    public Action<bool> callback;
    public string yesText;
    public string noText;
}
