/*
 * Interfaces for controls that can be blocked or unblocked, singly or as a collection.
 */
namespace common_cs.Context
{
	public interface IGUIBlockableCtrl
	{
		void SetBlockedState(bool blocked);
	}

	public interface IGUIBlockableCtrls
	{
		void Add(IGUIBlockableCtrl control);

		void SetBlockedState(bool blocked);
	}
}
