/*
 * Sends an arena match result, as a job the exploration screen polls. There is no server here, so
 * there is never a result waiting: Update reports the job over at once.
 */
public class MatchResultService
{
    public bool Update()
    {
        return true;
    }
}
