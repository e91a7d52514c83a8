/*
 * Holds tunable thresholds with defaults: a minimum relevance, a 0.25 side-step share, value
 * limits for openings and side-steps, and minimum counts to show.
 */
namespace SolroRen.Chess.Database
{
	public class BookParameters
	{
		public int minRelevanceValue;
		public double maxPercentageToBeingSideStep;
		public int maxValueToBeSidestep;
		public int maxValueToBeOpening;
		public int minOpeningCountToShow;
		public int minSidestepsCountToShow;

		public BookParameters()
		{
			minRelevanceValue = 0;
			maxPercentageToBeingSideStep = 0.25;
			maxValueToBeOpening = 50000;
			maxValueToBeSidestep = 10000;
			minOpeningCountToShow = 3;
			minSidestepsCountToShow = 2;
		}
	}
}
