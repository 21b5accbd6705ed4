/*
 * Callbacks with the (sender, args) event shape, so they can be attached directly to stack and
 * document events, and a settable StackManager.
 */
namespace Dralalio.UACommonUD
{
	using Dralalio.Common;
	public interface IUDBuAnsicht
	{
		void OnActiveChanged( object sender, ActiveObjectChangedArgs args );

		CStackManager StackManager { get; set; }

		void OnStackModified( object sender, StackChangedEventArgs args );

		void OnDocStateChanged( object sender, DocStateChangedEventArgs args );

		void OnDocModified( object sender, DocChangedEventArgs args );
	}
}
