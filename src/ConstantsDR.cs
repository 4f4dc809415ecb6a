/*
 * Constants of the game: the address of its store page.
 */
public class ConstantsDR {
	const string STORE_URL = "http://store.steampowered.com/app/429620/";

	public static string GetStoreURL() {
		return STORE_URL;
	}
}
