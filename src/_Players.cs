public class _Players {

	// Wickets that a bowled ball takes.
	public static int BOWLER = 1;
}
