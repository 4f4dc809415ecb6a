/*
 * The answer to a platform stat update: onSuccess receives the stat's new value, onError a message.
 */
using System;

public class SetGameStatCallback
{
    public Action<int> onSuccess;
    public Action<string> onError;

    public SetGameStatCallback(Action<int> onSuccess, Action<string> onError)
    {
        this.onSuccess = onSuccess;
        this.onError = onError;
    }
}
