/*
 * Replay recording of competitive runs. Recording is off in this build: IsReplayRecordingEnabled
 * answers false, so the exploration screen never starts a record, and no thumbnail is taken.
 */
public class ExploRecordingUtils
{
    private static ExploRecordingUtils instance;
    public static ExploRecordingUtils Instance
    {
        get
        {
            if (instance == null)
                instance = new ExploRecordingUtils();
            return instance;
        }
    }

    public bool IsReplayRecordingEnabled()
    {
        return false;
    }

    public void Init()
    {
    }

    public void StartRecord()
    {
    }

    public void CheckIfWeHaveToTakeThumbnail()
    {
    }
}
