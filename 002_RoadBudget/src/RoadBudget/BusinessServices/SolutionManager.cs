/*
 * Declares a class whose only member is an empty public constructor.
 */
namespace RoadBudget.BusinessServices
{
	public class SolutionManager
	{
		public SolutionManager()
		{
		}
	}
}
