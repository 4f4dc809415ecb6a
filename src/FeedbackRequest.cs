/*
 * A feedback sent by the game: the message, a rating (0 for automatic reports), the player's name
 * and the feedback type (for example "automatic_feedback").
 */
public class FeedbackRequest
{
    public string message;
    public int rating;
    public string playerName;
    public string type;

    public FeedbackRequest(string message, int rating, string playerName, string type)
    {
        this.message = message;
        this.rating = rating;
        this.playerName = playerName;
        this.type = type;
    }
}
