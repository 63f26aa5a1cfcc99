// Stand-in for the in-app store review plug-in: no in-app review here, so the game opens the store page instead.
public class ReviewManager
{
	public static ReviewManager Instance { get; } = new ReviewManager();

	public bool CanReviewInApp => false;

	public void RequestReview() => UnityEngine.Debug.Log("ReviewManager: no in-app review here");
}
