/*
 * Saves the game when leaving a dungeon, as a job the exploration screen polls: Start saves the
 * player locally, and the next Update reports the result through onSuccess or onError (a failed
 * save) and returns true, the job being over.
 */
using System;
using UnityEngine;

public class SaveGameResultService
{
    private Action onSuccess;
    private Action onError;
    private bool succeeded;

    public SaveGameResultService(Action onSuccess, Action onError)
    {
        this.onSuccess = onSuccess;
        this.onError = onError;
    }

    public void Start()
    {
        try
        {
            PlayerModel.Instance.saveAll();
            succeeded = true;
        }
        catch (Exception e)
        {
            Debug.LogError("Save failed: " + e.Message);
        }
    }

    public bool Update()
    {
        if (succeeded)
        {
            onSuccess();
        }
        else
        {
            onError();
        }
        return true;
    }
}
