/*
 * Sign of a room: its text (a Strings key) is shown by the sign modal on every visit.
 */
public class SignPanel {
	public string text;
}
