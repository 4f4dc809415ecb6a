/*
 * Secondary event of a room (something to inspect): its name and description are Strings keys,
 * and its image sits under sprites/exploration/secondary_events, named after the event.
 */
public class SecondaryEvent {
	public string name;
	public string description;

	public string getSecondaryEventImagePath() {
		return "sprites/exploration/secondary_events/" + name;
	}
}
