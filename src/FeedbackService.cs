/*
 * Sends a feedback, as a job the exploration screen polls. There is no server here: Start writes
 * the feedback to the log and reports success (it cannot fail, so onError is never called), and
 * Update then tells the job is over.
 */
using System;
using UnityEngine;

public class FeedbackService
{
    private Action onSuccess;
    private FeedbackRequest request;

    public FeedbackService(Action onSuccess, Action onError, FeedbackRequest request)
    {
        this.onSuccess = onSuccess;
        this.request = request;
    }

    public void Start()
    {
        Debug.Log("Feedback (" + request.type + ", " + request.playerName + ", " + request.rating + "): " + request.message);
        if (onSuccess != null)
        {
            onSuccess();
        }
    }

    public bool Update()
    {
        return true;
    }
}
