/*
 * Lists the states a checkpoint can be in, from starting to temporarily closed.
 */
namespace Beacons.Core.Models
{
	public enum CheckpointStatus
	{
		Starting,
		Started,
		Paused,
		Finishing,
		Finished,
		WorkInProgress,
		TemporaryClosed,
	}
}
